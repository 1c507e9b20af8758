/*
 * Runs the store window: four tabs (crystals, chests, heroes, mercenaries), the header texts and
 * gem count, and the purchase steps that the tab panels and their popups call back into.
 * Initialize stores the controllers and the starting tab, then UpdatePanel destroys any existing
 * tab panel and instantiates the selected one from Resources under transformPanelsBin. Each Buy
 * method subtracts gems, saves, plays an unlock or chest animation, refreshes the panel or gem
 * displays and sends analytics. The instance registers itself with StationInjector in Awake,
 * removes itself in OnDestroy, and resolves the map controller and Firebase engine in Start.
 */
using Assets._Scripts.Engine;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UIStoreMenu : MonoBehaviour
{
    private static UIStoreMenu _instance;
 
    /// <summary>
    /// Returns the cached instance, creating a new empty GameObject with this component when none
    /// is cached; only this getter assigns _instance.
    /// </summary>
    public static UIStoreMenu Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject().AddComponent<UIStoreMenu>();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Exposed so the tab panels can hand the same sound controller on to their purchase popups.
    /// </summary>
    public SfxUIController SfxUIController
    {
        get { return sfxUIController; }
        set { sfxUIController = value; }
    }

    /// <summary>
    /// Static flag read by Update: while true, Escape does not close the store. Initialize resets
    /// it to false.
    /// </summary>
    public static bool IsSubWindowOpen;
    public Button buttonClose;
    public Button[] buttonPanel;
    public Text textTitle;
    public Text textSubtitle;
    public Text textCrystals;
    public RectTransform transformPanelsBin;

    public Image imageGlowSubtitle;
    public ConfigHeroesData configHeroesData;

    private MainController mainController;

    private SfxUIController sfxUIController;

    private GameObject panelIAP;
    private GameObject panelChest;
    private GameObject panelHeroes;
    private GameObject panelMercenaries;

    private UIStoreIAPs uiStoreIAPs;
    private UIStoreChests uiStoreChests;
    private UIStoreHeroes uiStoreHeroes;
    private UIStoreMercenaries uiStoreMercenaries;
    private UIMapController uiMapController;

    /// <summary>
    /// Tab currently shown; its enum value is also the index of its button in buttonPanel.
    /// </summary>
    private WindowPanel panelSelected;

    private StationEngineFirebase stationEngineFirebase;

    private void Awake()
    {
        StationInjector.the.SetObject(this);
    }

    public void Initialize(int indexPanelStart, MainController mainController, SfxUIController sfxUIController, CardsController cardsController)
    {
        this.mainController = mainController;
        this.sfxUIController = sfxUIController;
        IsSubWindowOpen = false;
        
        // The int is cast straight to WindowPanel: 0 Crystals, 1 Chests, 2 Heroes, 3 Mercenaries.
        panelSelected = (WindowPanel)indexPanelStart;

        UpdatePanel();
    }

    private void Start()
    {
        // Resolved here, so these fields stay null until Start has run; BuyHero, BuyMercenary and
        // VideoReward_GetHero skip the map update when uiMapController is null.
        uiMapController = StationInjector.the.InjectInstance<UIMapController>();
        stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();
    }

    /// <summary>
    /// Declaration order fixes the values that ButtonPanel, UpdatePanel and the tutorial checks
    /// compare against button indices.
    /// </summary>
    enum WindowPanel { Crystals, Chests, Heroes, Mercenaries }
    
    public void ButtonPanel(int panelIndex)
    {
        Debug.Log(panelIndex.ToString());
        // Pressing the tab already shown plays no sound and does not rebuild the panel.
        if (panelSelected != (WindowPanel)panelIndex)
        {
            sfxUIController.PlaySound(SfxUI.ClickDefault);
            panelSelected = (WindowPanel)panelIndex;

            UpdatePanel();

            // Frees assets no longer referenced, such as those of the panel UpdatePanel just
            // destroyed.
            Resources.UnloadUnusedAssets();
        }
        
        
        // Runs whether or not the tab changed, so each press while on Heroes sets the rewarded
        // video callback again.
        if (panelSelected == WindowPanel.Heroes)
        {
            AdVedioCallBack.Instance.SetCallback(()=> {

                // Watched videos count toward hero 1 first, then hero 2: the fifth view grants
                // hero 1 and the tenth view after that grants hero 2. With hero01 at 4, one more
                // view makes it 5 and calls VideoReward_GetHero(1); the next view goes to hero02.
                // Once both counters are full, a view only refreshes the icon.
                if (AdVedioCallBack.Instance.hero01 < 5)
                {
                    AdVedioCallBack.Instance.hero01 += 1;
                    if (AdVedioCallBack.Instance.hero01 >= 5)
                    {
                        VideoReward_GetHero(1);
                    }
                }
                else if (AdVedioCallBack.Instance.hero02 < 10)
                {
                    AdVedioCallBack.Instance.hero02 += 1;
                    if (AdVedioCallBack.Instance.hero02 >= 10)
                    {
                        VideoReward_GetHero(2);
                    }
                }
                AdVedioCallBack.Instance.ShowGetHeroIcon();
            });
            return;
        }
    }

    public void ButtonClose()
    {
        // Closing hides the video icon and clears the open-window flags of Touch_Battle and
        // Touch_Map.
        Adunion4Unity.Instance.HiddenVideoIcon();

        sfxUIController.PlaySound(SfxUI.ClickClose);

        Touch_Battle.IsWindowBigOpen = false;
        Touch_Map.IsWindowOpen = false;

        // The offer is only shown in MainScene and only when no small battle window is still open.
        if(SceneManager.GetActiveScene().name == "MainScene" && Touch_Battle.IsWindowSmallOpen == false)
        {
            mainController.ShowOffer();
        }
        
        // Destroying the store runs OnDestroy, which unregisters it from StationInjector.
        Destroy(gameObject);
    }

    public void BuyChest(int chestIndex)
    {
        // The price is subtracted with no balance check of its own, and the gem total is saved
        // before the chest opens.
        int _priceToBuy = ConfigPrefsController.storePriceChest[chestIndex];
        PlayerPrefsController.playerGems -= _priceToBuy;
        PlayerPrefs.Save();

        GameObject _currentchestGameObject = null;
        // Indices 0, 1 and 2 select the bronze, silver and gold chest prefabs.
        switch (chestIndex)
        {
            case 0:
                _currentchestGameObject = Instantiate(Resources.Load("Canvas/Chest/BronzeChest")) as GameObject;
                break;
            case 1:
                _currentchestGameObject = Instantiate(Resources.Load("Canvas/Chest/SilverChest")) as GameObject;
                break;
            case 2:
                _currentchestGameObject = Instantiate(Resources.Load("Canvas/Chest/GoldChest")) as GameObject;
                break;
        }

        var _currentChest = _currentchestGameObject.GetComponent<ChestController>();
        _currentChest.Initialize();
        UpdateGemsUI();
        
        // The chest name sent is the grade read from the spawned ChestController.
        stationEngineFirebase.SendCustomAnalitic("buyChest", 
            new[] { "currentWave", "chestName" },
            new[] { PlayerPrefsController.playerWave.ToString(), _currentChest.chestGrade.ToString() });
        
        AnaliticConstants.SendSpendHardAnalitic("Buy Chests", _priceToBuy);
        
    }

    public void BuyHero(int heroIndex)
    {
        Debug.Log("+++ UIStoreMenu.BuyHero : " + heroIndex);
        
        // Gems come off first, then the hero is set to level 1 and characters are saved, so both
        // changes are stored before the unlock animation plays.
        int _priceToBuy = ConfigPrefsController.storePriceHero[heroIndex];
        PlayerPrefsController.playerGems -= _priceToBuy;
        PlayerPrefs.Save();

        PlayerPrefsController.heroeLvl[heroIndex] = 1;
        PlayerPrefsController.SaveJustCharacters();

        GameObject _currentUnlockHeroGameObject = Instantiate(Resources.Load("Canvas/Character/CanvasUnlockHero")) as GameObject;
        AnimationUnlockCharacter animationUnlockCharacter = _currentUnlockHeroGameObject.GetComponent<AnimationUnlockCharacter>();
        animationUnlockCharacter.Initialize(heroIndex);

        // Rebuilding destroys and recreates the heroes tab so its slots show the unlock, and
        // re-evaluates whether the Heroes tab button is shown.
        UpdatePanel();
        UpdateGemsUI();

        if (SceneManager.GetActiveScene().name == "MainScene")
        {
            // Upgrade state only needs refreshing when the main scene is on the Empire or Defend
            // screen.
            if (MainController.worldScreen == WorldScreen.Empire || MainController.worldScreen == WorldScreen.Defend)
            {
                mainController.GetComponent<UpgradesController>().SetHeroes();
                mainController.GetComponent<UIController>().UpdateUIUpgrade();
            }
        }

        if (uiMapController != null)
        {
            uiMapController.UpdateNotifications();
        }

        stationEngineFirebase.SendCustomAnalitic("purchaseHero", 
            new[] { "currentWave", "heroName" },
            new[] { PlayerPrefsController.playerWave.ToString(), configHeroesData.heroes[heroIndex].heroType.ToString() });
        
        AnaliticConstants.SendSpendHardAnalitic("Buy Hero", _priceToBuy);
    }
    

    public void BuyMercenary(int mercenaryIndex)
    {
        int _priceToBuy = ConfigPrefsController.storePriceMercenary[mercenaryIndex];
        PlayerPrefsController.playerGems -= _priceToBuy;
        PlayerPrefs.Save();

        // Ownership is a flag per mercenary rather than a level.
        PlayerPrefsController.UnitsTechMercenary[mercenaryIndex] = true;
        PlayerPrefsController.SaveJustCharacters();
        
        GameObject _currentUnlockMercenaryGameObject = Instantiate(Resources.Load("Canvas/Character/CanvasUnlockMercenary")) as GameObject;
        AnimationUnlockCharacter _animationUnlockMercenary = _currentUnlockMercenaryGameObject.GetComponent<AnimationUnlockCharacter>();
        _animationUnlockMercenary.Initialize(mercenaryIndex);

        UpdatePanel();
        UpdateGemsUI();

        if (uiMapController != null)
        {
            uiMapController.UpdateNotifications();
        }

        stationEngineFirebase.SendCustomAnalitic("hireMercenary", 
            new[] { "currentWave", "mercenaryName" },
            new[] { PlayerPrefsController.playerWave.ToString(), AnaliticConstants.analiticMercenaryNames[mercenaryIndex] });
        
        AnaliticConstants.SendSpendHardAnalitic("Buy Mercenary", _priceToBuy);

   }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape acts like the close button unless IsSubWindowOpen is set or the hero unlock
            // tutorial is running, when the close button is hidden too.
            if (!IsSubWindowOpen && !UIStoreHeroes.IsUnlockingTutorial)
            {
                ButtonClose();
            }
        }
    }

    private void UpdatePanel()
    {
        // The selected tab's button is made non-interactable so it cannot be pressed again; all
        // others are enabled.
        for (int i = 0; i < buttonPanel.Length; i++)
        {
            if (panelSelected == (WindowPanel)i)
            {
                buttonPanel[i].interactable = false;
            }
            else
            {
                buttonPanel[i].interactable = true;
            }
        }

        switch (panelSelected)
        {
            case WindowPanel.Crystals:
                // Only the crystals tab pulses the subtitle glow; the others cancel the tween and
                // hide it.
                SetGlow(true);
                textTitle.text = ScriptLocalization.Get("STORE/title_iap");
                textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_iap");
                break;
            case WindowPanel.Chests:
                SetGlow(false);
                textTitle.text = ScriptLocalization.Get("STORE/title_chest");
                textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_chest");
                break;
            case WindowPanel.Heroes:
                SetGlow(false);
                textTitle.text = ScriptLocalization.Get("STORE/title_hero");
                textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_hero");
                break;
			case WindowPanel.Mercenaries:
				SetGlow(false);
				textTitle.text = ScriptLocalization.Get("STORE/title_mercenary");
				textSubtitle.text = ScriptLocalization.Get("STORE/subtitle_mercenary");
				break;
		}

        textCrystals.text = PlayerPrefsController.playerGems.ToString("###,###,##0");

        // Any existing tab panel is destroyed before the selected one is instantiated, so every
        // call builds a fresh panel that re-reads saved state in its Initialize.
        if (panelIAP != null)
        {
            Destroy(panelIAP);
        }

        if (panelChest != null)
        {
            Destroy(panelChest);
        }

        if (panelHeroes != null)
        {
            Destroy(panelHeroes);
        }

        if (panelMercenaries != null)
        {
            Destroy(panelMercenaries);
        }

        RectTransform _newPanelRectTransform = null;
        switch (panelSelected)
        {
            case WindowPanel.Crystals:
                panelIAP = Instantiate(Resources.Load("UI/WindowStore/PanelIAPs")) as GameObject;
                _newPanelRectTransform = panelIAP.GetComponent<RectTransform>();
                uiStoreIAPs = panelIAP.GetComponent<UIStoreIAPs>();
                uiStoreIAPs.Initialize(sfxUIController);
                break;
            case WindowPanel.Chests:
                panelChest = Instantiate(Resources.Load("UI/WindowStore/PanelChests")) as GameObject;
                _newPanelRectTransform = panelChest.GetComponent<RectTransform>();
                uiStoreChests = panelChest.GetComponent<UIStoreChests>();
                uiStoreChests.Initialize(this, sfxUIController);
                break;
            case WindowPanel.Heroes:
                panelHeroes = Instantiate(Resources.Load("UI/WindowStore/PanelHeroes")) as GameObject;
                _newPanelRectTransform = panelHeroes.GetComponent<RectTransform>();
                uiStoreHeroes = panelHeroes.GetComponent<UIStoreHeroes>();
                uiStoreHeroes.Initialize(this, sfxUIController);
                break;
            case WindowPanel.Mercenaries:
                panelMercenaries = Instantiate(Resources.Load("UI/WindowStore/PanelMercenaries")) as GameObject;
                _newPanelRectTransform = panelMercenaries.GetComponent<RectTransform>();
                uiStoreMercenaries = panelMercenaries.GetComponent<UIStoreMercenaries>();
                uiStoreMercenaries.Initialize(this, sfxUIController);
                break;
        }

        // SetParent keeps world position by default, so scale and anchored position are reset to
        // put the panel at the bin's anchor at unit scale.
        _newPanelRectTransform.SetParent(transformPanelsBin);
        _newPanelRectTransform.localScale = new Vector3(1f, 1f, 1f);
        _newPanelRectTransform.anchoredPosition = Vector2.zero;

        // During the unlock tutorial only the Heroes tab remains and the close button is hidden,
        // so the player cannot leave the heroes panel.
        if (UIStoreHeroes.IsUnlockingTutorial)
        {
            for (int i = 0; i < buttonPanel.Length; i++)
            {
                if (i != (int)WindowPanel.Heroes)
                {
                    buttonPanel[i].gameObject.SetActive(false);
                }
            }

            buttonClose.gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < buttonPanel.Length; i++)
            {
                // Otherwise every tab is shown except Heroes while hero index 2 is still at level
                // zero or below; the enum value of Heroes, 2, doubles as that hero index.
                if (i == (int)WindowPanel.Heroes && PlayerPrefsController.heroeLvl[(int)WindowPanel.Heroes] <= 0)
                {
                    buttonPanel[i].gameObject.SetActive(false);
                }
                else
                {
                    buttonPanel[i].gameObject.SetActive(true);
                }
            }

            buttonClose.gameObject.SetActive(true);
        }
    }

    public void UpdateGemsUI()
    {
        // Updates the store's count, then the gem display of whichever scene is active: MainScene
        // through the injected UIController, MapScene through the cached map controller.
        textCrystals.text = PlayerPrefsController.playerGems.ToString("###,###,##0");

        if (SceneManager.GetActiveScene().name == "MainScene")
        {
            StationInjector.the.InjectInstance<UIController>().UpdateUIGems(false);
        }
        else if (SceneManager.GetActiveScene().name == "MapScene")
        {
            uiMapController.UpdateUIGems(false);
        }
    }

    public void SetGlow(bool isSet)
    {
        if (isSet)
        {
            imageGlowSubtitle.enabled = true;

            // Alpha goes from 1 to 0.5 over half a second and back, ignoring time scale.
            Color _toColor = new Color(1f, 1f, 1f, 0.5f);
            Color _fromColor = new Color(1f, 1f, 1f, 1f);

			LeanTween.value(imageGlowSubtitle.gameObject, _fromColor, _toColor, 0.5f)
			.setOnUpdate(
				(Color val) => {
					imageGlowSubtitle.color = val;
				}
			)
			.setLoopPingPong()
			.setIgnoreTimeScale(true)
			.setEase(LeanTweenType.easeOutSine)
			;

		}
        else
        {
			// Cancelling every tween on the glow object stops the pulse before the image is
			// hidden.
			LeanTween.cancel(imageGlowSubtitle.gameObject);

			imageGlowSubtitle.enabled = false;
        }
    }

    
   private void OnDestroy()
   {
       // Unregisters from StationInjector to match the SetObject call in Awake.
       StationInjector.the.RemoveObject<UIStoreMenu>(false);
   }

    /// <summary>
    /// Grants a hero earned from rewarded videos: same unlock, save, animation and refresh steps as
    /// BuyHero, but no gems are spent, the gem display is not refreshed and no analytics are sent.
    /// </summary>
    public void VideoReward_GetHero(int heroIndex)
    {

        PlayerPrefsController.heroeLvl[heroIndex] = 1;
        PlayerPrefsController.SaveJustCharacters();

        GameObject _currentUnlockHeroGameObject = Instantiate(Resources.Load("Canvas/Character/CanvasUnlockHero")) as GameObject;
        AnimationUnlockCharacter animationUnlockCharacter = _currentUnlockHeroGameObject.GetComponent<AnimationUnlockCharacter>();
        animationUnlockCharacter.Initialize(heroIndex);

        UpdatePanel();

        if (SceneManager.GetActiveScene().name == "MainScene")
        {
            if (MainController.worldScreen == WorldScreen.Empire || MainController.worldScreen == WorldScreen.Defend)
            {
                mainController.GetComponent<UpgradesController>().SetHeroes();
                mainController.GetComponent<UIController>().UpdateUIUpgrade();
            }
        }

        if (uiMapController != null)
        {
            uiMapController.UpdateNotifications();
        }
    }
}
