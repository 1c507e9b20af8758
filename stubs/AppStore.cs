// Stand-in for the app store's billing service: products come from AppStoreCatalog.json, and a
// purchase answers unpaid; only a test's own call to AnswerPaid makes it answer paid.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class AppStoreProduct
{
    public string localizedPriceString;
    public decimal localizedPrice;
    public string isoCurrencyCode;
}

public static class AppStore
{
    private static Dictionary<string, AppStoreProduct> catalog;
    private static bool answersPaid;

    public static AppStoreProduct GetProduct(string productId)
    {
        if (catalog == null)
        {
            catalog = JsonConvert.DeserializeObject<Dictionary<string, AppStoreProduct>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AppStoreCatalog.json")));
        }
        return catalog[productId];
    }

    public static void Purchase(string productId, Action<bool> onDone)
    {
        Debug.Log("[store] purchase of " + productId + (answersPaid ? " paid" : " not paid"));
        onDone(answersPaid);
    }

    public static void AnswerPaid(bool paid)
    {
        answersPaid = paid;
    }
}
