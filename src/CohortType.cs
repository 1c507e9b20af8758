/// <summary>
/// Troop types; with subtype None, Siege selects the siege line and the others select melee.
/// </summary>
public enum CohortType
{
    Mixed,
    Ranged,
    Siege
}
