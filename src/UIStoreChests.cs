/*
 * Chest tab of the store: Initialize fills the price labels from the config and keeps the menu and
 * sound controller, which ButtonBuyChest needs. So Initialize must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStoreChests : MonoBehaviour
{
    public Text[] textPriceChest;

    private UIStoreMenu uiStoreMenu;

    private SfxUIController sfxUIController;

    public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
    {
        this.uiStoreMenu = uiStoreMenu;
        this.sfxUIController = sfxUIController;

        // Each label needs a chest price at its index, and storePriceChest holds three.
        for (int i = 0; i < textPriceChest.Length; i++)
        {
            textPriceChest[i].text = ConfigPrefsController.storePriceChest[i].ToString("###,###,##0");
        }
    }

    public void ButtonBuyChest(int chestIndex)
    {
        // The click plays whether or not the chest is bought.
        sfxUIController.PlaySound(SfxUI.ClickDefault);

        // Without gems enough the store switches to the Crystals tab (index 0).
        if (PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceChest[chestIndex])
        {
            uiStoreMenu.BuyChest(chestIndex);
        }
        else
        {
            uiStoreMenu.ButtonPanel(0);
        }
    }
}
