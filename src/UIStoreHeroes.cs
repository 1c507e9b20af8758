/*
 * Fills the store's hero panel and opens the hero purchase popup. UIStoreMenu instantiates the
 * panel and calls Initialize, which stores the menu and sound controller and caches the localized
 * free label before UpdatePanel draws the slots. While the static IsUnlockingTutorial flag is set,
 * the glow image pulses and only hero index 2 can open the popup.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UIStoreHeroes : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared with UIStoreMenu, which reads it to hide the other tabs, the close
    /// button and the Escape shortcut.
    /// </summary>
    public static bool IsUnlockingTutorial;
    public ConfigHeroesData configHeroesData;
    public Image imageGlowHero;
    public Text[] textPriceHero;
    public GameObject[] heroTitle;
    public GameObject[] heroUnlockedShow;
    public GameObject[] heroUnlockedHide;
    private string priceHeroFree;

    private UIStoreMenu uiStoreMenu;

    private SfxUIController sfxUIController;

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
    {
        Debug.Log("+++ UIStoreHeroes.Initialize ====> show hero pop");
        
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;

        priceHeroFree = ScriptLocalization.Get("BANK/free");

        UpdatePanel();
    }
    
    public void ButtonBuyHero(int heroIndex)
    {
        // Only heroes whose level is zero or below can be bought; clicking an owned hero does
        // nothing, not even a sound.
        if (PlayerPrefsController.heroeLvl[heroIndex] <= 0)
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);

            // Outside the tutorial every locked hero opens the popup; during it only index 2 does.
            if (!IsUnlockingTutorial || IsUnlockingTutorial && heroIndex == 2)
            {
                GameObject _canvasPopHeroGameObject = Instantiate(Resources.Load("UI/WindowStore/CanvasStoreBuyHero")) as GameObject;
                UIWindowStoreHero _canvasPopHero = _canvasPopHeroGameObject.GetComponent<UIWindowStoreHero>();
                _canvasPopHero.Initialize(uiStoreMenu, uiStoreMenu.SfxUIController, heroIndex);
            }
        }
    }

    public void UpdatePanel()
    {
        if (IsUnlockingTutorial)
        {
            Color _fromColor = new Color(1f, 1f, 1f, 0.1f);
            Color _toColor = new Color(1f, 1f, 1f, 0.5f);

            // Alpha pulses between 0.1 and 0.5 over one second each way, ignoring time scale so it
            // keeps running while the game is paused.
            LeanTween.value(this.gameObject, _fromColor,  _toColor, 1f)
                .setOnUpdate((Color val) => 
                {
                    imageGlowHero.color = val;
                })
                .setEase(LeanTweenType.easeInOutSine)
                .setLoopPingPong()
                .setIgnoreTimeScale(true);
        }
        else
        {
            imageGlowHero.enabled = false;            
        }

        // Slots follow purchase price, not config order: purchasable heroes among the first
        // heroeLvl.Length config entries are sorted cheapest first, so prices 300, 0 and 150 fill
        // slots 0, 1 and 2 as 0, 150 and 300.
        var heroeList = new System.Collections.Generic.List<HeroUnitData>();
        for (int i = 0; i < PlayerPrefsController.heroeLvl.Length; i++)
        {
            var item = configHeroesData.heroes[i];
            if (item.pucharseable)
            {
                heroeList.Add(item);
            }
        }
        heroeList.Sort((x, y) => x.purchasePrice >= y.purchasePrice ? x.purchasePrice <= y.purchasePrice ? 0 : 1 : -1);

        for (int i = 0; i < heroeList.Count; i++)
        {
            var item = heroeList[i];
            if (item.pucharseable)
            {
                // The slot index is the position in the sorted list, so textPriceHero and the
                // GameObject arrays are laid out in price order.
                int _heroIndex = i;

                // Unlock state for the slot comes from the config entry's currentLevel.
                bool _heroUnlocked = item.currentLevel > 0;
                
                heroTitle[_heroIndex].SetActive(!_heroUnlocked);
                heroUnlockedShow[_heroIndex].SetActive(_heroUnlocked);
                heroUnlockedHide[_heroIndex].SetActive(!_heroUnlocked);

                // A price of zero or less shows the cached free label instead of a number.
                if (item.purchasePrice > 0)
                {
                    textPriceHero[_heroIndex].text = StationFormatter.FormatNumber(item.purchasePrice, "##0");
                }
                else
                {
                    textPriceHero[_heroIndex].text = priceHeroFree;
                }
            }
        }
    }
    
}
