/*
 * A static meeting point between the game and the ad code. Each request is a delegate field that
 * starts null; ad code assigns or subscribes handlers to it, and the game invokes it. Every caller
 * must check for null before invoking, since invoking a null delegate throws. The report methods
 * only write a line to the Unity console.
 */
using UnityEngine;

/// <summary>
/// The bridge between the game and the ad manager: the game invokes the requests,
/// the ad manager reports back what the ads did.
/// </summary>
public static class AdsInterop
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    public enum AdSize
    {
        Banner,
        SmartBanner
    }

    #region Requests

    /// <summary>
    /// The three flags come in this order; IAdProvider.Init takes them in the same order.
    /// </summary>
    public static System.Action<bool, bool, bool> OnInitialiseAds = null;     // ads_enabled, children_tagged, for_families

    public static System.Action<bool> OnShowBannerAd = null;                  // use_home_ads
    public static System.Action OnHideBannerAd = null;
    /// <summary>
    /// Carries the banner's new position and size; BannerListener keeps both and recomputes its
    /// size and anchor from them.
    /// </summary>
    public static System.Action<AdPosition, AdSize> OnRefreshBannerAd = null;

    public static System.Action<bool> OnShowNativeAd = null;                  // use_home_ads
    public static System.Action OnHideNativeAd = null;
    public static System.Action<AdPosition, AdSize> OnRefreshNativeAd = null;

    public static System.Action<bool> OnShowInterstitialAd = null;            // use_home_ads
    public static System.Action<bool> OnShowRewarded = null;                  // use_home_ads

    public static System.Action OnDisableAds = null;
    public static System.Action OnEnableAds = null;

    #endregion

    #region Reports

    /// <summary>
    /// Writes, for example, "Ads: banner X available True", because a bool prints as True or False.
    /// </summary>
    public static void BannerEvent(string net, bool available)
    {
        Debug.Log("Ads: banner " + net + " available " + available);
    }

    public static void InterstitialEvent(string net, bool available)
    {
        Debug.Log("Ads: interstitial " + net + " available " + available);
    }

    public static void NativeEvent(string net, bool available)
    {
        Debug.Log("Ads: native " + net + " available " + available);
    }

    public static void RewardedEvent(string net, bool available)
    {
        Debug.Log("Ads: rewarded " + net + " available " + available);
    }

    /// <summary>
    /// The shown, closed and completed reports carry no network name, only the event.
    /// </summary>
    public static void InterstitialShown()
    {
        Debug.Log("Ads: interstitial shown");
    }

    public static void InterstitialClosed()
    {
        Debug.Log("Ads: interstitial closed");
    }

    public static void RewardedShown()
    {
        Debug.Log("Ads: rewarded shown");
    }

    public static void RewardedCompleted()
    {
        Debug.Log("Ads: rewarded completed");
    }

    public static void RewardedClosed()
    {
        Debug.Log("Ads: rewarded closed");
    }

    #endregion
}
