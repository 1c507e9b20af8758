// Stand-in for I2 Localization: a term's text comes from the I2Languages resource, a JSON object of
// term -> English text.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        private static Dictionary<string, string> terms;

        // Null for an unknown term.
        public static string Get(string term)
        {
            if (terms == null)
            {
                terms = JsonConvert.DeserializeObject<Dictionary<string, string>>(Resources.Load<TextAsset>("I2Languages").text);
            }
            terms.TryGetValue(term, out string text);
            return text;
        }
    }
}
