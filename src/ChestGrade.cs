/// <summary>
/// Chest grades; ChestController holds one in chestGrade.
/// </summary>
public enum ChestGrade
{
    Bronze,
    Silver,
    Gold
}
