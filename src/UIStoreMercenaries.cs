/*
 * Draws the store's mercenary cards and starts their purchase. UIStoreMenu creates the panel and
 * calls Initialize, which keeps the menu and sound controller and then runs UpdatePanel; a card
 * click either opens the confirm popup or, when gems fall short, switches the store to the
 * crystals tab.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class UIStoreMercenaries : MonoBehaviour
{
	public Sprite spriteMercenaryLocked;

	public Image[] imageMercenaryCard;
	public Text[] textPriceMercenary;
	public Text[] textRequirementMercenary;

	public GameObject[] mercenaryTitle;
	public GameObject[] mercenaryUnlockedShow;
	public GameObject[] mercenaryUnlockedHide;

	private UIStoreMenu uiStoreMenu;

	private SfxUIController sfxUIController;

	public void Initialize(UIStoreMenu uiStoreMenu, SfxUIController sfxUIController)
	{
		this.uiStoreMenu = uiStoreMenu;
		this.sfxUIController = sfxUIController;

		UpdatePanel();
	}

	public void ButtonBuyMercenary(int mercenaryIndex)
	{
		// Clicks do nothing for an owned mercenary or one whose empire-completion requirement is
		// not yet met.
		if (PlayerPrefsController.UnitsTechMercenary[mercenaryIndex] == false &&
			PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[mercenaryIndex])
		{
			sfxUIController.PlaySound(SfxUI.ClickDefault);

			// The balance is checked here, before the confirm popup, since
			// UIStoreMenu.BuyMercenary subtracts the price without checking.
			if (PlayerPrefsController.playerGems >= ConfigPrefsController.storePriceMercenary[mercenaryIndex])
			{
				GameObject _canvasPopMercenaryGameObject = Instantiate(Resources.Load("UI/WindowStore/CanvasStoreBuyMercenary")) as GameObject;
				UIWindowStoreMercenary _canvasPopMercenary = _canvasPopMercenaryGameObject.GetComponent<UIWindowStoreMercenary>();
				_canvasPopMercenary.Initialize(uiStoreMenu, uiStoreMenu.SfxUIController, mercenaryIndex);
			}
			else
			{
				// Not enough gems: ButtonPanel(0) moves the store to the crystals tab so gems can
				// be bought.
				uiStoreMenu.ButtonPanel(0);
			}
		}
	}

	public void UpdatePanel()
	{
		// The loop runs over UnitsTechMercenary, so every card array must be at least that long.
		// Each card takes one of three states: owned shows the unlocked view; requirement met
		// shows the title and formatted price; otherwise the card gets the locked sprite and a
		// requirement line ending in a percent sign.
		for (int i = 0; i < PlayerPrefsController.UnitsTechMercenary.Length; i++)
		{
			if (PlayerPrefsController.UnitsTechMercenary[i])
			{
				mercenaryTitle[i].SetActive(false);
				mercenaryUnlockedShow[i].SetActive(true);
				mercenaryUnlockedHide[i].SetActive(false);
				textRequirementMercenary[i].gameObject.SetActive(false);
			}
			else
			{
				if (PlayerPrefsController.GetEmpireCompleted() >= ConfigPrefsController.storeRequirementMercenary[i])
				{
					mercenaryTitle[i].SetActive(true);
					textPriceMercenary[i].text = ConfigPrefsController.storePriceMercenary[i].ToString("###,###,##0");
					textRequirementMercenary[i].gameObject.SetActive(false);
					mercenaryUnlockedShow[i].SetActive(false);
					mercenaryUnlockedHide[i].SetActive(true);
				}
				else
				{
					imageMercenaryCard[i].sprite = spriteMercenaryLocked;
					mercenaryTitle[i].SetActive(false);
					textRequirementMercenary[i].gameObject.SetActive(true);
					textRequirementMercenary[i].text = ScriptLocalization.Get("STORE/character_requirement") + " " + ConfigPrefsController.storeRequirementMercenary[i].ToString("###.#") + "%";
					mercenaryUnlockedShow[i].SetActive(false);
					mercenaryUnlockedHide[i].SetActive(false);
				}
			}
		}
	}
}
