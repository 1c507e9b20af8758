/*
 * Shows the price and reward for each in-app purchase slot and forwards slot clicks to the IAP
 * engine, which Initialize fetches from StationInjector before either other method can use it.
 */
using Assets._Scripts.Engine;
using UnityEngine;
using UnityEngine.UI;

public class UIStoreIAPs : MonoBehaviour
{
	public Text[] textPriceIAP;
	public Text[] textRewardIAP;

	private SfxUIController sfxUIController;
	private StationEngineIAP stationEngineIAP;

	public void Initialize(SfxUIController sfxUIController)
	{
		stationEngineIAP = StationInjector.the.InjectInstance<StationEngineIAP>();
		
		this.sfxUIController = sfxUIController;

		UpdatePanel();
	}

	public void ButtonBuyIAP(int iapIndex)
	{
		sfxUIController.PlaySound(SfxUI.ClickDefault);

		stationEngineIAP.PurchaseIAP(iapIndex);
	}

	public void UpdatePanel()
	{
		// textRewardIAP and iapReward are indexed alongside textPriceIAP, so both must be at least
		// as long.
		for (int i = 0; i < textPriceIAP.Length; i++)
		{
			textPriceIAP[i].text = stationEngineIAP.GetPrice(i, false);
			textRewardIAP[i].text = ConfigPrefsController.iapReward[i].ToString("###,###,##0");
		}
	}
}
