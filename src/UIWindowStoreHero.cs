using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup that buys one hero, opened over the store.
/// </summary>
public class UIWindowStoreHero : MonoBehaviour
{
    public Text textPrice;

    private UIStoreMenu uiStoreMenu;

    private SfxUIController sfxUIController;

    private int heroIndex;

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController, int heroIndex)
    {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;
        this.heroIndex = heroIndex;
        UIStoreMenu.IsSubWindowOpen = true;

        int _price = ConfigPrefsController.storePriceHero[heroIndex];
        textPrice.text = _price > 0 ? _price.ToString("###,###,##0") : ScriptLocalization.Get("BANK/free");
    }

    /// <summary>
    /// Closes the popup, then buys the hero, which ends the unlock tutorial; without gems enough the
    /// store switches to the Crystals tab instead.
    /// </summary>
    public void ButtonBuy()
    {
        ButtonClose();

        if (PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceHero[heroIndex])
        {
            UIStoreHeroes.IsUnlockingTutorial = false;
            uiStoreMenu.BuyHero(heroIndex);
        }
        else
        {
            uiStoreMenu.ButtonPanel(0);
        }
    }

    public void ButtonClose()
    {
        sfxUIController.PlaySound(SfxUI.ClickClose);
        UIStoreMenu.IsSubWindowOpen = false;
        Destroy(gameObject);
    }
}
