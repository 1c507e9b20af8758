/// <summary>
/// Reports spending as one spend_virtual_currency analytics event carrying item name, currency name
/// and amount; the gems and gold helpers differ only in currency name and number type.
/// </summary>
public static class AnaliticConstants
{
    public static readonly string[] analiticMercenaryNames = { "Mercenary_Gaul", "Mercenary_German", "Mercenary_Numidian" };

    public static void SendSpendHardAnalitic(string itemName, int gems)
    {
        SendSpendAnalitic(itemName, "gems", gems.ToString());
    }

    public static void SendSpendSoftAnalitic(string itemName, float gold)
    {
        // ToString uses the current culture, so the decimal separator follows the locale.
        SendSpendAnalitic(itemName, "gold", gold.ToString());
    }

    private static void SendSpendAnalitic(string itemName, string currencyName, string value)
    {
        StationInjector.the.InjectInstance<StationEngineFirebase>().SendCustomAnalitic("spend_virtual_currency",
            new[] { "item_name", "virtual_currency_name", "value" },
            new[] { itemName, currencyName, value });
    }
}
