/*
 * Gathers per-provider parameter values into one table and decides the provider order that
 * AdsManager turns into provider objects. Values start from built-in defaults, are overwritten by
 * Android project settings, and then by non-empty remote config values. GetSettings then hands
 * each provider only the keys it asks for. The order comes from a comma-separated remote string
 * when one is present, and otherwise from the project settings list. The ReadFromString extensions
 * overwrite a value only when parsing succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FenveFen
{
    /// <summary>
    /// This class loads ads settings for providers from the project settings and the remote config,
    /// and determines the order in which ad providers are used.
    /// </summary>
    public static class AdsSettings
    {
        /// <summary>
        /// Parameter for storing providers order
        /// </summary>
        private const string providers_order_param = "PROVIDERS_ORDER";

        /// <summary>
        /// Order of ad providers, used until a configured order is loaded
        /// </summary>
        private static AdNetwork[] providers_order = new AdNetwork[1];

        /// <summary>
        /// Built-in values, where a key keeps its value unless a later non-empty source replaces
        /// it. Keys not listed here appear only when project settings or remote config provide
        /// them.
        /// </summary>
        private static Dictionary<ProviderParams, string> InitialParams = new Dictionary<ProviderParams, string>() {
        { ProviderParams.NEATPLUG_BANNER_ID, "ca-app-pub-3940256099942544/6300978111"},
        { ProviderParams.NEATPLUG_INTERSTITIAL_ID, "ca-app-pub-3940256099942544/4411468910"},
        { ProviderParams.HOMEADS_BANNER_ID, "YOUR_HOMEADS_BANNER_ID"},
        { ProviderParams.HOMEADS_INTERSTITIAL_ID, "YOUR_HOMEADS_INTERSTITIAL_ID"}
        };


        /// <summary>
        /// Loads the provider params from the project settings and the remote config,
        /// loads the providers order, fetches remote data and initialises home ads settings.
        /// </summary>
        public static void Init()
        {
            LogMessage("AdsSettings initialize");
            // Remote params are read here, before FetchData is called on the next line, so this
            // pass uses whatever remote values FirebaseManager already holds.
            LoadSavedParams();
            FirebaseManager.FetchData();
            HomeAdsSettings.Init();
        }

        public static void LoadSavedParams()
        {
            LoadInitialParams();
            LoadProvidersOrder();
        }

        private static void LoadInitialParams()
        {
            // Saving to Container
            ProjectSettingsContainer.ProviderSettings[] pars = null;
            // Project settings are applied first so that the remote config values below override
            // them.
            pars = ProjectSettingsManager.settings.android_provider_settings;
            if (pars != null)
            {
                for (int i = 0; i < pars.Length; i++)
                {
                    SetInitialParam(pars[i].param, pars[i].value);
                }
            }

            // Saving from remote config
            System.Array ar = System.Enum.GetValues(typeof(ProviderParams));
            // Every ProviderParams member is looked up remotely under its own name, and an empty
            // result leaves the current value in place.
            for (int i = 0; i < ar.Length; i++)
            {
                ProviderParams param = (ProviderParams)System.Enum.Parse(typeof(ProviderParams), ar.GetValue(i).ToString());
                string val = FirebaseManager.GetRemoteParam(param.ToString());

                SetInitialParam(param, val);
            }
        }

        private static void SetInitialParam(ProviderParams key, string val)
        {
            // Null or empty values are ignored, so a missing remote key never erases an earlier
            // value.
            if (!string.IsNullOrEmpty(val))
            {
                if (InitialParams.ContainsKey(key))
                {
                    InitialParams[key] = val;
                }
                else
                {
                    InitialParams.Add(key, val);
                }
            }
        }

        private static void LoadProvidersOrder()
        {
            string providers_order_str = FirebaseManager.GetRemoteParam(providers_order_param);
            List<AdNetwork> prov_order_lst = new List<AdNetwork>();
            if (string.IsNullOrEmpty(providers_order_str))
            {
                prov_order_lst.AddRange(ProjectSettingsManager.settings.providers_order);
            }
            else
            {
                // For example, "GoogleAds,HomeAds,Unknown" gives [GoogleAds, HomeAds]. Names that
                // fail to parse are dropped, and duplicates are kept here for SetProviders to
                // remove.
                string[] providers_str = providers_order_str.Split(',');
                for (int i = 0; i < providers_str.Length; i++)
                {
                    AdNetwork network;
                    if (System.Enum.TryParse(providers_str[i], out network))
                    {
                        prov_order_lst.Add(network);
                    }
                }
            }

            // An empty result, such as a remote string with no valid names, keeps the previous
            // order and does not fall back to project settings.
            if (prov_order_lst != null && prov_order_lst.Count > 0)
            {
                providers_order = prov_order_lst.ToArray();
            }
        }

        private static void LogMessage(string message, bool error = false)
        {
            AdsManager.LogMessage("AdsSettings: " + message, error);
        }


        public static AdNetwork[] GetProvidersList()
        {
            // Returns the stored array itself, so callers share it.
            return providers_order;
        }

        private static string GetLocalParam(string key)
        {
            return PlayerPrefs.GetString(key, string.Empty);
        }

        private static Dictionary<ProviderParams, string> GetParamsContainer()
        {
            return InitialParams;
        }

        public static Dictionary<ProviderParams, string> GetSettings(ProviderParams[] _params)
        {
            // Only requested keys that have a value are copied, and missing keys are left out
            // rather than mapped to null. A key repeated in _params makes Add throw.
            Dictionary<ProviderParams, string> pars = new Dictionary<ProviderParams, string>();
            for (int i = 0; i < _params.Length; i++)
            {
                string val = null;
                if (GetParamsContainer().TryGetValue(_params[i], out val))
                {
                    pars.Add(_params[i], val);
                }
            }
            return pars;
        }

        private static void SetLocalParam(string key, string value)
        {
            LogMessage("Setting param " + key + " = " + value);
            // Saves immediately so the value is written to storage at once rather than on exit.
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Changes the target only when parsing succeeds. For example, an int target of 5 stays 5
        /// for "abc" and becomes 7 for "7".
        /// </summary>
        public static void ReadFromString(this ref float target, string val)
        {
            float tmp;
            if (float.TryParse(val, out tmp))
            {
                target = tmp;
            }
        }

        public static void ReadFromString(this ref bool target, string val)
        {
            bool tmp;
            if (!string.IsNullOrEmpty(val) && bool.TryParse(val, out tmp))
            {
                target = tmp;
            }
        }

        public static void ReadFromString(this ref int target, string val)
        {
            int tmp;
            if (!string.IsNullOrEmpty(val) && int.TryParse(val, out tmp))
            {
                target = tmp;
            }
        }
    }
}
