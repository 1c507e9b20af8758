// Stand-in for the JSONObject asset (a small JSON reader for Unity), handed on to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    public List<string> keys = new List<string>();
    public List<JSONObject> list = new List<JSONObject>();
    public bool IsNumber;
    public bool IsBool;
    public float n;
    public bool b;
    public string str;

    public JSONObject(string text) : this(JToken.Parse(text))
    {
    }

    private JSONObject(JToken token)
    {
        if (token is JObject members)
        {
            foreach (JProperty member in members.Properties())
            {
                keys.Add(member.Name);
                list.Add(new JSONObject(member.Value));
            }
        }
        else if (token is JArray items)
        {
            foreach (JToken item in items)
            {
                list.Add(new JSONObject(item));
            }
        }
        else
        {
            IsNumber = token.Type == JTokenType.Integer || token.Type == JTokenType.Float;
            IsBool = token.Type == JTokenType.Boolean;
            n = IsNumber ? token.Value<float>() : 0f;
            b = IsBool && token.Value<bool>();
            str = token.Type == JTokenType.String ? token.Value<string>() : null;
        }
    }
}
