// Stand-in for Firebase Remote Config and Firebase Analytics. Their servers can't be had: the remote
// config holds no parameters, so a fetch completes with nothing new and values fall back to the
// defaults; analytics events are written to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.RemoteConfig
{
    public class ConfigSettings
    {
        public bool IsDeveloperMode { get; set; }
    }

    public class ConfigInfo
    {
        public string LastFetchFailureReason
        {
            // This always gives the fixed text none, whatever happened, where the real property
            // reports why the last fetch failed.
            get { return "none"; }
        }
    }

    public struct ConfigValue
    {
        internal string source;

        public string StringValue
        {
            get { return source ?? ""; }
        }

        public long LongValue
        {
            get { return long.TryParse(StringValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out long value) ? value : (long)DoubleValue; }
        }

        public double DoubleValue
        {
            get { return double.TryParse(StringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0d; }
        }

        public bool BooleanValue
        {
            get { return StringValue.Equals("true", StringComparison.OrdinalIgnoreCase) || StringValue == "1"; }
        }
    }

    public static class FirebaseRemoteConfig
    {
        private static readonly Dictionary<string, string> defaults = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> fetched = new Dictionary<string, string>();
        private static readonly Dictionary<string, string> activated = new Dictionary<string, string>();

        public static ConfigSettings Settings { get; } = new ConfigSettings();

        public static ConfigInfo Info { get; } = new ConfigInfo();

        public static void SetDefaults(IDictionary<string, object> values)
        {
            defaults.Clear();
            foreach (KeyValuePair<string, object> value in values)
            {
                defaults[value.Key] = Convert.ToString(value.Value, CultureInfo.InvariantCulture);
            }
        }

        // The server has no parameters, so the fetch completes with nothing new.
        public static Task FetchAsync(TimeSpan cacheExpiration)
        {
            return Task.CompletedTask;
        }

        public static bool ActivateFetched()
        {
            // Nothing in this stub ever fills fetched, so this call activates nothing and always
            // returns false.
            foreach (KeyValuePair<string, string> value in fetched)
            {
                activated[value.Key] = value.Value;
            }
            return fetched.Count > 0;
        }

        // The activated value, else the default, else the empty value.
        public static ConfigValue GetValue(string key, string configNamespace)
        {
            if (!activated.TryGetValue(key, out string value))
            {
                defaults.TryGetValue(key, out value);
            }
            return new ConfigValue { source = value };
        }
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string name;
        internal readonly string value;

        public Parameter(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public static class FirebaseAnalytics
    {
        public static void SetUserProperty(string name, string property)
        {
            Debug.Log("[analytics] user property " + name + " = " + property);
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Debug.Log("[analytics] " + name + " " + string.Join(", ", parameters.Select(p => p.name + "=" + p.value)));
        }
    }
}
