// Stand-in for the ad network SDK wrappers (shared by the five networks): shows nothing, prints what it would show.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// An ad type is ready once Init gave it its id and ads are on (enabled at Init and not disabled since).
/// Banner: the banner id; interstitial, rewarded and native: the interstitial id.
/// Showing an ad prints a line and raises the events as if the player had watched it and closed it.
/// </summary>
public abstract class StubAdProvider : IAdProvider
{
    public event System.Action OnInterstitialShown;
    public event System.Action OnInterstitialClosed;
    public event System.Action OnRewardedShown;
    public event System.Action OnRewardedCompleted;
    public event System.Action OnRewardedClosed;
    public event System.Action OnBannerReadyChanged;
    public event System.Action OnNativeReadyChanged;

    public event System.Action<AdNetwork, bool> OnBannerEvent;
    public event System.Action<AdNetwork, bool> OnInterstitialEvent;
    public event System.Action<AdNetwork, bool> OnNativeEvent;
    public event System.Action<AdNetwork, bool> OnRewardedEvent;

    public event System.Action<string> OnEventOccured;
    public event System.Action<string, bool> OnMessageLogged;

    private AdNetwork network;
    private ProviderParams banner_param;
    private ProviderParams interstitial_param;

    private Dictionary<ProviderParams, string> ids = new Dictionary<ProviderParams, string>();
    private bool ads_enabled = false;
    private bool ads_disabled = false;

    private bool banner_ready = false;
    private bool interstitial_ready = false;

    private bool banner_shown = false;
    private bool native_shown = false;
    private AdsInterop.AdPosition banner_pos = AdsInterop.AdPosition.Bottom;
    private AdsInterop.AdSize banner_size = AdsInterop.AdSize.Banner;
    private AdsInterop.AdPosition native_pos = AdsInterop.AdPosition.Bottom;
    private AdsInterop.AdSize native_size = AdsInterop.AdSize.Banner;

    protected StubAdProvider(AdNetwork network, ProviderParams banner_param, ProviderParams interstitial_param)
    {
        this.network = network;
        this.banner_param = banner_param;
        this.interstitial_param = interstitial_param;
    }

    public AdNetwork GetNetworkType()
    {
        return network;
    }

    public ProviderParams[] GetNecessaryParams()
    {
        return new ProviderParams[] { banner_param, interstitial_param };
    }

    public void SetRequestInterval(float interval)
    {
        // ads are ready at once: nothing is requested again
    }

    public void Init(bool ads_enabled, bool children_tagged, bool for_families, Dictionary<ProviderParams, string> settings)
    {
        this.ads_enabled = ads_enabled;
        foreach (var param in settings)
        {
            ids[param.Key] = param.Value;
        }
        Debug.Log(network + ": init, ads_enabled = " + ads_enabled + ", children_tagged = " + children_tagged + ", for_families = " + for_families
            + ", ids " + string.Join(", ", settings.Select(p => p.Key + " = " + p.Value)));
        UpdateReady();
    }

    protected void SetID(ProviderParams param, string id)
    {
        ids[param] = id;
        UpdateReady();
    }

    private bool IsReady(ProviderParams param)
    {
        string id;
        return ads_enabled && !ads_disabled && ids.TryGetValue(param, out id) && !string.IsNullOrEmpty(id);
    }

    private void UpdateReady()
    {
        bool banner = IsReady(banner_param);
        bool interstitial = IsReady(interstitial_param);

        if (banner != banner_ready)
        {
            banner_ready = banner;
            if (OnBannerEvent != null)
            {
                OnBannerEvent(network, banner);
            }
            if (OnBannerReadyChanged != null)
            {
                OnBannerReadyChanged();
            }
        }

        if (interstitial != interstitial_ready)
        {
            interstitial_ready = interstitial;
            if (OnInterstitialEvent != null)
            {
                OnInterstitialEvent(network, interstitial);
            }
            if (OnRewardedEvent != null)
            {
                OnRewardedEvent(network, interstitial);
            }
            if (OnNativeEvent != null)
            {
                OnNativeEvent(network, interstitial);
            }
            if (OnNativeReadyChanged != null)
            {
                OnNativeReadyChanged();
            }
        }
    }

    public bool IsBannerAdAvailable()
    {
        return banner_ready;
    }

    public void ShowBannerAd(bool show)
    {
        if (show != banner_shown)
        {
            banner_shown = show;
            if (show)
            {
                Show("show banner " + banner_pos + " " + banner_size);
            }
            else
            {
                Debug.Log(network + ": hide banner");
            }
        }
    }

    public void RefreshBannerAd(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
    {
        banner_pos = ad_pos;
        banner_size = ad_size;
        if (banner_shown)
        {
            Debug.Log(network + ": banner moved to " + ad_pos + " " + ad_size);
        }
    }

    public bool IsNativeAdAvailable()
    {
        return interstitial_ready;
    }

    public void ShowNativeAd(bool show)
    {
        if (show != native_shown)
        {
            native_shown = show;
            if (show)
            {
                Show("show native " + native_pos + " " + native_size);
            }
            else
            {
                Debug.Log(network + ": hide native");
            }
        }
    }

    public void RefreshNativeAd(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
    {
        native_pos = ad_pos;
        native_size = ad_size;
        if (native_shown)
        {
            Debug.Log(network + ": native moved to " + ad_pos + " " + ad_size);
        }
    }

    public bool ShowInterstitialAd()
    {
        if (!interstitial_ready)
        {
            return false;
        }
        Show("show interstitial");
        if (OnInterstitialShown != null)
        {
            OnInterstitialShown();
        }
        if (OnInterstitialClosed != null)
        {
            OnInterstitialClosed();
        }
        return true;
    }

    public bool ShowRewardedAd()
    {
        if (!interstitial_ready)
        {
            return false;
        }
        Show("show rewarded");
        if (OnRewardedShown != null)
        {
            OnRewardedShown();
        }
        if (OnRewardedCompleted != null)
        {
            OnRewardedCompleted();
        }
        if (OnRewardedClosed != null)
        {
            OnRewardedClosed();
        }
        return true;
    }

    public void DisableAds()
    {
        ads_disabled = true;
        UpdateReady();
    }

    public void EnableAds()
    {
        ads_disabled = false;
        UpdateReady();
    }

    private void Show(string what)
    {
        Debug.Log(network + ": " + what);
        if (OnEventOccured != null)
        {
            OnEventOccured(network + " " + what);
        }
    }
}
