/// <summary>
/// Troop subtypes; ConfigPrefsController gives Spear, Javaline and Mounted their own lines.
/// </summary>
public enum CohortSubType
{
    None,
    Spear,
    Javaline,
    Mounted
}
