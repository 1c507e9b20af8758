/// <summary>
/// The game's balance: store prices and rewards, and the troop lines' prices and stats.
/// </summary>
public static class ConfigPrefsController
{
    // These start at the values of Data/RemoteConfigDefaults; the remote config overwrites them.
    public static float offerDuration = 3600f;
    public static int offerWaveFlag = 5;
    public static int offerMinWave = 10;
    public static int heroTutorialWaveUnlock = 8;

    public static int[] iapReward = { 100, 550, 1200, 2500, 6500, 14000 };
    public static int[] storePriceChest = { 50, 150, 400 };
    // Hero 2 is free: the hero unlock tutorial gives it.
    public static int[] storePriceHero = { 100, 300, 0, 500 };
    public static int[] storePriceMercenary = { 200, 400, 800 };
    // The empire completion, in percent, that each mercenary needs.
    public static float[] storeRequirementMercenary = { 0f, 25f, 50f };

    // One entry per troop line: melee, spear, ranged, mounted, siege.
    private static readonly float[] upgradePrice = { 100f, 150f, 200f, 250f, 400f };
    private static readonly float[] health = { 100f, 90f, 60f, 150f, 200f };
    private static readonly float[] attack = { 20f, 20f, 30f, 20f, 50f };
    private static readonly float[] defence = { 10f, 20f, 10f, 30f, 10f };

    /// <summary>
    /// A line's price at a tier: the same for every level of the tier, rising with the tier.
    /// </summary>
    public static float GetUpgradeUnitPrice(CohortType cohortType, CohortSubType cohortSubType, int tier)
    {
        return upgradePrice[GetLine(cohortType, cohortSubType)] * (tier + 1);
    }

    public static float GetUnitsRomanHealth(CohortType cohortType, CohortSubType cohortSubType, int tier, int level)
    {
        return GetStat(health, cohortType, cohortSubType, tier, level);
    }

    public static float GetUnitsRomanAttack(CohortType cohortType, CohortSubType cohortSubType, int tier, int level)
    {
        return GetStat(attack, cohortType, cohortSubType, tier, level);
    }

    public static float GetUnitsRomanDefence(CohortType cohortType, CohortSubType cohortSubType, int tier, int level)
    {
        return GetStat(defence, cohortType, cohortSubType, tier, level);
    }

    // Each level adds a tenth of the base stat, and level 0 of a tier follows level 3 of the one before.
    private static float GetStat(float[] baseStat, CohortType cohortType, CohortSubType cohortSubType, int tier, int level)
    {
        return baseStat[GetLine(cohortType, cohortSubType)] * (1f + (tier * 4 + level) * 0.1f);
    }

    private static int GetLine(CohortType cohortType, CohortSubType cohortSubType)
    {
        switch (cohortSubType)
        {
            case CohortSubType.Spear:
                return 1;
            case CohortSubType.Javaline:
                return 2;
            case CohortSubType.Mounted:
                return 3;
        }
        return cohortType == CohortType.Siege ? 4 : 0;
    }
}
