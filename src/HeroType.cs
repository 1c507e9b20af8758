/// <summary>
/// The four heroes; each value is the hero's index in PlayerPrefsController.heroeLvl.
/// </summary>
public enum HeroType
{
    Centurion,
    Praetorian,
    Tribune,
    Legate
}
