using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map scene's HUD: gems and the store mark.
/// </summary>
public class UIMapController : MonoBehaviour
{
    public Text textGems;
    public GameObject notificationStore;

    private void Awake()
    {
        StationInjector.the.SetObject(this);
    }

    public void UpdateUIGems(bool isAnimated)
    {
        textGems.text = PlayerPrefsController.playerGems.ToString("###,###,##0");
    }

    /// <summary>
    /// The store mark shows while a hero or a mercenary can be bought now.
    /// </summary>
    public void UpdateNotifications()
    {
        bool _canBuy = false;
        for (int i = 0; i < PlayerPrefsController.heroeLvl.Length; i++)
        {
            _canBuy |= PlayerPrefsController.heroeLvl[i] <= 0 && PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceHero[i];
        }
        for (int i = 0; i < PlayerPrefsController.UnitsTechMercenary.Length; i++)
        {
            _canBuy |= !PlayerPrefsController.UnitsTechMercenary[i]
                && PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[i]
                && PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceMercenary[i];
        }
        notificationStore.SetActive(_canBuy);
    }
}
