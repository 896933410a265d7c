/*
 * Describes the contract for one ad network. The network names its type, lists the ids it needs,
 * and is initialised with the ad flags and a settings map. It is then driven by show and refresh
 * calls for banner, native, interstitial and rewarded ads, and it reports back through events.
 */
using System.Collections.Generic;

/// <summary>
/// One ad network as the AdsManager drives it
/// </summary>
public interface IAdProvider
{
    event System.Action OnInterstitialShown;
    event System.Action OnInterstitialClosed;
    event System.Action OnRewardedShown;
    event System.Action OnRewardedCompleted;
    event System.Action OnRewardedClosed;
    event System.Action OnBannerReadyChanged;
    event System.Action OnNativeReadyChanged;

    /// <summary>
    /// These events name the reporting network and whether the ad is available, matching the string
    /// and bool of the AdsInterop report methods.
    /// </summary>
    event System.Action<AdNetwork, bool> OnBannerEvent;
    event System.Action<AdNetwork, bool> OnInterstitialEvent;
    event System.Action<AdNetwork, bool> OnNativeEvent;
    event System.Action<AdNetwork, bool> OnRewardedEvent;

    event System.Action<string> OnEventOccured;
    event System.Action<string, bool> OnMessageLogged;

    AdNetwork GetNetworkType();
    ProviderParams[] GetNecessaryParams();
    void SetRequestInterval(float interval);
    /// <summary>
    /// The three flags come in the same order as AdsInterop.OnInitialiseAds; settings maps each
    /// ProviderParams to its id string.
    /// </summary>
    void Init(bool ads_enabled, bool children_tagged, bool for_families, Dictionary<ProviderParams, string> settings);

    bool IsBannerAdAvailable();
    void ShowBannerAd(bool show);
    void RefreshBannerAd(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size);

    bool IsNativeAdAvailable();
    void ShowNativeAd(bool show);
    void RefreshNativeAd(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size);

    bool ShowInterstitialAd();
    bool ShowRewardedAd();

    void DisableAds();
    void EnableAds();
}

/// <summary>
/// The house ads provider: takes its ids from the home ads settings
/// </summary>
public interface IHomeAdsProvider : IAdProvider
{
    /// <summary>
    /// Its signature matches HomeAdsSettings.OnHomeAdsIDsUpdated, so the method can be subscribed
    /// to that event directly.
    /// </summary>
    void SetHomeAdsIDs(ProviderParams param, string[] ids);
}
