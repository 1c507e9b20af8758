using UnityEngine;

/// <summary>
/// The player's saves, loaded from PlayerPrefs on first use. Arrays are kept as comma-separated
/// values, booleans as 1 and 0.
/// </summary>
public static class PlayerPrefsController
{
    public static float playerMoney;
    public static int playerWave;
    public static int[] heroeLvl;
    public static bool[] UnitsTechMercenary;
    // One entry per tier, each a level from 0 to 3.
    public static int[] UnitsTechMelee;
    public static int[] UnitsTechSpear;
    public static int[] UnitsTechRanged;
    public static int[] UnitsTechMounted;
    public static int[] UnitsTechSiege;
    public static bool[] tutorialSteps;

    static PlayerPrefsController()
    {
        Load();
    }

    /// <summary>
    /// Kept in PlayerPrefs itself, so PlayerPrefs.Save() after a change keeps it.
    /// </summary>
    public static int playerGems
    {
        get { return PlayerPrefs.GetInt("playerGems"); }
        set { PlayerPrefs.SetInt("playerGems", value); }
    }

    public static void Load()
    {
        playerMoney = PlayerPrefs.GetFloat("playerMoney");
        playerWave = PlayerPrefs.GetInt("playerWave");
        // Hero 0 is owned from the start.
        heroeLvl = LoadInts("heroeLvl", new[] { 1, 0, 0, 0 });
        UnitsTechMercenary = LoadBools("UnitsTechMercenary", 3);
        UnitsTechMelee = LoadInts("UnitsTechMelee", new int[5]);
        UnitsTechSpear = LoadInts("UnitsTechSpear", new int[5]);
        UnitsTechRanged = LoadInts("UnitsTechRanged", new int[5]);
        UnitsTechMounted = LoadInts("UnitsTechMounted", new int[5]);
        UnitsTechSiege = LoadInts("UnitsTechSiege", new int[5]);
        tutorialSteps = LoadBools("tutorialSteps", 30);
    }

    public static void SaveJustCharacters()
    {
        SaveInts("heroeLvl", heroeLvl);
        SaveInts("UnitsTechMercenary", System.Array.ConvertAll(UnitsTechMercenary, bought => bought ? 1 : 0));
        PlayerPrefs.Save();
    }

    public static void SaveJustMoney(float money)
    {
        playerMoney = money;
        PlayerPrefs.SetFloat("playerMoney", playerMoney);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Saves the five tech lines and the money that paid for them.
    /// </summary>
    public static void SaveBoughtUnitTech()
    {
        SaveInts("UnitsTechMelee", UnitsTechMelee);
        SaveInts("UnitsTechSpear", UnitsTechSpear);
        SaveInts("UnitsTechRanged", UnitsTechRanged);
        SaveInts("UnitsTechMounted", UnitsTechMounted);
        SaveInts("UnitsTechSiege", UnitsTechSiege);
        SaveJustMoney(playerMoney);
    }

    public static void SaveTutorialSteps()
    {
        SaveInts("tutorialSteps", System.Array.ConvertAll(tutorialSteps, reached => reached ? 1 : 0));
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The percentage of all troop tech levels bought. Every tier ends at level 3 but a line's last,
    /// which ends at level 2.
    /// </summary>
    public static float GetEmpireCompleted()
    {
        float _bought = 0f;
        float _total = 0f;
        foreach (int[] _line in new[] { UnitsTechMelee, UnitsTechSpear, UnitsTechRanged, UnitsTechMounted, UnitsTechSiege })
        {
            foreach (int _level in _line)
            {
                _bought += _level;
            }
            _total += _line.Length * 3 - 1;
        }
        return _bought * 100f / _total;
    }

    // A saved list shorter than the defaults keeps the defaults' remaining entries.
    private static int[] LoadInts(string key, int[] defaults)
    {
        string _saved = PlayerPrefs.GetString(key);
        if (_saved.Length > 0)
        {
            string[] _values = _saved.Split(',');
            for (int i = 0; i < _values.Length && i < defaults.Length; i++)
            {
                defaults[i] = int.Parse(_values[i]);
            }
        }
        return defaults;
    }

    private static bool[] LoadBools(string key, int length)
    {
        return System.Array.ConvertAll(LoadInts(key, new int[length]), value => value != 0);
    }

    private static void SaveInts(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}
