/*
 * Shows the hiring price for one mercenary and hands a purchase back to the store menu. Initialize
 * must run first, because it keeps the menu, the sound controller and the index that both buttons
 * use. It also raises UIStoreMenu.IsSubWindowOpen, and either button lowers that flag when the
 * window closes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup that hires one mercenary, opened over the store once the panel found gems enough.
/// </summary>
public class UIWindowStoreMercenary : MonoBehaviour
{
    public Text textPrice;

    private UIStoreMenu uiStoreMenu;

    private SfxUIController sfxUIController;

    private int mercenaryIndex;

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController, int mercenaryIndex)
    {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;
        this.mercenaryIndex = mercenaryIndex;
        UIStoreMenu.IsSubWindowOpen = true;

        // The format uses the current culture's group separator, so a price of 12500 shows as
        // 12,500 and a price of zero as 0.
        textPrice.text = ConfigPrefsController.storePriceMercenary[mercenaryIndex].ToString("###,###,##0");
    }

    public void ButtonBuy()
    {
        // The window closes first, so by the time BuyMercenary runs the flag is already lowered
        // and the close sound has played.
        ButtonClose();
        uiStoreMenu.BuyMercenary(mercenaryIndex);
    }

    public void ButtonClose()
    {
        sfxUIController.PlaySound(SfxUI.ClickClose);
        UIStoreMenu.IsSubWindowOpen = false;
        Destroy(gameObject);
    }
}
