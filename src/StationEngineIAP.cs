using UnityEngine;

namespace Assets._Scripts.Engine
{
    /// <summary>
    /// The crystal packs on the app store: pack i is the product "crystals_" + i.
    /// </summary>
    public class StationEngineIAP : AbstractStationEngineComponent
    {
        private const string PRODUCT_ID_PREFIX = "crystals_";

        /// <summary>
        /// The store's localized price string, or with withCurrencyCode its price and ISO code.
        /// </summary>
        public string GetPrice(int iapIndex, bool withCurrencyCode)
        {
            AppStoreProduct _product = AppStore.GetProduct(PRODUCT_ID_PREFIX + iapIndex);
            if (withCurrencyCode)
            {
                return _product.localizedPrice + " " + _product.isoCurrencyCode;
            }
            return _product.localizedPriceString;
        }

        /// <summary>
        /// Once the store answers paid, the pack's gems are added and saved, and the open store shows
        /// them.
        /// </summary>
        public void PurchaseIAP(int iapIndex)
        {
            AppStore.Purchase(PRODUCT_ID_PREFIX + iapIndex, (bool paid) =>
            {
                if (paid)
                {
                    PlayerPrefsController.playerGems += ConfigPrefsController.iapReward[iapIndex];
                    PlayerPrefs.Save();

                    UIStoreMenu _uiStoreMenu = StationInjector.the.InjectInstance<UIStoreMenu>();
                    if (_uiStoreMenu != null)
                    {
                        _uiStoreMenu.UpdateGemsUI();
                    }
                }
            });
        }
    }
}
