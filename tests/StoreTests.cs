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
        Assert.Contains("buttonPanel0: not interactable", screen);
        Assert.Contains("textPriceIAP0: $0.99", screen);
        Assert.Contains("textPriceIAP5: $99.99", screen);
        Assert.Contains("textRewardIAP5: 14,000", screen);
        Assert.Contains("imageGlowSubtitle: glow", screen);
        Assert.True(Live<UIStoreMenu>().imageGlowSubtitle.color.a < 1f);
        Assert.Same(Live<UIStoreMenu>().transformPanelsBin, Live<UIStoreIAPs>().transform.parent);
        Assert.False(Live<UIStoreMenu>().buttonPanel[2].gameObject.activeSelf);
    }
}
