/*
 * Loads default config values from a JSON resource and, when the Play Services check passes, gives
 * them to Firebase Remote Config as defaults and starts a fetch. When the fetch finishes, the
 * callback activates the fetched values, sends the experiment id as a Firebase user property and
 * copies four values into static fields of ConfigPrefsController. The getters read any key from
 * Firebase Remote Config by type. The inherited status field moves from INITIALIZING to either
 * INITIALIZED or ERROR.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase.RemoteConfig;
using Firebase;

using UnityEngine;

public class StationEngineRemoteConfigRetriever : AbstractStationEngineComponent
{

    // ----------------------------------------------------------------------
    // ----------------------------- ATTRIBUTES -----------------------------
    // ----------------------------------------------------------------------	

    private Dictionary<string, object> defaultRemoteValues;

    /// <summary>
    /// Taken from FirebaseRemoteConfig.Settings and assigned only on the Firebase branch of
    /// Initialize.
    /// </summary>
    private ConfigSettings settings;

    //Local values for the game usage
    private const string LOCAL_JSON_FILENAME = "Data/RemoteConfigDefaults";

    // --- Firebase user params

    private const string EXPERIMENT_ID_USER_PROPERTY = "Experiment_id";

    /// <summary>
    /// Remote key whose string value is forwarded as the user property named by
    /// EXPERIMENT_ID_USER_PROPERTY.
    /// </summary>
    private const string EXPERIMENT_ID_KEY = "experiment_id";

    private const string OFFER_DURATION = "offer_duration";

    private const string OFFER_WAVES = "offer_waves";

    private const string OFFER_START = "offer_start";

    private const string UNLOCK_HERO = "unlock_hero";


    public StationEngineRemoteConfigRetriever()
    {
        // Nothing to do
    }

    public void Initialize(StationEngine stationEngine, bool isDebugEnabled)
    {

        // The fetch callback acts only while status is still INITIALIZING, so this must be set
        // before the fetch starts.
        status = ComponentStatus.INITIALIZING;
        this.stationEngine = stationEngine;
        TryLogDebugInfo("FIREBASE REMOTE CONFIG - Initializing");

        //Preparing local default values, in case firebase is offline
        defaultRemoteValues = new Dictionary<string, object>();

        // Defaults are loaded before the Play Services check, so the dictionary is filled even
        // when Firebase is not started.
        GetLocalDefaultValues(LOCAL_JSON_FILENAME);

        //Inits firebase
        bool inited = IsPlayServicesAvailable();

        if (inited)
        {
            settings = FirebaseRemoteConfig.Settings;
            settings.IsDeveloperMode = isDebugEnabled;

            debugEnabled = isDebugEnabled;

            // Default 6 hours
            TimeSpan cacheExpiration = new TimeSpan(6, 0, 0);

            FirebaseRemoteConfig.SetDefaults(defaultRemoteValues);
            // In developer mode a zero cache expiration sends every fetch to the server; otherwise
            // results cached within the last 6 hours are reused.
            FirebaseRemoteConfig.FetchAsync(settings.IsDeveloperMode ? TimeSpan.Zero : cacheExpiration).ContinueWith(ContinueFirebaseRemote);

        }
        else
        {
            TryLogDebugInfo("No google play services found, firebase remote config will not be inited");
            status = ComponentStatus.ERROR;
        }

    }

    public bool IsPlayServicesAvailable()
    {
        // As written this returns false, so Initialize takes the else branch and ends in ERROR.
        return false;
    }

    private void GetLocalDefaultValues(string fileName)
    {
        TextAsset localFile = Resources.Load<TextAsset>(fileName);

        if (localFile != null)
        {
            JSONObject j = new JSONObject(localFile.text);

            // keys and list are read as parallel lists, so index i pairs a key with its value.
            for (int i = 0; i < j.keys.Count; i++)
            {
                string key = j.keys[i];
                JSONObject value = j.list[i];

                // Numbers are checked first, then booleans; anything else, including nested
                // objects, is stored through str.
                if (value.IsNumber)
                {
                    // Dictionary.Add throws if the JSON repeats a key.
                    defaultRemoteValues.Add(key, value.n);
                }
                else if (value.IsBool)
                {
                    defaultRemoteValues.Add(key, value.b);
                }
                else
                {
                    defaultRemoteValues.Add(key, value.str);
                }
            }
        }
        else
        {
            // The dictionary stays empty, so Firebase gets no defaults.
            TryLogDebugError("Local game balance JSON file not resources with name: " + fileName);
        }
    }

    // ----------------------------------------------------------------------
    // ------------------------------- GETTERS ------------------------------
    // ----------------------------------------------------------------------	

    public int GetInteger(string key)
    {
        // The long is narrowed to int; in an unchecked context 4294967297 becomes 1.
        return (int)GetLongInteger(key);
    }

    public long GetLongInteger(string key)
    {
        return GetValue(key).LongValue;
    }

    public float GetFloat(string key)
    {
        // The double is narrowed to float and may lose precision.
        return (float)GetValue(key).DoubleValue;
    }

    public double GetDouble(string key)
    {
        return GetValue(key).DoubleValue;
    }

    public bool GetBool(string key)
    {
        return GetValue(key).BooleanValue;
    }

    public string GetString(string key)
    {
        return GetValue(key).StringValue;
    }

    private ConfigValue GetValue(string key)
    {
        ConfigValue value = FirebaseRemoteConfig.GetValue(key, null);
        // Each read is logged with its string form, whatever type the caller asks for.
        TryLogDebugInfo("FIREBASE REMOTE CONFIG - Got key: " + key + " ; value: " + value.StringValue);
        return value;
    }

    private void ContinueFirebaseRemote(Task fetchTask)
    {
        // A callback arriving after status has left INITIALIZING is ignored.
        if (status == ComponentStatus.INITIALIZING)
        {

            // Canceled and faulted tasks also report IsCompleted, so they must be tested first or
            // a failed fetch would be treated as a success.
            if (fetchTask.IsCanceled)
            {
                TryLogDebugInfo("FIREBASE REMOTE CONFIG - Fetch canceled : " + FirebaseRemoteConfig.Info.LastFetchFailureReason);
                status = ComponentStatus.ERROR;
            }
            else if (fetchTask.IsFaulted)
            {
                TryLogDebugInfo("FIREBASE REMOTE CONFIG - Fetch encountered an error: " + FirebaseRemoteConfig.Info.LastFetchFailureReason);
                status = ComponentStatus.ERROR;
            }
            else if (fetchTask.IsCompleted)
            {
                TryLogDebugInfo("FIREBASE REMOTE CONFIG - Fetch completed successfully!");

                // Obtenemos los valores del servidor
                FirebaseRemoteConfig.ActivateFetched();

                // Mandamos info de experimento a firebase
                string experimentId = GetString(EXPERIMENT_ID_KEY);
                TryLogDebugInfo("FIREBASE REMOTE CONFIG - Experiment ID: " + experimentId);
                StationEngineFirebase.SetUserProp(EXPERIMENT_ID_USER_PROPERTY, experimentId);

                // Preparamos valores a usar en juego
                SetRemoteValues();

                // Set last, so INITIALIZED means the ConfigPrefsController fields have already
                // been filled.
                status = ComponentStatus.INITIALIZED;

            }
        }
    }

    private void SetRemoteValues()
    {
        // Each value comes from the activated remote config, or from the JSON defaults when the
        // server gave none.
        ConfigPrefsController.offerDuration = GetFloat(OFFER_DURATION);
        ConfigPrefsController.offerWaveFlag = GetInteger(OFFER_WAVES);
        ConfigPrefsController.offerMinWave = GetInteger(OFFER_START);
        ConfigPrefsController.heroTutorialWaveUnlock = GetInteger(UNLOCK_HERO);
    }

}
