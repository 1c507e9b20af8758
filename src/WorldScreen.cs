/// <summary>
/// Names the three world screens; Home, the first, is the enum's default value.
/// </summary>
public enum WorldScreen
{
    Home,
    Empire,
    Defend
}
