/*
 * Runs the unit upgrade window for five unit lines: melee, spear, ranged, mounted and siege. Each
 * line's progress is stored in PlayerPrefsController as an array of per-tier levels.
 * UpdateWindowStatus is the one refresh path. It first works out each line's current tier from
 * those arrays, then rewrites stats, gain previews, level pips, portraits, names, prices, lock
 * areas, button states and the scrolling tier history. Awake registers the window with
 * StationInjector and Start fetches the controllers, so handlers rely on Start having run.
 * ButtonPressUpgrade and the reward-video callback set in Start both change money or levels and
 * then call UpdateWindowStatus.
 */
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lives until ButtonPressClose destroys its GameObject. Its StationInjector registration spans
/// Awake to OnDestroy.
/// </summary>
public class UIUnitsUpgrade : MonoBehaviour
{
    [Header("TUTORIAL ASSETS")]
    public GameObject tutorialButtonClose = null;
    public Image tutorialGlowClose = null;
    public Image tutorialGlowUpgrade = null;
    [Header("ASSETS")]
    public Material materialOldHistory = null;
    /// <summary>
    /// Portrait sprites indexed by the line's current tier index. This array and the four other
    /// portrait arrays each need an entry for every tier index UpdateWindowStatus can reach.
    /// </summary>
    public Sprite[] spritePortraitMelee = null;
    public Sprite[] spritePortraitSpear = null;
    public Sprite[] spritePortraitRanged = null;
    public Sprite[] spritePortraitMounted = null;
    public Sprite[] spritePortraitSiege = null;
    [Header("UI COMPONENTS")]
    public GameObject[] objectAreaLocked = null;
    public GameObject[] objectAreaUnlocked = null;
    public Image imagePortraitMelee = null;
    /// <summary>
    /// One pip per level. Pip i is enabled when i is at or below the current tier's level, so level
    /// 0 lights one pip and level 2 lights three.
    /// </summary>
    public Image[] imageUpgradeLvlMelee = null;
    /// <summary>
    /// Shows the current tier's upgrade price, or the localized max label once the line is maxed.
    /// </summary>
    public Text textButtonPriceMelee = null;
    public Text textNameMelee = null;
    /// <summary>
    /// Stat rows by position: 0 health, 1 attack, 2 defence. Old arrays show current values and New
    /// arrays show the "+gain" preview. The clearing loop runs over textStatsNewMelee's length, so
    /// every other stat array of every line must be at least that long.
    /// </summary>
    public Text[] textStatsOldMelee = null;
    public Text[] textStatsNewMelee = null;
    /// <summary>
    /// Roman numeral of the current tier, counted from 1.
    /// </summary>
    public Text textNumberMelee = null;
    /// <summary>
    /// Interactable only when the line is not maxed and the balance covers the displayed price.
    /// </summary>
    public Button buttonUpgradeMelee = null;
    /// <summary>
    /// History strip with one entry per tier. transformHistory, imageHistory and objectHistoryLock
    /// of a line are parallel arrays indexed by tier and must have equal lengths.
    /// </summary>
    public RectTransform[] transformHistoryMelee = null;
    public Image[] imageHistoryMelee = null;
    public GameObject[] objectHistoryLockMelee = null;
    /// <summary>
    /// Content of the horizontally scrolling history strip. Its width and anchored position are set
    /// at the end of UpdateWindowStatus.
    /// </summary>
    public RectTransform transformContentScrollMelee = null;
    public Image imagePortraitSpear = null;
    public Image[] imageUpgradeLvlSpear = null;
    public Text textButtonPriceSpear = null;
    public Text textNameSpear = null;
    public Text[] textStatsOldSpear = null;
    public Text[] textStatsNewSpear = null;
    public Text textNumberSpear = null;
    public Button buttonUpgradeSpear = null;
    public RectTransform[] transformHistorySpear = null;
    public Image[] imageHistorySpear = null;
    public GameObject[] objectHistoryLockSpear = null;
    public RectTransform transformContentScrollSpear = null;
    public Image imagePortraitRanged = null;
    public Image[] imageUpgradeLvlRanged = null;
    public Text textButtonPriceRanged = null;
    public Text textNameRanged = null;
    public Text[] textStatsOldRanged = null;
    public Text[] textStatsNewRanged = null;
    public Text textNumberRanged = null;
    public Button buttonUpgradeRanged = null;
    public RectTransform[] transformHistoryRanged = null;
    public Image[] imageHistoryRanged = null;
    public GameObject[] objectHistoryLockRanged = null;
    public RectTransform transformContentScrollRanged = null;
    public Image imagePortraitMounted = null;
    public Image[] imageUpgradeLvlMounted = null;
    public Text textButtonPriceMounted = null;
    public Text textNameMounted = null;
    public Text[] textStatsOldMounted = null;
    public Text[] textStatsNewMounted = null;
    public Text textNumberMounted = null;
    public Button buttonUpgradeMounted = null;
    public RectTransform[] transformHistoryMounted = null;
    public Image[] imageHistoryMounted = null;
    public GameObject[] objectHistoryLockMounted = null;
    public RectTransform transformContentScrollMounted = null;
    public Image imagePortraitSiege = null;
    public Image[] imageUpgradeLvlSiege = null;
    public Text textButtonPriceSiege = null;
    public Text textNameSiege = null;
    public Text[] textStatsOldSiege = null;
    public Text[] textStatsNewSiege = null;
    public Text textNumberSiege = null;
    public Button buttonUpgradeSiege = null;
    public RectTransform[] transformHistorySiege = null;
    public Image[] imageHistorySiege = null;
    public GameObject[] objectHistoryLockSiege = null;
    public RectTransform transformContentScrollSiege = null;
    /// <summary>
    /// Current tier index per line, recomputed at the start of every UpdateWindowStatus.
    /// ButtonPressUpgrade prices and raises whatever tier the last refresh found, so these values
    /// must be refreshed after any change to the tech arrays.
    /// </summary>
    private int actualMeleeIndex = 0;
    private int actualSpearIndex = 0;
    private int actualRangedIndex = 0;
    private int actualMountedIndex = 0;
    private int actualSiegeIndex = 0;
    /// <summary>
    /// Controllers resolved in Start through StationInjector. They are null until Start runs, and
    /// every button handler dereferences at least one of them.
    /// </summary>
    private SfxUIController sfxUiController = null;
    private UIController uiController = null;
    private AchievementsController achievementsController = null;
    private TutorialController tutorialController = null;
    private StationEngineFirebase stationEngineFirebase = null;
    /// <summary>
    /// History sizes: tiers behind the current one and the locked next tier use 40x40, and the
    /// current tier uses 50x50 so it stands out.
    /// </summary>
    private Vector2 oldSizeHistoryPortrait = new Vector2(40f, 40f);
    private Vector2 actualSizeHistoryPortrait = new Vector2(50f, 50f);
    private Vector2 nextSizeHistoryPortrait = new Vector2(40f, 40f);
    /// <summary>
    /// Registers this window with StationInjector in Awake, ahead of Start, so other code can
    /// resolve it. OnDestroy removes the registration again.
    /// </summary>
    private void Awake()
    {
        StationInjector.the.SetObject<UIUnitsUpgrade>(this);
    }

    private void Start()
    {
        Debug.Log("+++ UIUnitsUpgrade.Start =====> gold icon 2");
        // Every later handler uses these references, so they must be fetched before
        // UpdateWindowStatus runs on the next line.
        sfxUiController = StationInjector.the.InjectInstance<SfxUIController>();
        uiController = StationInjector.the.InjectInstance<UIController>();
        achievementsController = StationInjector.the.InjectInstance<AchievementsController>();
        tutorialController = StationInjector.the.InjectInstance<TutorialController>();
        stationEngineFirebase = StationInjector.the.InjectInstance<StationEngineFirebase>();
        // First refresh, so the window opens already showing current tiers, prices and button
        // states.
        UpdateWindowStatus();
        sfxUiController.PlaySound(SfxUI.ClickDefault);
        // The second video icon is allowed only after wave 4. At wave 4 or below the flag is
        // cleared before the icon delay starts.
        if (PlayerPrefsController.playerWave <= 4)
        {
            AdVedioCallBack.Instance.canShowVideoIcon2 = false;
        }
        else
        {
            AdVedioCallBack.Instance.canShowVideoIcon2 = true;
        }
        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.icon2);
        // Reward handler for the video. It restarts the icon delay, credits the coins for the
        // player's current wave, refreshes the home widgets when on the Home screen, plays the
        // reward animation and refreshes this window. The closure captures this component and
        // calls UpdateWindowStatus on it.
        AdVedioCallBack.Instance.SetCallback(delegate
        {
            AdVedioCallBack.Instance.StartShowDelay();
            Debug.Log("+++ videoreward + coins");
            // The coin amount depends only on playerWave. SaveJustMoney receives the new total,
            // which is the old balance plus the reward.
            int nowWaveCoins = Adunion4Unity.Instance.GetNowWaveCoins(PlayerPrefsController.playerWave);
            PlayerPrefsController.SaveJustMoney(PlayerPrefsController.playerMoney + nowWaveCoins);
            // The home screen widgets are refreshed only when the world is on the Home screen.
            if (MainController.worldScreen == WorldScreen.Home)
            {
                uiController.UpdateUIUpgrade();
                uiController.UpdateExclamationUnits();
            }
            // Creates the money reward canvas from Resources and passes it the same coin amount,
            // for its animation.
            GameObject rewardGameObject = Instantiate(Resources.Load("Canvas/CanvasMoneyReward")) as GameObject;
            rewardGameObject.GetComponent<RewardAnimation>().SetData(nowWaveCoins);
            // Refreshing last lets upgrade buttons whose price the new balance now covers become
            // interactable.
            UpdateWindowStatus();
        });
    }

    /// <summary>
    /// Closes the window. It hides the video icon, hands control back through
    /// BackFromUpgradeWindow, reports tutorial step 12 when the tutorial is at index 10, and
    /// finally destroys this GameObject, which leads to OnDestroy.
    /// </summary>
    public void ButtonPressClose()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        sfxUiController.PlaySound(SfxUI.ClickClose);
        uiController.BackFromUpgradeWindow();
        if (tutorialController.GetActualIndex() == 10)
        {
            stationEngineFirebase.SendUniqueAnalitic("TutorialStep_12");
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// upgradeIndex selects the line: 0 melee, 1 spear, 2 ranged, 3 mounted, 4 siege. No balance
    /// check is made here. Purchases are gated by UpdateWindowStatus, which makes the button
    /// non-interactable when the line is maxed or playerMoney is below the price. The price depends
    /// only on the current tier, not on its level, so all levels of a tier cost the same.
    /// </summary>
    public void ButtonPressUpgrade(int upgradeIndex)
    {
        sfxUiController.PlaySound(SfxUI.ClickBuy);
        // Any upgradeIndex outside 0 to 4 leaves the price at 0 and raises no level, but the save,
        // refresh and checks below still run.
        float upgradePrice = 0f;
        switch (upgradeIndex)
        {
            case 0:
                // Each case uses the same cohort type and subtype pair as the matching stat block
                // in UpdateWindowStatus, so the price and the preview refer to the same unit.
                upgradePrice = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Mixed, CohortSubType.None, actualMeleeIndex);
                break;
            case 1:
                upgradePrice = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Mixed, CohortSubType.Spear, actualSpearIndex);
                break;
            case 2:
                upgradePrice = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Ranged, CohortSubType.Javaline, actualRangedIndex);
                break;
            case 3:
                upgradePrice = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Mixed, CohortSubType.Mounted, actualMountedIndex);
                break;
            case 4:
                upgradePrice = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Siege, CohortSubType.None, actualSiegeIndex);
                break;
        }
        // Deducts the price from the in-memory balance. The second switch then raises the level of
        // the same line's current tier.
        PlayerPrefsController.playerMoney -= upgradePrice;
        switch (upgradeIndex)
        {
            case 0:
                // Raises only the current tier's level. Example: melee [3,2,0] with index 1
                // becomes [3,3,0], and the refresh below then moves the line to tier 2 at level 0.
                PlayerPrefsController.UnitsTechMelee[actualMeleeIndex]++;
                AnaliticConstants.SendSpendSoftAnalitic("Upgrarde Melee Soldier", upgradePrice);
                break;
            case 1:
                PlayerPrefsController.UnitsTechSpear[actualSpearIndex]++;
                AnaliticConstants.SendSpendSoftAnalitic("Upgrade Lancer", upgradePrice);
                break;
            case 2:
                PlayerPrefsController.UnitsTechRanged[actualRangedIndex]++;
                AnaliticConstants.SendSpendSoftAnalitic("Upgrade Ranged Soldier", upgradePrice);
                break;
            case 3:
                PlayerPrefsController.UnitsTechMounted[actualMountedIndex]++;
                AnaliticConstants.SendSpendSoftAnalitic("Upgrade Cavalry", upgradePrice);
                break;
            case 4:
                PlayerPrefsController.UnitsTechSiege[actualSiegeIndex]++;
                AnaliticConstants.SendSpendSoftAnalitic("Upgrade Siege", upgradePrice);
                break;
        }
        // UpdateWindowStatus runs after the save and recomputes every tier index from the raised
        // levels, so the next click prices the new tier.
        PlayerPrefsController.SaveBoughtUnitTech();
        UpdateWindowStatus();
        // Tutorial progression: at tutorial index 8, once the first melee tier has at least one
        // level, step 11 is reported and step 9 is activated.
        if (tutorialController.GetActualIndex() == 8 && PlayerPrefsController.UnitsTechMelee[0] >= 1)
        {
            stationEngineFirebase.SendUniqueAnalitic("TutorialStep_11");
            tutorialController.ActivateStep(9);
        }
        // Achievements are checked after every purchase, once the tech arrays are already raised.
        achievementsController.CheckAchievementsWave();
    }

    /// <summary>
    /// Public entry to UpdateWindowStatus for callers outside this class.
    /// </summary>
    public void UpdateWindowExternal()
    {
        UpdateWindowStatus();
    }

    private void Update()
    {
        // Escape closes the window only once tutorialSteps[27] is set. Before that the key is
        // ignored, so the window can only be closed through its button.
        if (Input.GetKeyDown(KeyCode.Escape) && PlayerPrefsController.tutorialSteps[27])
        {
            ButtonPressClose();
        }
    }

    /// <summary>
    /// Rebuilds the whole window from PlayerPrefsController state. Apart from the five tier
    /// indices, which it recomputes first, it keeps no state of its own. Every other UI value is
    /// overwritten on each call, except the scroll position, which is only set when the strip is
    /// wide enough.
    /// </summary>
    private void UpdateWindowStatus()
    {
        // A tier index is the number of leading tiers whose level is at least 3. Example:
        // [3,3,1,0] gives 2. [1,3,3] gives 0, because counting stops at the first tier below 3.
        actualMeleeIndex = 0;
        actualSpearIndex = 0;
        actualRangedIndex = 0;
        actualMountedIndex = 0;
        actualSiegeIndex = 0;
        for (int i = 0; i < PlayerPrefsController.UnitsTechMelee.Length && PlayerPrefsController.UnitsTechMelee[i] >= 3; i++)
        {
            actualMeleeIndex++;
        }
        for (int j = 0; j < PlayerPrefsController.UnitsTechSpear.Length && PlayerPrefsController.UnitsTechSpear[j] >= 3; j++)
        {
            actualSpearIndex++;
        }
        for (int k = 0; k < PlayerPrefsController.UnitsTechRanged.Length && PlayerPrefsController.UnitsTechRanged[k] >= 3; k++)
        {
            actualRangedIndex++;
        }
        for (int l = 0; l < PlayerPrefsController.UnitsTechMounted.Length && PlayerPrefsController.UnitsTechMounted[l] >= 3; l++)
        {
            actualMountedIndex++;
        }
        for (int m = 0; m < PlayerPrefsController.UnitsTechSiege.Length && PlayerPrefsController.UnitsTechSiege[m] >= 3; m++)
        {
            actualSiegeIndex++;
        }
        // All stat texts are cleared first. The blocks below write a gain only when it is
        // positive, so without this an old "+" value would stay visible.
        for (int n = 0; n < textStatsNewMelee.Length; n++)
        {
            textStatsOldMelee[n].text = string.Empty;
            textStatsNewMelee[n].text = string.Empty;
            textStatsOldSpear[n].text = string.Empty;
            textStatsNewSpear[n].text = string.Empty;
            textStatsOldRanged[n].text = string.Empty;
            textStatsNewRanged[n].text = string.Empty;
            textStatsOldMounted[n].text = string.Empty;
            textStatsNewMounted[n].text = string.Empty;
            textStatsOldSiege[n].text = string.Empty;
            textStatsNewSiege[n].text = string.Empty;
        }
        // nextTier and nextLevel are the tier and level the next purchase leads to. Normally this
        // is the same tier at level + 1. Past level 3 it wraps to level 0 of the next tier.
        // Example: tier 1 at level 3 previews tier 2 at level 0.
        int nextTier = actualMeleeIndex;
        int nextLevel = 3;
        if (nextTier < PlayerPrefsController.UnitsTechMelee.Length)
        {
            nextLevel = PlayerPrefsController.UnitsTechMelee[actualMeleeIndex] + 1;
            if (nextLevel > 3)
            {
                nextTier++;
                nextLevel = 0;
            }
        }
        // Current stats come from the current tier and its stored level. Each gain is the stat at
        // nextTier/nextLevel minus the current stat. Example: health 1200 now and 1350 at the next
        // step displays "1,200" and "+150".
        float unitsRomanHealth = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Mixed, CohortSubType.None, actualMeleeIndex, PlayerPrefsController.UnitsTechMelee[actualMeleeIndex]);
        float unitsRomanAttack = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Mixed, CohortSubType.None, actualMeleeIndex, PlayerPrefsController.UnitsTechMelee[actualMeleeIndex]);
        float unitsRomanDefence = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Mixed, CohortSubType.None, actualMeleeIndex, PlayerPrefsController.UnitsTechMelee[actualMeleeIndex]);
        float healthGain = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Mixed, CohortSubType.None, nextTier, nextLevel) - unitsRomanHealth;
        float attackGain = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Mixed, CohortSubType.None, nextTier, nextLevel) - unitsRomanAttack;
        float defenceGain = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Mixed, CohortSubType.None, nextTier, nextLevel) - unitsRomanDefence;
        // The format "###,###,##0" rounds to a whole number with group separators and always
        // prints at least one digit. For example, 12345.6 gives "12,346" and 0.4 gives "0".
        textStatsOldMelee[0].text = unitsRomanHealth.ToString("###,###,##0");
        textStatsOldMelee[1].text = unitsRomanAttack.ToString("###,###,##0");
        textStatsOldMelee[2].text = unitsRomanDefence.ToString("###,###,##0");
        // Max state is the last tier at level 2. The preview is blanked here, and the same test
        // later shows the max label and disables the button. The three copies of this test per
        // line must stay in step.
        if (actualMeleeIndex == PlayerPrefsController.UnitsTechMelee.Length - 1 && PlayerPrefsController.UnitsTechMelee[actualMeleeIndex] == 2)
        {
            textStatsNewMelee[0].text = string.Empty;
            textStatsNewMelee[1].text = string.Empty;
            textStatsNewMelee[2].text = string.Empty;
        }
        else
        {
            // A zero or negative gain leaves its text empty, as set by the clearing loop.
            if (healthGain > 0f)
            {
                textStatsNewMelee[0].text = "+" + healthGain.ToString("###,###,##0");
            }
            if (attackGain > 0f)
            {
                textStatsNewMelee[1].text = "+" + attackGain.ToString("###,###,##0");
            }
            if (defenceGain > 0f)
            {
                textStatsNewMelee[2].text = "+" + defenceGain.ToString("###,###,##0");
            }
        }
        // Spear repeats the melee steps with the keys Mixed/Spear. Ranged uses Ranged/Javaline,
        // mounted Mixed/Mounted and siege Siege/None, while melee itself uses Mixed/None.
        nextTier = actualSpearIndex;
        // The index loop stops at the first tier below 3, so when the index is inside the array
        // the current level is 0 to 2. nextLevel is then 1 to 3, in the same tier.
        nextLevel = PlayerPrefsController.UnitsTechSpear[actualSpearIndex] + 1;
        if (nextLevel > 3)
        {
            nextTier++;
            nextLevel = 0;
        }
        unitsRomanHealth = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Mixed, CohortSubType.Spear, actualSpearIndex, PlayerPrefsController.UnitsTechSpear[actualSpearIndex]);
        unitsRomanAttack = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Mixed, CohortSubType.Spear, actualSpearIndex, PlayerPrefsController.UnitsTechSpear[actualSpearIndex]);
        unitsRomanDefence = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Mixed, CohortSubType.Spear, actualSpearIndex, PlayerPrefsController.UnitsTechSpear[actualSpearIndex]);
        healthGain = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Mixed, CohortSubType.Spear, nextTier, nextLevel) - unitsRomanHealth;
        attackGain = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Mixed, CohortSubType.Spear, nextTier, nextLevel) - unitsRomanAttack;
        defenceGain = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Mixed, CohortSubType.Spear, nextTier, nextLevel) - unitsRomanDefence;
        textStatsOldSpear[0].text = unitsRomanHealth.ToString("###,###,##0");
        textStatsOldSpear[1].text = unitsRomanAttack.ToString("###,###,##0");
        textStatsOldSpear[2].text = unitsRomanDefence.ToString("###,###,##0");
        // Same max test as melee. In the max state the spear preview stays blank even if a next
        // step has stats.
        if (actualSpearIndex == PlayerPrefsController.UnitsTechSpear.Length - 1 && PlayerPrefsController.UnitsTechSpear[actualSpearIndex] == 2)
        {
            textStatsNewSpear[0].text = string.Empty;
            textStatsNewSpear[1].text = string.Empty;
            textStatsNewSpear[2].text = string.Empty;
        }
        else
        {
            if (healthGain > 0f)
            {
                textStatsNewSpear[0].text = "+" + healthGain.ToString("###,###,##0");
            }
            if (attackGain > 0f)
            {
                textStatsNewSpear[1].text = "+" + attackGain.ToString("###,###,##0");
            }
            if (defenceGain > 0f)
            {
                textStatsNewSpear[2].text = "+" + defenceGain.ToString("###,###,##0");
            }
        }
        // Ranged block, identical in structure, keyed Ranged/Javaline.
        nextTier = actualRangedIndex;
        nextLevel = PlayerPrefsController.UnitsTechRanged[actualRangedIndex] + 1;
        if (nextLevel > 3)
        {
            nextTier++;
            nextLevel = 0;
        }
        unitsRomanHealth = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Ranged, CohortSubType.Javaline, actualRangedIndex, PlayerPrefsController.UnitsTechRanged[actualRangedIndex]);
        unitsRomanAttack = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Ranged, CohortSubType.Javaline, actualRangedIndex, PlayerPrefsController.UnitsTechRanged[actualRangedIndex]);
        unitsRomanDefence = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Ranged, CohortSubType.Javaline, actualRangedIndex, PlayerPrefsController.UnitsTechRanged[actualRangedIndex]);
        healthGain = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Ranged, CohortSubType.Javaline, nextTier, nextLevel) - unitsRomanHealth;
        attackGain = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Ranged, CohortSubType.Javaline, nextTier, nextLevel) - unitsRomanAttack;
        defenceGain = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Ranged, CohortSubType.Javaline, nextTier, nextLevel) - unitsRomanDefence;
        textStatsOldRanged[0].text = unitsRomanHealth.ToString("###,###,##0");
        textStatsOldRanged[1].text = unitsRomanAttack.ToString("###,###,##0");
        textStatsOldRanged[2].text = unitsRomanDefence.ToString("###,###,##0");
        if (actualRangedIndex == PlayerPrefsController.UnitsTechRanged.Length - 1 && PlayerPrefsController.UnitsTechRanged[actualRangedIndex] == 2)
        {
            textStatsNewRanged[0].text = string.Empty;
            textStatsNewRanged[1].text = string.Empty;
            textStatsNewRanged[2].text = string.Empty;
        }
        else
        {
            if (healthGain > 0f)
            {
                textStatsNewRanged[0].text = "+" + healthGain.ToString("###,###,##0");
            }
            if (attackGain > 0f)
            {
                textStatsNewRanged[1].text = "+" + attackGain.ToString("###,###,##0");
            }
            if (defenceGain > 0f)
            {
                textStatsNewRanged[2].text = "+" + defenceGain.ToString("###,###,##0");
            }
        }
        // Mounted block, identical in structure, keyed Mixed/Mounted.
        nextTier = actualMountedIndex;
        nextLevel = PlayerPrefsController.UnitsTechMounted[actualMountedIndex] + 1;
        if (nextLevel > 3)
        {
            nextTier++;
            nextLevel = 0;
        }
        unitsRomanHealth = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Mixed, CohortSubType.Mounted, actualMountedIndex, PlayerPrefsController.UnitsTechMounted[actualMountedIndex]);
        unitsRomanAttack = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Mixed, CohortSubType.Mounted, actualMountedIndex, PlayerPrefsController.UnitsTechMounted[actualMountedIndex]);
        unitsRomanDefence = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Mixed, CohortSubType.Mounted, actualMountedIndex, PlayerPrefsController.UnitsTechMounted[actualMountedIndex]);
        healthGain = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Mixed, CohortSubType.Mounted, nextTier, nextLevel) - unitsRomanHealth;
        attackGain = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Mixed, CohortSubType.Mounted, nextTier, nextLevel) - unitsRomanAttack;
        defenceGain = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Mixed, CohortSubType.Mounted, nextTier, nextLevel) - unitsRomanDefence;
        textStatsOldMounted[0].text = unitsRomanHealth.ToString("###,###,##0");
        textStatsOldMounted[1].text = unitsRomanAttack.ToString("###,###,##0");
        textStatsOldMounted[2].text = unitsRomanDefence.ToString("###,###,##0");
        if (actualMountedIndex == PlayerPrefsController.UnitsTechMounted.Length - 1 && PlayerPrefsController.UnitsTechMounted[actualMountedIndex] == 2)
        {
            textStatsNewMounted[0].text = string.Empty;
            textStatsNewMounted[1].text = string.Empty;
            textStatsNewMounted[2].text = string.Empty;
        }
        else
        {
            if (healthGain > 0f)
            {
                textStatsNewMounted[0].text = "+" + healthGain.ToString("###,###,##0");
            }
            if (attackGain > 0f)
            {
                textStatsNewMounted[1].text = "+" + attackGain.ToString("###,###,##0");
            }
            if (defenceGain > 0f)
            {
                textStatsNewMounted[2].text = "+" + defenceGain.ToString("###,###,##0");
            }
        }
        // Siege block, identical in structure, keyed Siege/None.
        nextTier = actualSiegeIndex;
        nextLevel = PlayerPrefsController.UnitsTechSiege[actualSiegeIndex] + 1;
        if (nextLevel > 3)
        {
            nextTier++;
            nextLevel = 0;
        }
        unitsRomanHealth = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Siege, CohortSubType.None, actualSiegeIndex, PlayerPrefsController.UnitsTechSiege[actualSiegeIndex]);
        unitsRomanAttack = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Siege, CohortSubType.None, actualSiegeIndex, PlayerPrefsController.UnitsTechSiege[actualSiegeIndex]);
        unitsRomanDefence = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Siege, CohortSubType.None, actualSiegeIndex, PlayerPrefsController.UnitsTechSiege[actualSiegeIndex]);
        healthGain = ConfigPrefsController.GetUnitsRomanHealth(CohortType.Siege, CohortSubType.None, nextTier, nextLevel) - unitsRomanHealth;
        attackGain = ConfigPrefsController.GetUnitsRomanAttack(CohortType.Siege, CohortSubType.None, nextTier, nextLevel) - unitsRomanAttack;
        defenceGain = ConfigPrefsController.GetUnitsRomanDefence(CohortType.Siege, CohortSubType.None, nextTier, nextLevel) - unitsRomanDefence;
        textStatsOldSiege[0].text = unitsRomanHealth.ToString("###,###,##0");
        textStatsOldSiege[1].text = unitsRomanAttack.ToString("###,###,##0");
        textStatsOldSiege[2].text = unitsRomanDefence.ToString("###,###,##0");
        if (actualSiegeIndex == PlayerPrefsController.UnitsTechSiege.Length - 1 && PlayerPrefsController.UnitsTechSiege[actualSiegeIndex] == 2)
        {
            textStatsNewSiege[0].text = string.Empty;
            textStatsNewSiege[1].text = string.Empty;
            textStatsNewSiege[2].text = string.Empty;
        }
        else
        {
            if (healthGain > 0f)
            {
                textStatsNewSiege[0].text = "+" + healthGain.ToString("###,###,##0");
            }
            if (attackGain > 0f)
            {
                textStatsNewSiege[1].text = "+" + attackGain.ToString("###,###,##0");
            }
            if (defenceGain > 0f)
            {
                textStatsNewSiege[2].text = "+" + defenceGain.ToString("###,###,##0");
            }
        }
        // Pips track the current tier's level only, so moving to a new tier resets the display.
        // Example: level 1 enables pips 0 and 1 and disables the rest.
        for (int num6 = 0; num6 < imageUpgradeLvlMelee.Length; num6++)
        {
            if (num6 <= PlayerPrefsController.UnitsTechMelee[actualMeleeIndex])
            {
                imageUpgradeLvlMelee[num6].enabled = true;
            }
            else
            {
                imageUpgradeLvlMelee[num6].enabled = false;
            }
        }
        for (int num7 = 0; num7 < imageUpgradeLvlSpear.Length; num7++)
        {
            if (num7 <= PlayerPrefsController.UnitsTechSpear[actualSpearIndex])
            {
                imageUpgradeLvlSpear[num7].enabled = true;
            }
            else
            {
                imageUpgradeLvlSpear[num7].enabled = false;
            }
        }
        for (int num8 = 0; num8 < imageUpgradeLvlRanged.Length; num8++)
        {
            if (num8 <= PlayerPrefsController.UnitsTechRanged[actualRangedIndex])
            {
                imageUpgradeLvlRanged[num8].enabled = true;
            }
            else
            {
                imageUpgradeLvlRanged[num8].enabled = false;
            }
        }
        for (int num9 = 0; num9 < imageUpgradeLvlMounted.Length; num9++)
        {
            if (num9 <= PlayerPrefsController.UnitsTechMounted[actualMountedIndex])
            {
                imageUpgradeLvlMounted[num9].enabled = true;
            }
            else
            {
                imageUpgradeLvlMounted[num9].enabled = false;
            }
        }
        for (int num10 = 0; num10 < imageUpgradeLvlSiege.Length; num10++)
        {
            if (num10 <= PlayerPrefsController.UnitsTechSiege[actualSiegeIndex])
            {
                imageUpgradeLvlSiege[num10].enabled = true;
            }
            else
            {
                imageUpgradeLvlSiege[num10].enabled = false;
            }
        }
        // Portraits and names follow the tier index. Name keys are "UNITS/" plus the line name and
        // the index, e.g. "UNITS/melee2" for melee tier 2.
        imagePortraitMelee.sprite = spritePortraitMelee[actualMeleeIndex];
        imagePortraitSpear.sprite = spritePortraitSpear[actualSpearIndex];
        imagePortraitRanged.sprite = spritePortraitRanged[actualRangedIndex];
        imagePortraitMounted.sprite = spritePortraitMounted[actualMountedIndex];
        imagePortraitSiege.sprite = spritePortraitSiege[actualSiegeIndex];
        textNameMelee.text = ScriptLocalization.Get("UNITS/melee" + actualMeleeIndex);
        textNameSpear.text = ScriptLocalization.Get("UNITS/spear" + actualSpearIndex);
        textNameRanged.text = ScriptLocalization.Get("UNITS/ranged" + actualRangedIndex);
        textNameMounted.text = ScriptLocalization.Get("UNITS/mounted" + actualMountedIndex);
        textNameSiege.text = ScriptLocalization.Get("UNITS/siege" + actualSiegeIndex);
        // Each button first shows its current tier's price. The max checks that follow replace it
        // with the localized max label where they apply.
        float upgradeUnitPriceMelee = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Mixed, CohortSubType.None, actualMeleeIndex);
        textButtonPriceMelee.text = upgradeUnitPriceMelee.ToString("###,###,##0");
        float upgradeUnitPriceSpear = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Mixed, CohortSubType.Spear, actualSpearIndex);
        textButtonPriceSpear.text = upgradeUnitPriceSpear.ToString("###,###,##0");
        float upgradeUnitPriceRanged = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Ranged, CohortSubType.Javaline, actualRangedIndex);
        textButtonPriceRanged.text = upgradeUnitPriceRanged.ToString("###,###,##0");
        float upgradeUnitPriceMounted = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Mixed, CohortSubType.Mounted, actualMountedIndex);
        textButtonPriceMounted.text = upgradeUnitPriceMounted.ToString("###,###,##0");
        float upgradeUnitPriceSiege = ConfigPrefsController.GetUpgradeUnitPrice(CohortType.Siege, CohortSubType.None, actualSiegeIndex);
        textButtonPriceSiege.text = upgradeUnitPriceSiege.ToString("###,###,##0");
        if (actualMeleeIndex == PlayerPrefsController.UnitsTechMelee.Length - 1 && PlayerPrefsController.UnitsTechMelee[actualMeleeIndex] == 2)
        {
            textButtonPriceMelee.text = ScriptLocalization.Get("NORMAL/max_big");
        }
        if (actualSpearIndex == PlayerPrefsController.UnitsTechSpear.Length - 1 && PlayerPrefsController.UnitsTechSpear[actualSpearIndex] == 2)
        {
            textButtonPriceSpear.text = ScriptLocalization.Get("NORMAL/max_big");
        }
        if (actualRangedIndex == PlayerPrefsController.UnitsTechRanged.Length - 1 && PlayerPrefsController.UnitsTechRanged[actualRangedIndex] == 2)
        {
            textButtonPriceRanged.text = ScriptLocalization.Get("NORMAL/max_big");
        }
        if (actualMountedIndex == PlayerPrefsController.UnitsTechMounted.Length - 1 && PlayerPrefsController.UnitsTechMounted[actualMountedIndex] == 2)
        {
            textButtonPriceMounted.text = ScriptLocalization.Get("NORMAL/max_big");
        }
        if (actualSiegeIndex == PlayerPrefsController.UnitsTechSiege.Length - 1 && PlayerPrefsController.UnitsTechSiege[actualSiegeIndex] == 2)
        {
            textButtonPriceSiege.text = ScriptLocalization.Get("NORMAL/max_big");
        }
        // Four fixed lock areas. Pair 0 follows melee tier 0, pair 1 spear tier 1, pair 2 spear
        // tier 2 and pair 3 ranged tier 1. Each pair shows its unlocked object only when that
        // tier's level is exactly 3.
        if (PlayerPrefsController.UnitsTechMelee[0] == 3)
        {
            objectAreaUnlocked[0].SetActive(true);
            objectAreaLocked[0].SetActive(false);
        }
        else
        {
            objectAreaUnlocked[0].SetActive(false);
            objectAreaLocked[0].SetActive(true);
        }
        if (PlayerPrefsController.UnitsTechSpear[1] == 3)
        {
            objectAreaUnlocked[1].SetActive(true);
            objectAreaLocked[1].SetActive(false);
        }
        else
        {
            objectAreaUnlocked[1].SetActive(false);
            objectAreaLocked[1].SetActive(true);
        }
        if (PlayerPrefsController.UnitsTechSpear[2] == 3)
        {
            objectAreaUnlocked[2].SetActive(true);
            objectAreaLocked[2].SetActive(false);
        }
        else
        {
            objectAreaUnlocked[2].SetActive(false);
            objectAreaLocked[2].SetActive(true);
        }
        if (PlayerPrefsController.UnitsTechRanged[1] == 3)
        {
            objectAreaUnlocked[3].SetActive(true);
            objectAreaLocked[3].SetActive(false);
        }
        else
        {
            objectAreaUnlocked[3].SetActive(false);
            objectAreaLocked[3].SetActive(true);
        }
        // Disabled at max or when the balance is below the price computed above. This is the only
        // affordability gate before ButtonPressUpgrade spends money.
        if ((actualMeleeIndex == PlayerPrefsController.UnitsTechMelee.Length - 1 && PlayerPrefsController.UnitsTechMelee[actualMeleeIndex] == 2) || PlayerPrefsController.playerMoney < upgradeUnitPriceMelee)
        {
            buttonUpgradeMelee.interactable = false;
        }
        else
        {
            buttonUpgradeMelee.interactable = true;
        }
        if ((actualSpearIndex == PlayerPrefsController.UnitsTechSpear.Length - 1 && PlayerPrefsController.UnitsTechSpear[actualSpearIndex] == 2) || PlayerPrefsController.playerMoney < upgradeUnitPriceSpear)
        {
            buttonUpgradeSpear.interactable = false;
        }
        else
        {
            buttonUpgradeSpear.interactable = true;
        }
        if ((actualRangedIndex == PlayerPrefsController.UnitsTechRanged.Length - 1 && PlayerPrefsController.UnitsTechRanged[actualRangedIndex] == 2) || PlayerPrefsController.playerMoney < upgradeUnitPriceRanged)
        {
            buttonUpgradeRanged.interactable = false;
        }
        else
        {
            buttonUpgradeRanged.interactable = true;
        }
        if ((actualMountedIndex == PlayerPrefsController.UnitsTechMounted.Length - 1 && PlayerPrefsController.UnitsTechMounted[actualMountedIndex] == 2) || PlayerPrefsController.playerMoney < upgradeUnitPriceMounted)
        {
            buttonUpgradeMounted.interactable = false;
        }
        else
        {
            buttonUpgradeMounted.interactable = true;
        }
        if ((actualSiegeIndex == PlayerPrefsController.UnitsTechSiege.Length - 1 && PlayerPrefsController.UnitsTechSiege[actualSiegeIndex] == 2) || PlayerPrefsController.playerMoney < upgradeUnitPriceSiege)
        {
            buttonUpgradeSiege.interactable = false;
        }
        else
        {
            buttonUpgradeSiege.interactable = true;
        }
        // History strip layout. Tiers before the current one are shown unlocked at the small size
        // with materialOldHistory. The current tier is large with the default material. The next
        // tier is shown small with its lock, and later tiers are hidden. Example: index 1 with
        // five entries shows 0 and 1, shows 2 locked, and hides 3 and 4.
        for (int num11 = 0; num11 < transformHistoryMelee.Length; num11++)
        {
            if (num11 <= actualMeleeIndex)
            {
                transformHistoryMelee[num11].gameObject.SetActive(true);
                objectHistoryLockMelee[num11].SetActive(false);
                if (num11 == actualMeleeIndex)
                {
                    transformHistoryMelee[num11].sizeDelta = actualSizeHistoryPortrait;
                    imageHistoryMelee[num11].material = null;
                }
                else
                {
                    transformHistoryMelee[num11].sizeDelta = oldSizeHistoryPortrait;
                    imageHistoryMelee[num11].material = materialOldHistory;
                }
            }
            else if (num11 == actualMeleeIndex + 1)
            {
                transformHistoryMelee[num11].gameObject.SetActive(true);
                objectHistoryLockMelee[num11].SetActive(true);
                transformHistoryMelee[num11].sizeDelta = nextSizeHistoryPortrait;
                imageHistoryMelee[num11].material = materialOldHistory;
            }
            else
            {
                transformHistoryMelee[num11].gameObject.SetActive(false);
                objectHistoryLockMelee[num11].SetActive(false);
            }
        }
        // Spear history, same layout rules.
        for (int num12 = 0; num12 < transformHistorySpear.Length; num12++)
        {
            if (num12 <= actualSpearIndex)
            {
                transformHistorySpear[num12].gameObject.SetActive(true);
                objectHistoryLockSpear[num12].SetActive(false);
                if (num12 == actualSpearIndex)
                {
                    transformHistorySpear[num12].sizeDelta = actualSizeHistoryPortrait;
                    imageHistorySpear[num12].material = null;
                }
                else
                {
                    transformHistorySpear[num12].sizeDelta = oldSizeHistoryPortrait;
                    imageHistorySpear[num12].material = materialOldHistory;
                }
            }
            else if (num12 == actualSpearIndex + 1)
            {
                transformHistorySpear[num12].gameObject.SetActive(true);
                objectHistoryLockSpear[num12].SetActive(true);
                transformHistorySpear[num12].sizeDelta = nextSizeHistoryPortrait;
                imageHistorySpear[num12].material = materialOldHistory;
            }
            else
            {
                transformHistorySpear[num12].gameObject.SetActive(false);
                objectHistoryLockSpear[num12].SetActive(false);
            }
        }
        // Ranged history, same layout rules.
        for (int num13 = 0; num13 < transformHistoryRanged.Length; num13++)
        {
            if (num13 <= actualRangedIndex)
            {
                transformHistoryRanged[num13].gameObject.SetActive(true);
                objectHistoryLockRanged[num13].SetActive(false);
                if (num13 == actualRangedIndex)
                {
                    transformHistoryRanged[num13].sizeDelta = actualSizeHistoryPortrait;
                    imageHistoryRanged[num13].material = null;
                }
                else
                {
                    transformHistoryRanged[num13].sizeDelta = oldSizeHistoryPortrait;
                    imageHistoryRanged[num13].material = materialOldHistory;
                }
            }
            else if (num13 == actualRangedIndex + 1)
            {
                transformHistoryRanged[num13].gameObject.SetActive(true);
                objectHistoryLockRanged[num13].SetActive(true);
                transformHistoryRanged[num13].sizeDelta = nextSizeHistoryPortrait;
                imageHistoryRanged[num13].material = materialOldHistory;
            }
            else
            {
                transformHistoryRanged[num13].gameObject.SetActive(false);
                objectHistoryLockRanged[num13].SetActive(false);
            }
        }
        // Mounted history, same layout rules.
        for (int num14 = 0; num14 < transformHistoryMounted.Length; num14++)
        {
            if (num14 <= actualMountedIndex)
            {
                transformHistoryMounted[num14].gameObject.SetActive(true);
                objectHistoryLockMounted[num14].SetActive(false);
                if (num14 == actualMountedIndex)
                {
                    transformHistoryMounted[num14].sizeDelta = actualSizeHistoryPortrait;
                    imageHistoryMounted[num14].material = null;
                }
                else
                {
                    transformHistoryMounted[num14].sizeDelta = oldSizeHistoryPortrait;
                    imageHistoryMounted[num14].material = materialOldHistory;
                }
            }
            else if (num14 == actualMountedIndex + 1)
            {
                transformHistoryMounted[num14].gameObject.SetActive(true);
                objectHistoryLockMounted[num14].SetActive(true);
                transformHistoryMounted[num14].sizeDelta = nextSizeHistoryPortrait;
                imageHistoryMounted[num14].material = materialOldHistory;
            }
            else
            {
                transformHistoryMounted[num14].gameObject.SetActive(false);
                objectHistoryLockMounted[num14].SetActive(false);
            }
        }
        // Siege history, same layout rules.
        for (int num15 = 0; num15 < transformHistorySiege.Length; num15++)
        {
            if (num15 <= actualSiegeIndex)
            {
                transformHistorySiege[num15].gameObject.SetActive(true);
                objectHistoryLockSiege[num15].SetActive(false);
                if (num15 == actualSiegeIndex)
                {
                    transformHistorySiege[num15].sizeDelta = actualSizeHistoryPortrait;
                    imageHistorySiege[num15].material = null;
                }
                else
                {
                    transformHistorySiege[num15].sizeDelta = oldSizeHistoryPortrait;
                    imageHistorySiege[num15].material = materialOldHistory;
                }
            }
            else if (num15 == actualSiegeIndex + 1)
            {
                transformHistorySiege[num15].gameObject.SetActive(true);
                objectHistoryLockSiege[num15].SetActive(true);
                transformHistorySiege[num15].sizeDelta = nextSizeHistoryPortrait;
                imageHistorySiege[num15].material = materialOldHistory;
            }
            else
            {
                transformHistorySiege[num15].gameObject.SetActive(false);
                objectHistoryLockSiege[num15].SetActive(false);
            }
        }
        // Numerals count from 1, so tier index 0 shows "I".
        textNumberMelee.text = GetRomanNumber(actualMeleeIndex + 1);
        textNumberSpear.text = GetRomanNumber(actualSpearIndex + 1);
        textNumberRanged.text = GetRomanNumber(actualRangedIndex + 1);
        textNumberMounted.text = GetRomanNumber(actualMountedIndex + 1);
        textNumberSiege.text = GetRomanNumber(actualSiegeIndex + 1);
        // Scroll layout: the content width is 70 plus 50 per entry up to the focused one. The
        // focused entry is the tier after the current one, kept inside the array.
        float historyEntryWidth = 50f;
        float historyBaseWidth = 70f;
        float historyScrollWidth = 225f;
        float historyFocusOffset = 190f;
        // Example: index 2 gives focus 3 and width 70 + 150 = 220, which is below 225, so the
        // content is not moved. Index 3 gives 270, so the content is shifted left by the focused
        // entry's x and then right by 190.
        int historyFocusIndex = actualMeleeIndex + 1;
        // On the last tier, current index + 1 would run past the array, so the focus falls back to
        // the last entry.
        if (historyFocusIndex >= transformHistoryMelee.Length)
        {
            historyFocusIndex--;
        }
        transformContentScrollMelee.sizeDelta = new Vector2(historyBaseWidth + historyEntryWidth * historyFocusIndex, 0f);
        // Below 225 the anchoredPosition is not touched, so any earlier position is kept.
        if (transformContentScrollMelee.sizeDelta.x >= historyScrollWidth)
        {
            transformContentScrollMelee.anchoredPosition = new Vector2(-transformHistoryMelee[historyFocusIndex].anchoredPosition.x + historyFocusOffset, 0f);
        }
        historyFocusIndex = actualSpearIndex + 1;
        if (historyFocusIndex >= transformHistorySpear.Length)
        {
            historyFocusIndex--;
        }
        transformContentScrollSpear.sizeDelta = new Vector2(historyBaseWidth + historyEntryWidth * historyFocusIndex, 0f);
        if (transformContentScrollSpear.sizeDelta.x >= historyScrollWidth)
        {
            transformContentScrollSpear.anchoredPosition = new Vector2(-transformHistorySpear[historyFocusIndex].anchoredPosition.x + historyFocusOffset, 0f);
        }
        historyFocusIndex = actualRangedIndex + 1;
        if (historyFocusIndex >= transformHistoryRanged.Length)
        {
            historyFocusIndex--;
        }
        transformContentScrollRanged.sizeDelta = new Vector2(historyBaseWidth + historyEntryWidth * historyFocusIndex, 0f);
        if (transformContentScrollRanged.sizeDelta.x >= historyScrollWidth)
        {
            transformContentScrollRanged.anchoredPosition = new Vector2(-transformHistoryRanged[historyFocusIndex].anchoredPosition.x + historyFocusOffset, 0f);
        }
        historyFocusIndex = actualMountedIndex + 1;
        if (historyFocusIndex >= transformHistoryMounted.Length)
        {
            historyFocusIndex--;
        }
        transformContentScrollMounted.sizeDelta = new Vector2(historyBaseWidth + historyEntryWidth * historyFocusIndex, 0f);
        if (transformContentScrollMounted.sizeDelta.x >= historyScrollWidth)
        {
            transformContentScrollMounted.anchoredPosition = new Vector2(-transformHistoryMounted[historyFocusIndex].anchoredPosition.x + historyFocusOffset, 0f);
        }
        historyFocusIndex = actualSiegeIndex + 1;
        if (historyFocusIndex >= transformHistorySiege.Length)
        {
            historyFocusIndex--;
        }
        transformContentScrollSiege.sizeDelta = new Vector2(historyBaseWidth + historyEntryWidth * historyFocusIndex, 0f);
        if (transformContentScrollSiege.sizeDelta.x >= historyScrollWidth)
        {
            transformContentScrollSiege.anchoredPosition = new Vector2(-transformHistorySiege[historyFocusIndex].anchoredPosition.x + historyFocusOffset, 0f);
        }
    }

    /// <summary>
    /// Maps 1 to 10 to Roman numerals. Any other value returns an empty string, so a tier index of
    /// 10 or more would show no numeral.
    /// </summary>
    private string GetRomanNumber(int numberSource)
    {
        string result = string.Empty;
        switch(numberSource)
        {
            case 1:
                result = "I";
                break;
            case 2:
                result = "II";
                break;
            case 3:
                result = "III";
                break;
            case 4:
                result = "IV";
                break;
            case 5:
                result = "V";
                break;
             case 6:
                result = "VI";
                break;
            case 7:
                result = "VII";
                break;
            case 8:
                result = "VIII";
                break;
            case 9:
                result = "IX";
                break;
            case 10:
                result = "X";
                break;
        }
        return result;
    }

    /// <summary>
    /// Removes the registration made in Awake, once the window is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        StationInjector.the.RemoveObject<UIUnitsUpgrade>();
    }

	/// <summary>
	/// Cooldown for the gold video icon. It is hidden for 120 seconds and then allowed again. The
	/// coroutine runs on the HUD controller, so closing the window does not stop it.
	/// </summary>
	public IEnumerator ShowGetGoldCD ()
	{
		AdVedioCallBack.Instance.canShowVideoIcon = false;
		yield return new WaitForSeconds (120f);
		AdVedioCallBack.Instance.canShowVideoIcon = true;
	}

	/// <summary>
	/// Runs the cooldown on uiController rather than on this component. uiController is only set in
	/// Start, so this must not be called before Start has run.
	/// </summary>
	public void ShowDelayGetGoldMethod ()
	{
		uiController.StartCoroutine (ShowGetGoldCD ());
	}
}
