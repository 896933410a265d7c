using System.Collections.Generic;
using FenveFen;

/// <summary>
/// Settings of the house ads: how often they take the place of the networks' ads and which ids they show.
/// Both come from the remote config, with the defaults below.
/// </summary>
public static class HomeAdsSettings
{
    public enum IntervalParams
    {
        HOME_INTERSTITIAL_INTERVAL,
        HOME_BANNER_INTERVAL,
        HOME_NATIVE_INTERVAL,
        HOME_REWARDED_INTERVAL
    }

    /// <summary>
    /// Ids the house ads take
    /// </summary>
    public static ProviderParams[] home_ads_params = new ProviderParams[] { ProviderParams.HOMEADS_BANNER_ID, ProviderParams.HOMEADS_INTERSTITIAL_ID };

    /// <summary>
    /// Raised when house ads ids came from the remote config
    /// </summary>
    public static event System.Action<ProviderParams, string[]> OnHomeAdsIDsUpdated;

    /// <summary>
    /// Every third ad of each kind is a house ad, unless the remote config says otherwise (an interval below 2 turns them off)
    /// </summary>
    private static Dictionary<IntervalParams, int> default_intervals = new Dictionary<IntervalParams, int>()
    {
        { IntervalParams.HOME_INTERSTITIAL_INTERVAL, 3 },
        { IntervalParams.HOME_BANNER_INTERVAL, 3 },
        { IntervalParams.HOME_NATIVE_INTERVAL, 3 },
        { IntervalParams.HOME_REWARDED_INTERVAL, 3 }
    };

    public static void Init()
    {
        for (int i = 0; i < home_ads_params.Length; i++)
        {
            ProviderParams param = home_ads_params[i];
            if (!string.IsNullOrEmpty(FirebaseManager.GetRemoteParam(param.ToString())))
            {
                if (OnHomeAdsIDsUpdated != null)
                {
                    OnHomeAdsIDsUpdated(param, GetIDs(param));
                }
            }
        }
    }

    public static int GetAdInterval(IntervalParams param)
    {
        int interval;
        string val = FirebaseManager.GetRemoteParam(param.ToString());
        if (!string.IsNullOrEmpty(val) && int.TryParse(val, out interval))
        {
            return interval;
        }
        return default_intervals[param];
    }

    /// <summary>
    /// Ids for the param: comma separated in the remote config, else the one the ads settings hold
    /// </summary>
    public static string[] GetIDs(ProviderParams param)
    {
        string ids = FirebaseManager.GetRemoteParam(param.ToString());
        if (string.IsNullOrEmpty(ids))
        {
            AdsSettings.GetSettings(new ProviderParams[] { param }).TryGetValue(param, out ids);
        }
        if (string.IsNullOrEmpty(ids))
        {
            return new string[0];
        }
        return ids.Split(',');
    }
}
