/// <summary>
/// Formats a float with a .NET format string, using the current culture.
/// </summary>
public static class StationFormatter
{
    public static string FormatNumber(float number, string format)
    {
        return number.ToString(format);
    }
}
