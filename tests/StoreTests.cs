/*
 * Drives the store through Program commands and checks the printed screen, PlayerPrefs.json, the
 * log and live components. "store N" opens a tab: 0 is crystals, 1 chests, 2 heroes, 3
 * mercenaries, as the buttons tested on each show. "ButtonPanel N" switches tabs. Hero and
 * mercenary purchases go through a popup whose "ButtonBuy" completes the sale. In the tests where
 * the player lacks the gems, gems stay unchanged and the store ends on the crystals tab.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void CrystalsTabShowsTheCatalogPricesAndRewards()
    {
        Load("MainScene", gems: 1234);

        string screen = Run("store 0");

        Assert.Contains("textTitle: Store", screen);
        Assert.Contains("textSubtitle: Crystals", screen);
        Assert.Contains("textCrystals: 1,234", screen);
        // The button of the tab already shown is not interactable.
        Assert.Contains("buttonPanel0: not interactable", screen);
        Assert.Contains("textPriceIAP0: $0.99", screen);
        Assert.Contains("textPriceIAP5: $99.99", screen);
        // Rewards and gem counts are printed with thousands separators, e.g. 1234 as "1,234".
        Assert.Contains("textRewardIAP5: 14,000", screen);
        Assert.Contains("imageGlowSubtitle: glow", screen);
        Assert.True(Live<UIStoreMenu>().imageGlowSubtitle.color.a < 1f);
        // The crystals panel is placed under transformPanelsBin.
        Assert.Same(Live<UIStoreMenu>().transformPanelsBin, Live<UIStoreIAPs>().transform.parent);
        Assert.False(Live<UIStoreMenu>().buttonPanel[2].gameObject.activeSelf);
    }

    [Fact]
    public void SwitchingTabsReplacesThePanelAndTheSameTabDoesNothing()
    {
        Load("MainScene");

        string screen = Run("store 0", "ButtonPanel 1");
        UIStoreChests chests = Live<UIStoreChests>();
        // Pressing the tab already shown keeps the same UIStoreChests instance and plays no sound.
        Run("ButtonPanel 1");

        Assert.Contains("textSubtitle: Chests", screen);
        Assert.Contains("textPriceChest1: 150", screen);
        Assert.DoesNotContain("textPriceIAP", screen);
        Assert.False(Live<UIStoreMenu>().imageGlowSubtitle.enabled);
        Assert.Same(chests, Live<UIStoreChests>());
        // Splitting into exactly 2 parts means the log holds a single "ClickDefault", from the
        // first switch.
        Assert.Equal(2, log.ToString().Split("ClickDefault").Length);
    }

    [Fact]
    public void CrystalPackAddsItsRewardOnlyWhenPaid()
    {
        Load("MainScene", gems: 10);

        // With AnswerPaid(false) the purchase is refused, so gems stay at 10.
        Run("store 0", "ButtonBuyIAP 2");
        Assert.Equal(10, PlayerPrefsController.playerGems);

        AppStore.AnswerPaid(true);
        string screen = Run("ButtonBuyIAP 2");

        // Pack 2 adds 1200 gems: 10 + 1200 = 1210, saved to PlayerPrefs.json and shown in both the
        // store and the HUD.
        Assert.Equal(1210, PlayerPrefsController.playerGems);
        Assert.Contains("\"playerGems\": 1210", File.ReadAllText("PlayerPrefs.json"));
        Assert.Contains("textCrystals: 1,210", screen);
        Assert.Contains("textGems: 1,210", screen);
    }

    [Fact]
    public void ChestIsPaidAndOpensOverTheStore()
    {
        Load("MainScene", gems: 500, wave: 3);

        Run("store 1", "ButtonBuyChest 1");

        // Chest 1 costs 150, so 500 - 150 = 350. It opens as a Silver chest in a sub-window over
        // the store.
        Assert.Equal(350, PlayerPrefsController.playerGems);
        Assert.Equal(ChestGrade.Silver, Live<ChestController>().chestGrade);
        Assert.True(UIStoreMenu.IsSubWindowOpen);
        Assert.Contains("buyChest currentWave=3, chestName=Silver", log.ToString());
        Assert.Contains("spend_virtual_currency item_name=Buy Chests, virtual_currency_name=gems, value=150", log.ToString());

        // Closing the chest destroys its ChestController but keeps the store and clears
        // IsSubWindowOpen.
        Run("ButtonClose");
        Assert.Null(Live<ChestController>());
        Assert.NotNull(Live<UIStoreMenu>());
        Assert.False(UIStoreMenu.IsSubWindowOpen);
    }

    [Fact]
    public void ChestWithoutGemsEnoughOpensTheCrystalsTab()
    {
        Load("MainScene", gems: 100);

        string screen = Run("store 1", "ButtonBuyChest 2");

        // Gems stay at 100 and no chest opens.
        Assert.Equal(100, PlayerPrefsController.playerGems);
        Assert.Null(Live<ChestController>());
        Assert.Contains("textSubtitle: Crystals", screen);
    }

    [Fact]
    public void HeroIsBoughtThroughItsPopupAndShownOwned()
    {
        // Hero 2 is marked owned before loading. Hero 0 starts owned and shows "Free", so buying
        // hero 3 saves "1,0,1,1".
        PlayerPrefsController.heroeLvl[2] = 1;
        MainController.worldScreen = WorldScreen.Empire;
        // Money 75 is checked afterwards to show that a gem purchase leaves money untouched.
        Load("MainScene", gems: 600, money: 75);

        string popup = Run("store 2", "ButtonBuyHero 3");
        Assert.Contains("textPriceHero0: Free", popup);
        Assert.Contains("textPriceHero3: 500", popup);
        Assert.Contains("textPrice: 500", popup);
        Assert.True(UIStoreMenu.IsSubWindowOpen);

        string screen = Run("ButtonBuy");

        // 600 - 500 = 100. The popup closes, and the hero card and the character image switch to
        // hero 3.
        Assert.Equal(100, PlayerPrefsController.playerGems);
        Assert.Equal(1, PlayerPrefsController.heroeLvl[3]);
        Assert.Contains("\"heroeLvl\": \"1,0,1,1\"", File.ReadAllText("PlayerPrefs.json"));
        Assert.Null(Live<UIWindowStoreHero>());
        Assert.Contains("imageCharacter: spriteCharacter3", screen);
        Assert.Contains("heroUnlockedShow3: Owned", screen);
        Assert.Contains("textCrystals: 100", screen);
        Assert.Contains("textGems: 100", screen);
        Assert.Contains("objectHeroUnlocked3: Legate", screen);
        Assert.Contains("textMoney: 75", screen);
        Assert.Contains("purchaseHero currentWave=0, heroName=Legate", log.ToString());
    }

    [Fact]
    public void HeroBoughtOnTheMapUpdatesItsGemsAndStoreMark()
    {
        // On the map, hero 1 costs 300 here: 900 - 300 = 600 gems shown, and the store mark reads
        // "!".
        Load("MapScene", gems: 900);

        string screen = Run("store 0", "ButtonPanel 2", "ButtonBuyHero 1", "ButtonBuy");

        Assert.Equal(1, PlayerPrefsController.heroeLvl[1]);
        Assert.Contains("textGems: 600", screen);
        Assert.Contains("notificationStore: !", screen);
    }

    [Fact]
    public void HeroOwnedOrTooDearOpensNoPurchase()
    {
        Load("MainScene", gems: 10);

        // Hero 0 is already owned, so pressing it opens no popup.
        Run("store 0", "ButtonPanel 2", "ButtonBuyHero 0");
        Assert.Null(Live<UIWindowStoreHero>());

        // Hero 1 costs more than 10 gems: nothing is bought and the store lands on the crystals
        // tab.
        string screen = Run("ButtonBuyHero 1", "ButtonBuy");

        Assert.Equal(0, PlayerPrefsController.heroeLvl[1]);
        Assert.Equal(10, PlayerPrefsController.playerGems);
        Assert.Contains("textSubtitle: Crystals", screen);
    }

    [Fact]
    public void HeroUnlockTutorialOffersOnlyHeroTwoAndEndsWithItsPurchase()
    {
        Load("MainScene");

        // In tutorial mode Escape does not close the store, hero 1 opens no popup, the close and
        // crystals tab buttons are hidden, and the hero glow is lit.
        Run("store 2 tutorial", "key Escape", "ButtonBuyHero 1");
        UIStoreMenu store = Live<UIStoreMenu>();
        Assert.NotNull(store);
        Assert.Null(Live<UIWindowStoreHero>());
        Assert.False(store.buttonClose.gameObject.activeSelf);
        Assert.False(store.buttonPanel[0].gameObject.activeSelf);
        Assert.True(store.buttonPanel[2].gameObject.activeSelf);
        Assert.True(Live<UIStoreHeroes>().imageGlowHero.color.a > 0.1f);

        // Buying hero 2 ends the tutorial flag and brings back the close and tab buttons.
        Run("ButtonBuyHero 2", "ButtonBuy");

        Assert.False(UIStoreHeroes.IsUnlockingTutorial);
        Assert.Equal(1, PlayerPrefsController.heroeLvl[2]);
        Assert.True(store.buttonClose.gameObject.activeSelf);
        Assert.True(store.buttonPanel[0].gameObject.activeSelf);
    }

    [Fact]
    public void MercenariesAreOwnedBuyableOrLockedByEmpireCompletion()
    {
        // Mercenary 0 is owned. These melee and spear tech levels leave mercenary 2 locked behind
        // a 50% requirement, so pressing it opens no popup.
        PlayerPrefsController.UnitsTechMercenary[0] = true;
        PlayerPrefsController.UnitsTechMelee = new[] { 3, 3, 3, 3, 2 };
        PlayerPrefsController.UnitsTechSpear = new[] { 3, 3, 3, 3, 2 };
        Load("MainScene", gems: 1000);

        string screen = Run("store 3", "ButtonBuyMercenary 2");

        Assert.Contains("mercenaryUnlockedShow0: Owned", screen);
        Assert.Contains("textPriceMercenary1: 400", screen);
        Assert.Contains("textRequirementMercenary2: requirement 50%", screen);
        Assert.Contains("imageMercenaryCard2: spriteMercenaryLocked", screen);
        Assert.Null(Live<UIWindowStoreMercenary>());

        // Mercenary 1 costs 400: 1000 - 400 = 600. It is saved as "1,1,0".
        screen = Run("ButtonBuyMercenary 1", "ButtonBuy");

        Assert.Equal(600, PlayerPrefsController.playerGems);
        Assert.True(PlayerPrefsController.UnitsTechMercenary[1]);
        Assert.Contains("\"UnitsTechMercenary\": \"1,1,0\"", File.ReadAllText("PlayerPrefs.json"));
        Assert.Contains("mercenaryUnlockedShow1: Owned", screen);
        Assert.Contains("imageCharacter: spriteCharacter1", screen);
        Assert.Contains("hireMercenary currentWave=0, mercenaryName=Mercenary_German", log.ToString());
    }

    [Fact]
    public void MercenaryWithoutGemsEnoughOpensTheCrystalsTab()
    {
        Load("MainScene", gems: 100);

        string screen = Run("store 3", "ButtonBuyMercenary 0");

        Assert.Null(Live<UIWindowStoreMercenary>());
        Assert.Contains("textSubtitle: Crystals", screen);
    }

    [Fact]
    public void HeroVideosUnlockHeroOneAfterFiveAndHeroTwoAfterTenMore()
    {
        // AdVedioCallBack.Instance persists between tests, so its video counters are zeroed here.
        AdVedioCallBack.Instance.hero01 = AdVedioCallBack.Instance.hero02 = 0;
        Load("MainScene");
        Run("store 0", "ButtonPanel 2", "video", "video", "video", "video");
        Assert.Equal(0, PlayerPrefsController.heroeLvl[1]);

        // The fifth video unlocks hero 1. Ten more videos unlock hero 2, and no gems are granted
        // along the way.
        Run("video");
        Assert.Equal(1, PlayerPrefsController.heroeLvl[1]);

        for (int i = 0; i < 9; i++)
        {
            Run("video");
        }
        Assert.Equal(0, PlayerPrefsController.heroeLvl[2]);
        Run("video");

        Assert.Equal(1, PlayerPrefsController.heroeLvl[2]);
        Assert.Equal(0, PlayerPrefsController.playerGems);
    }

    [Theory]
    [InlineData("ButtonClose")]
    [InlineData("key Escape")]
    public void ClosingTheStoreShowsTheDueOfferAndUnregisters(string close)
    {
        // At wave 10 an offer is due when the store closes. The big-window flag is set so the test
        // can see that closing clears it and opens the small offer window.
        Load("MainScene", wave: 10);
        Touch_Battle.IsWindowBigOpen = true;

        string screen = Run("store 0", close);

        Assert.Null(Live<UIStoreMenu>());
        // Closing also removes the store from StationInjector.
        Assert.Null(StationInjector.the.InjectInstance<UIStoreMenu>());
        Assert.False(Touch_Battle.IsWindowBigOpen);
        Assert.True(Touch_Battle.IsWindowSmallOpen);
        Assert.Contains("windowOffer: Offer", screen);
        Assert.Contains("[ads] video icon hidden", log.ToString());
        Assert.Contains("[sound] ClickClose", log.ToString());
    }

    [Fact]
    public void EscapeIsIgnoredWhileAPopupIsOpen()
    {
        Load("MainScene", gems: 100);

        // With a chest popup open, Escape is ignored and the store stays.
        Run("store 1", "ButtonBuyChest 0", "key Escape");

        Assert.NotNull(Live<UIStoreMenu>());
    }
}
