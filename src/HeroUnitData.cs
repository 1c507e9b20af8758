[System.Serializable]
public class HeroUnitData
{
    public HeroType heroType;
    public bool pucharseable;
    public int purchasePrice;

    /// <summary>
    /// Read from the saves, so a bought hero shows as owned at once.
    /// </summary>
    public int currentLevel
    {
        get { return PlayerPrefsController.heroeLvl[(int)heroType]; }
    }
}
