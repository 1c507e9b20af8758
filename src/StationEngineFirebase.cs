using Firebase.Analytics;
using UnityEngine;

public class StationEngineFirebase : AbstractStationEngineComponent
{
    // A unique analytic is remembered in PlayerPrefs under this prefix and its event name.
    private const string UNIQUE_ANALITIC_KEY = "UniqueAnalitic_";

    public static void SetUserProp(string name, string value)
    {
        FirebaseAnalytics.SetUserProperty(name, value);
    }

    /// <summary>
    /// Logs one event; names and values are paired by index.
    /// </summary>
    public void SendCustomAnalitic(string eventName, string[] parameterNames, string[] parameterValues)
    {
        Parameter[] _parameters = new Parameter[parameterNames.Length];
        for (int i = 0; i < _parameters.Length; i++)
        {
            _parameters[i] = new Parameter(parameterNames[i], parameterValues[i]);
        }
        FirebaseAnalytics.LogEvent(eventName, _parameters);
    }

    /// <summary>
    /// Logs the event once per player.
    /// </summary>
    public void SendUniqueAnalitic(string eventName)
    {
        if (!PlayerPrefs.HasKey(UNIQUE_ANALITIC_KEY + eventName))
        {
            FirebaseAnalytics.LogEvent(eventName);
            PlayerPrefs.SetInt(UNIQUE_ANALITIC_KEY + eventName, 1);
            PlayerPrefs.Save();
        }
    }
}
