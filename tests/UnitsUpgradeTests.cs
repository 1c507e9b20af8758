/*
 * Drives the units upgrade window opened by "upgrade". Each unit line (Melee, Ranged, Spear,
 * Mounted, Siege) takes its tier and level from the PlayerPrefsController.UnitsTech arrays. The
 * tests check names, tier numerals, prices, the history strip layout, the gold video reward and
 * its cooldown, and the rules for closing.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class UnitsUpgradeTests : GameTest
{
    [Fact]
    public void OpeningShowsEveryLineAndOnlyTheAffordableButtons()
    {
        // With 250 money the Ranged price of 200 is affordable and Siege is not. At wave 5 the
        // second video icon may show, while at wave 4 below it stays hidden.
        Load("MainScene", money: 250, wave: 5);

        string screen = Run("upgrade");
        UIUnitsUpgrade window = Live<UIUnitsUpgrade>();

        Assert.Contains("textNameMelee: Recruit", screen);
        Assert.Contains("textNumberMelee: I", screen);
        Assert.Contains("textStatsOldMelee0: 100", screen);
        Assert.Contains("textStatsNewMelee0: +10", screen);
        Assert.Contains("textButtonPriceRanged: 200", screen);
        Assert.Contains("imagePortraitSpear: spritePortraitSpear0", screen);
        Assert.Contains("imageUpgradeLvlMounted0: pip", screen);
        Assert.DoesNotContain("imageUpgradeLvlMounted1", screen);
        Assert.Contains("objectAreaLocked0: area 0 locked", screen);
        Assert.DoesNotContain("buttonUpgradeMounted", screen);
        Assert.Contains("buttonUpgradeSiege: not interactable", screen);
        // The history strip shows the current tier entry 50 wide, the next tier behind a lock, and
        // the third hidden.
        Assert.Equal(50f, window.transformHistoryMelee[0].sizeDelta.x);
        Assert.True(window.objectHistoryLockMelee[1].activeSelf);
        Assert.False(window.transformHistoryMelee[2].gameObject.activeSelf);
        Assert.Contains("[sound] ClickDefault", log.ToString());
        Assert.True(AdVedioCallBack.Instance.canShowVideoIcon2);

        Load("MainScene", wave: 4);
        Run("upgrade");
        Assert.False(AdVedioCallBack.Instance.canShowVideoIcon2);
    }

    [Fact]
    public void UpgradeCompletingATierMovesTheLineOnAndStepsTheTutorial()
    {
        // Melee stands at level 2 of tier 0 with tutorial steps 0–7 done, so one upgrade completes
        // the tier.
        PlayerPrefsController.UnitsTechMelee[0] = 2;
        System.Array.Fill(PlayerPrefsController.tutorialSteps, true, 0, 8);
        Load("MainScene", money: 1000, wave: 10);

        string screen = Run("upgrade", "ButtonPressUpgrade 0");

        // 1000 - 100 = 900. Melee goes from level 2 to 3 and is saved as "3,0,...". The line
        // becomes Legionary, tier II, priced 200, and area 0 unlocks.
        Assert.Equal(900f, PlayerPrefsController.playerMoney);
        Assert.Equal(3, PlayerPrefsController.UnitsTechMelee[0]);
        Assert.Contains("\"UnitsTechMelee\": \"3,0,0,0,0\"", File.ReadAllText("PlayerPrefs.json"));
        Assert.Contains("textNameMelee: Legionary", screen);
        Assert.Contains("textNumberMelee: II", screen);
        Assert.Contains("textButtonPriceMelee: 200", screen);
        Assert.Contains("objectAreaUnlocked0: area 0 unlocked", screen);
        Assert.Contains("[sound] ClickBuy", log.ToString());
        Assert.Contains("[analytics] TutorialStep_11", log.ToString());
        // The tutorial moves to index 9, logged as TutorialStep_11.
        Assert.Equal(9, StationInjector.the.InjectInstance<TutorialController>().GetActualIndex());
        Assert.True(PlayerPrefsController.tutorialSteps[9]);
        Assert.Contains("progress 100 of wave_10", log.ToString());
    }

    [Fact]
    public void LastTierAtLevelTwoShowsMax()
    {
        // The last tier at level 2 shows MAX, no next stats and a disabled button, even with
        // 100000 money.
        PlayerPrefsController.UnitsTechSiege = new[] { 3, 3, 3, 3, 2 };
        Load("MainScene", money: 100000);

        string screen = Run("upgrade");

        Assert.Contains("textButtonPriceSiege: MAX", screen);
        Assert.Contains("textNumberSiege: V", screen);
        Assert.DoesNotContain("textStatsNewSiege", screen);
        Assert.Contains("buttonUpgradeSiege: not interactable", screen);
    }

    [Fact]
    public void HistoryStripScrollsToTheNextTierPastTheThird()
    {
        // With three melee tiers done, the content is 270 wide and scrolled to -10. Past tiers are
        // 40 wide with materialOldHistory, the current one is 50 wide with no material, and the
        // next is locked. Spear stays unscrolled at 0.
        PlayerPrefsController.UnitsTechMelee = new[] { 3, 3, 3, 0, 0 };
        Load("MainScene");

        Run("upgrade");
        UIUnitsUpgrade window = Live<UIUnitsUpgrade>();

        Assert.Equal(270f, window.transformContentScrollMelee.sizeDelta.x);
        Assert.Equal(-10f, window.transformContentScrollMelee.anchoredPosition.x);
        Assert.Equal(40f, window.transformHistoryMelee[2].sizeDelta.x);
        Assert.Same(window.materialOldHistory, window.imageHistoryMelee[2].material);
        Assert.Equal(50f, window.transformHistoryMelee[3].sizeDelta.x);
        Assert.Null(window.imageHistoryMelee[3].material);
        Assert.True(window.objectHistoryLockMelee[4].activeSelf);
        Assert.Equal(0f, window.transformContentScrollSpear.anchoredPosition.x);
    }

    [Fact]
    public void GoldVideoPaysTheWaveCoins()
    {
        // At wave 6 the video pays 220: 30 + 220 = 250. "+220" shows and is gone after 2 seconds.
        Load("MainScene", money: 30, wave: 6);

        string screen = Run("upgrade", "video");

        Assert.Equal(250f, PlayerPrefsController.playerMoney);
        Assert.Contains("\"playerMoney\": 250.0", File.ReadAllText("PlayerPrefs.json"));
        Assert.Contains("textMoney: 250", screen);
        Assert.DoesNotContain("buttonUpgradeMelee: not interactable", screen);
        Assert.Contains("textReward: +220", screen);
        Assert.DoesNotContain("textReward", Run("wait 2"));

        // On the Empire screen the window's money text is not refreshed, yet the coins are still
        // added: 250 + 220 = 470.
        MainController.worldScreen = WorldScreen.Empire;
        Assert.DoesNotContain("textMoney: 470", Run("video"));
        Assert.Equal(470f, PlayerPrefsController.playerMoney);
    }

    [Fact]
    public void GoldVideoIconWaitsTwoMinutesAfterTheCooldownStartsEvenOnceTheWindowIsClosed()
    {
        Load("MainScene", wave: 6);

        // The icon stays hidden at 119 s and shows at 120 s, even though the window has already
        // closed.
        Run("upgrade", "ShowDelayGetGoldMethod", "ButtonPressClose", "wait 119");
        Assert.False(AdVedioCallBack.Instance.canShowVideoIcon);

        Run("wait 1");
        Assert.True(AdVedioCallBack.Instance.canShowVideoIcon);
    }

    [Fact]
    public void ClosingRefreshesTheHudAndEndsTutorialStepTen()
    {
        // Steps 0–9 are done, so closing logs TutorialStep_12. The HUD then shows the money and
        // the units "!".
        System.Array.Fill(PlayerPrefsController.tutorialSteps, true, 0, 10);
        Touch_Battle.IsWindowBigOpen = true;
        Load("MainScene", money: 150);

        string screen = Run("upgrade", "ButtonPressClose");

        Assert.Null(Live<UIUnitsUpgrade>());
        Assert.Null(StationInjector.the.InjectInstance<UIUnitsUpgrade>());
        Assert.False(Touch_Battle.IsWindowBigOpen);
        Assert.Contains("textMoney: 150", screen);
        Assert.Contains("exclamationUnits: !", screen);
        Assert.Contains("[analytics] TutorialStep_12", log.ToString());
        Assert.Contains("[ads] video icon hidden", log.ToString());
        Assert.Contains("[sound] ClickClose", log.ToString());
    }

    [Fact]
    public void EscapeClosesOnlyOnceTutorialStepTwentySevenIsReached()
    {
        Load("MainScene");

        // Escape is ignored until tutorialSteps[27] is true.
        Run("upgrade", "key Escape");
        Assert.NotNull(Live<UIUnitsUpgrade>());

        PlayerPrefsController.tutorialSteps[27] = true;
        Run("key Escape");
        Assert.Null(Live<UIUnitsUpgrade>());
    }

    [Fact]
    public void ExternalRefreshShowsTheNewMoney()
    {
        Load("MainScene");
        Run("upgrade");
        Assert.False(Live<UIUnitsUpgrade>().buttonUpgradeMelee.interactable);

        // Money changed from outside only reaches the buttons after UpdateWindowExternal.
        PlayerPrefsController.playerMoney = 100f;
        Run("UpdateWindowExternal");

        Assert.True(Live<UIUnitsUpgrade>().buttonUpgradeMelee.interactable);
    }
}
