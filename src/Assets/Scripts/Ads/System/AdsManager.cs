/*
 * Keeps one persistent instance that turns AdsInterop requests into calls on an ordered list of ad
 * providers, and relays provider callbacks back through AdsInterop. These requests are to show,
 * hide, refresh, enable or disable ads. On its first enable it loads settings, builds the provider
 * list once and seeds one counter per ad type. AdsInterop handlers are attached on each enable and
 * detached on each disable, but provider callbacks are only attached when InitAds runs. For
 * banners and native ads, the list is scanned in order so that at most one provider is told to
 * show each, and the home ads provider takes priority when the request or the counter rotation
 * picks it. Interstitial and rewarded requests try providers in the same order until one reports
 * that it showed.
 */
using UnityEngine;
using AdmobAdLib;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace FenveFen
{
    /// <summary>
    /// This script is the entry point for all ad-related activities.
    /// It supports NeatPlug, GoogleAds, HomeAds, HighGAD and MidGAD providers.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        /// <summary>
        /// This callback contains string value of log-messages sent from AdManager during first creation
        /// If up subscribe callback to {<see cref="OnMessageLogged"/>} then you need to unsubscribe later to avoid memory leak
        /// </summary>
        public static System.Action<string> OnMessageLogged = null;

        /// <summary>
        /// Set by the first Awake. A later AdsManager destroys its own GameObject, and OnEnable
        /// skips setup on any object that is not this instance.
        /// </summary>
        public static AdsManager Instance;

        /// <summary>
        /// Providers in priority order, unique by network type. This stays null until Initialize
        /// runs, so every handler that loops over it relies on OnEnable having built it first.
        /// </summary>
        private List<IAdProvider> ad_providers;


        /// <summary>
        /// Pairs a running request count for one ad type with the HomeAdsSettings interval key that
        /// decides how often that type goes to home ads.
        /// </summary>
        private class HomeAdCounter
        {
            public int counter;
            public HomeAdsSettings.IntervalParams param;
            public HomeAdCounter(int _counter, HomeAdsSettings.IntervalParams _param)
            {
                counter = _counter;
                param = _param;
            }

            public string ToString()
            {
                return param + " " + counter;
            }

            public void Increment()
            {
                counter++;
            }

            public void Set(int val)
            {
                counter = val;
            }
        }

        /// <summary>
        /// Keys of ad_counters, with one counter per ad format.
        /// </summary>
        private enum AdType
        {
            Banner,
            Interstitial,
            Rewarded,
            Native
        }

        /// <summary>
        /// Position of the home ads provider inside ad_providers, or -1 when the list has none.
        /// GetHomeAdsProvider checks it against the list bounds before using it.
        /// </summary>
        private int home_ads_index = -1;
        public static bool debug_mode = false;
        /// <summary>
        /// Passed unchanged to each provider's SetRequestInterval when InitAds initialises that
        /// provider.
        /// </summary>
        public const float REQUEST_INTERVAL = 10f;

        /// <summary>
        /// Remembers the last show request's home-ads choice, so later calls to UpdateBannerAds or
        /// UpdateNativeAds can rerun the same selection after a readiness change or a refresh.
        /// </summary>
        private bool banner_use_home_ads = false;
        private bool native_use_home_ads = false;

        /// <summary>
        /// Whether the game currently wants a banner or a native ad on screen. A hide request
        /// clears the flag, and the update step then tells every provider to hide.
        /// </summary>
        private bool banner_visible = false;
        private bool native_visible = false;

        /// <summary>
        /// All four counters start at zero here, but Initialize overwrites them with values derived
        /// from their intervals.
        /// </summary>
        private Dictionary<AdType, HomeAdCounter> ad_counters = new Dictionary<AdType, HomeAdCounter>()
        {
            { AdType.Interstitial, new HomeAdCounter(0, HomeAdsSettings.IntervalParams.HOME_INTERSTITIAL_INTERVAL)},
            { AdType.Banner, new HomeAdCounter(0, HomeAdsSettings.IntervalParams.HOME_BANNER_INTERVAL)},
            { AdType.Native, new HomeAdCounter(0, HomeAdsSettings.IntervalParams.HOME_NATIVE_INTERVAL)},
            { AdType.Rewarded, new HomeAdCounter(0, HomeAdsSettings.IntervalParams.HOME_REWARDED_INTERVAL)}
        };

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;

                // Keeps the manager and the providers it owns alive across scene loads.
                DontDestroyOnLoad(gameObject);

                //Adding Delayed call object to trigger some functions from unity thread
                DelayedCallHandler call_handler_comp = GameObject.FindObjectOfType<DelayedCallHandler>();
                // A DelayedCallHandler is added to this object only when none is found, so an
                // existing one is reused rather than duplicated.
                if (call_handler_comp == null)
                {
                    gameObject.AddComponent<DelayedCallHandler>();
                }
            }
            else
            {
                LogMessage("Not allowed multiple instances of AdsManager");
                Destroy(this.gameObject);
            }
        }

        private void OnEnable()
        {
            // A duplicate that reaches OnEnable returns here, so only the singleton builds
            // providers and attaches handlers.
            if (Instance != this)
            {
                return;
            }
            // Providers are built only once, and later re-enables only reattach the AdsInterop
            // handlers to the existing list.
            if (ad_providers == null)
            {
                Initialize();
            }
            SubscribeListeners();
        }

        /// <summary>
        /// Detaches the AdsInterop handlers so a disabled manager receives no requests. Provider
        /// callbacks stay attached until OnDestroy.
        /// </summary>
        private void OnDisable()
        {
            UnsubscribeListeners();
        }

        /// <summary>
        /// Maps a network id to a new provider object. A network with no case here gives null, and
        /// SetProviders then skips it.
        /// </summary>
        private IAdProvider GetProvider(AdNetwork net)
        {
            IAdProvider ad_provider = null;
            switch (net)
            {
                case AdNetwork.NeatPlug:
                    ad_provider = new NeatPlugProvider();
                    break;

                case AdNetwork.GoogleAds:
                    ad_provider = new GoogleAdsProvider();
                    break;
                
                case AdNetwork.HomeAds:
                    ad_provider = new HomeAdsProvider();
                    break;
                
                case AdNetwork.HighGAD:
                    ad_provider = new HighGoogleAdsProvider();
                    break;
                
                case AdNetwork.MidGAD:
                    ad_provider = new MidGoogleAdsProvider();
                    break;
            }

            return ad_provider;
        }

        private void Initialize()
        {
            // Set first so that messages logged during AdsSettings.Init already follow the
            // project's debug setting.
            debug_mode = ProjectSettingsManager.settings.ads_manager_debug;

            // AdsSettings.Init fills the order read on the next line and runs HomeAdsSettings.Init
            // before the counters below read their intervals.
            AdsSettings.Init();
            SetProviders(AdsSettings.GetProvidersList());
            foreach (var counter in ad_counters)
            {
                HomeAdCounter _cnt = counter.Value;
                // Seeding each counter to 1 minus its interval sets the first home pick. For
                // interval 3 the counter starts at -2, and CanUseHome sees -2 and then -1, which
                // are not multiples of 3. It first returns true at 0, so the third request of that
                // type goes to home ads, and every third request after it.
                _cnt.counter = (-HomeAdsSettings.GetAdInterval(_cnt.param) + 1); // for triggering at first ad
            }
        }

        /// <summary>
        /// Each += here has a matching -= in UnsubscribeListeners. The two lists must stay in step,
        /// or a handler is attached twice after a disable and enable cycle.
        /// </summary>
        private void SubscribeListeners()
        {
            AdsInterop.OnShowBannerAd += ShowBanner;
            AdsInterop.OnHideBannerAd += HideBanner;

            AdsInterop.OnShowNativeAd += ShowNativeAd;
            AdsInterop.OnHideNativeAd += HideNativeAd;

            AdsInterop.OnInitialiseAds += InitAds;

            AdsInterop.OnShowInterstitialAd += ShowInterstitial;

            AdsInterop.OnShowRewarded += ShowRewarded;

            AdsInterop.OnRefreshBannerAd += RefreshBannerAd;
            AdsInterop.OnRefreshNativeAd += RefreshNativeAd;

            AdsInterop.OnDisableAds += DisableAds;
            AdsInterop.OnEnableAds += EnableAds;

            // Forwards home ad ID changes published by HomeAdsSettings to the current home
            // provider.
            HomeAdsSettings.OnHomeAdsIDsUpdated += OnHomeAdsIDsUpdated;

        }

        private void UnsubscribeListeners()
        {
            AdsInterop.OnShowBannerAd -= ShowBanner;
            AdsInterop.OnHideBannerAd -= HideBanner;

            AdsInterop.OnShowNativeAd -= ShowNativeAd;
            AdsInterop.OnHideNativeAd -= HideNativeAd;

            AdsInterop.OnInitialiseAds -= InitAds;

            AdsInterop.OnShowInterstitialAd -= ShowInterstitial;

            AdsInterop.OnShowRewarded -= ShowRewarded;

            AdsInterop.OnRefreshBannerAd -= RefreshBannerAd;
            AdsInterop.OnRefreshNativeAd -= RefreshNativeAd;

            AdsInterop.OnDisableAds -= DisableAds;
            AdsInterop.OnEnableAds -= EnableAds;

            HomeAdsSettings.OnHomeAdsIDsUpdated -= OnHomeAdsIDsUpdated;
        }

        #region Banner Ads

        /// <summary>
        /// Show a banner ad
        /// </summary>
        private void ShowBanner(bool use_home_ads)
        {
            // The caller's flag can only be widened here: home ads are used when the caller asks
            // for them or when the banner counter's rotation comes up.
            use_home_ads = use_home_ads || CanUseHome(AdType.Banner);
            LogMessage("ShowBanner: use_home_ads " + use_home_ads);
            banner_visible = true;
            banner_use_home_ads = use_home_ads;
            UpdateBannerAds();
            // The counter advances after the selection, so the value CanUseHome checked belongs to
            // this request. For banners it advances on every show request, whether or not an ad
            // was available.
            IncrementCounter(AdType.Banner);
        }

        /// <summary>
        /// Hide the currently shown banner ad
        /// </summary>
        private void HideBanner()
        {
            banner_visible = false;
            UpdateBannerAds();
        }

        /// <summary>
        /// Chooses at most one provider to show the banner and tells all others false. It runs on
        /// show, hide and refresh, and whenever a provider's banner readiness changes.
        /// </summary>
        private void UpdateBannerAds()
        {
            LogMessage("UpdateBannerAds, banner_visible = " + banner_visible + ", banner_use_home_ads = " + banner_use_home_ads);
            int shown_ad_index = -1;
            // Home ads win only when they were chosen and their banner is ready; otherwise
            // selection falls through to the ordered scan.
            if (banner_visible && banner_use_home_ads)
            {
                IHomeAdsProvider home_ads_provider = GetHomeAdsProvider();
                if (home_ads_provider != null)
                {
                    if (home_ads_provider.IsBannerAdAvailable())
                    {
                        shown_ad_index = home_ads_index;
                    }
                }
            }

            // The first available provider in list order takes the slot. For example, with order
            // [GoogleAds, HomeAds] the home index is 1. If home ads were chosen and ready, index 1
            // shows and GoogleAds gets false. If not, GoogleAds shows when its banner is ready,
            // and HomeAds shows only when GoogleAds is not ready.
            for (int i = 0; i < ad_providers.Count; i++)
            {
                if (banner_visible == true && shown_ad_index < 0 && ad_providers[i].IsBannerAdAvailable())
                {
                    shown_ad_index = i;
                }

                // Every provider is called, with true for the selected one only, so providers that
                // were not chosen are told not to show.
                ad_providers[i].ShowBannerAd(banner_visible == true && i == shown_ad_index);
            }
        }

        /// <summary>
        /// Every provider gets the new position and size first, and then selection reruns with the
        /// last stored show and hide state.
        /// </summary>
        private void RefreshBannerAd(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
        {
            for (int i = 0; i < ad_providers.Count; i++)
            {
                ad_providers[i].RefreshBannerAd(ad_pos, ad_size);
            }
            UpdateBannerAds();
        }

        #endregion

        #region Native Ads

        /// <summary>
        /// Follows the same flow as ShowBanner, using the native counter and the native state
        /// fields.
        /// </summary>
        private void ShowNativeAd(bool use_home_ads)
        {
            use_home_ads = use_home_ads || CanUseHome(AdType.Native);
            LogMessage("ShowNativeAd: use_home_ads " + use_home_ads);
            native_visible = true;
            native_use_home_ads = use_home_ads;
            UpdateNativeAds();
            IncrementCounter(AdType.Native);
        }

        private void HideNativeAd()
        {
            native_visible = false;
            UpdateNativeAds();
        }

        /// <summary>
        /// Uses the same selection rule as UpdateBannerAds, applied to native readiness and
        /// native_visible.
        /// </summary>
        private void UpdateNativeAds()
        {
            bool is_banner_shown = false;
            int shown_ad_index = -1;
            if (native_visible && native_use_home_ads)
            {
                IHomeAdsProvider home_ads_provider = GetHomeAdsProvider();
                if (home_ads_provider != null)
                {
                    if (home_ads_provider.IsNativeAdAvailable())
                    {
                        shown_ad_index = home_ads_index;
                    }
                }
            }

            for (int i = 0; i < ad_providers.Count; i++)
            {
                if (native_visible == true && shown_ad_index < 0 && ad_providers[i].IsNativeAdAvailable())
                {
                    shown_ad_index = i;
                }

                ad_providers[i].ShowNativeAd(is_banner_shown == false && native_visible == true && i == shown_ad_index);
            }
        }

        private void RefreshNativeAd(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
        {
            for (int i = 0; i < ad_providers.Count; i++)
            {
                ad_providers[i].RefreshNativeAd(ad_pos, ad_size);
            }
            UpdateNativeAds();
        }

        #endregion

        #region Interstitial Ads

        /// <summary>
        /// The home provider gets the first try only when it was chosen, and its return value says
        /// whether it actually showed an ad.
        /// </summary>
        private void ShowInterstitial(bool use_home_ads = false)
        {
            use_home_ads = use_home_ads || CanUseHome(AdType.Interstitial);
            LogMessage("ShowInterstitial: use_home_ads " + use_home_ads);
            if (use_home_ads == true)
            {
                IHomeAdsProvider home_ads_provider = GetHomeAdsProvider();
                if (home_ads_provider != null)
                {
                    if (home_ads_provider.ShowInterstitialAd() == true)
                    {
                        return;
                    }
                }
            }

            // Falls back to the list in priority order, where the home provider also sits and may
            // be tried again at its own position. The interstitial counter does not advance here;
            // it advances in InterstitialShown when a provider reports a real show.
            for (int i = 0; i < ad_providers.Count; i++)
            {
                if (ad_providers[i].ShowInterstitialAd() == true)
                {
                    return;
                }
            }
            // No provider showed an ad, so the close signal is raised at once and AdsInterop
            // listeners waiting for the interstitial to end still receive it.
            OnInterClosed();
        }

        #endregion

        #region Rewarded Ads

        private void ShowRewarded(bool use_home_ads = false)
        {
            // Follows the same flow as ShowInterstitial, and the rewarded counter advances in
            // RewardedShown rather than here.
            use_home_ads = use_home_ads || CanUseHome(AdType.Rewarded);
            LogMessage("ShowRewarded: use_home_ads " + use_home_ads);
            if (use_home_ads == true)
            {
                IHomeAdsProvider home_ads_provider = GetHomeAdsProvider();
                if (home_ads_provider != null)
                {
                    if (home_ads_provider.ShowRewardedAd() == true)
                    {
                        return;
                    }
                }
            }

            for (int i = 0; i < ad_providers.Count; i++)
            {
                if (ad_providers[i].ShowRewardedAd() == true)
                {
                    return;
                }
            }

            // Raises RewardedClosed without RewardedCompleted when nothing could be shown, so no
            // completion is reported.
            OnRewardedClosed();
        }

        #endregion

        #region Home Ads
        private bool CanUseHome(AdType ad_type)
        {
            HomeAdCounter cnt = ad_counters[ad_type];
            int interval = HomeAdsSettings.GetAdInterval(cnt.param);
            // Home ads are picked when the counter is a multiple of the interval. Intervals of 0
            // or 1 never pick home ads, and the short-circuit keeps a zero interval out of the
            // modulo.
            bool show_home = (interval > 1 && (cnt.counter % interval == 0));
            return show_home;
        }     

        private void IncrementCounter(AdType ad_type)
        {
            ad_counters[ad_type].Increment();
        }

        #endregion

        #region Overall functions


        /// <summary>
        /// Initialises all ad providers with the given ads, child-directed and family settings
        /// </summary>
        public void InitAds(bool ads_enabled, bool children_tagged, bool for_families)
        {
            bool is_hom_on = false;
            LogMessage("Initialising providers count " + ad_providers.Count);
            // Each provider is subscribed, given REQUEST_INTERVAL and initialised with only the
            // settings it lists as necessary, in list order.
            for (int i = 0; i < ad_providers.Count; i++)
            {
                InitialiseProvider(ad_providers[i], ads_enabled, children_tagged, for_families);
                if (!is_hom_on)
                {
                    if (ad_providers[i].GetNetworkType() == AdNetwork.HomeAds)
                    {
                        is_hom_on = true;
                    }
                }

            }
        }

        private void InitialiseProvider(IAdProvider provider, bool ads_enabled, bool children_tagged, bool for_families)
        {
            // Callbacks are attached before Init, so events a provider raises during
            // initialisation are already relayed.
            SubscribeProvider(provider);
            provider.SetRequestInterval(REQUEST_INTERVAL);
            provider.Init(ads_enabled, children_tagged, for_families, AdsSettings.GetSettings(provider.GetNecessaryParams()));
        }

        private void OnDestroy()
        {
            // Detaches this manager from every listed provider. Unity calls OnDisable before
            // OnDestroy, so the AdsInterop handlers are already gone by this point.
            if (ad_providers != null)
            {
                for (int i = 0; i < ad_providers.Count; i++)
                {
                    UnsubscribeProvider(ad_providers[i]);
                }
            }
        }

        private void SubscribeProvider(IAdProvider provider)
        {
            // Each provider event maps onto one manager handler, and availability events go
            // through the static Send helpers. This list must mirror UnsubscribeProvider.
            provider.OnInterstitialClosed += OnInterClosed;
            provider.OnBannerReadyChanged += BannerReadyChanged;
            provider.OnNativeReadyChanged += NativeReadyChanged;
            provider.OnRewardedClosed += OnRewardedClosed;
            provider.OnRewardedCompleted += OnRewardedCompleted;
            provider.OnEventOccured += LogEvent;
            provider.OnInterstitialShown += InterstitialShown;
            provider.OnRewardedShown += RewardedShown;

            provider.OnBannerEvent += SendBannerAvailable;
            provider.OnInterstitialEvent += SendInterstitialAvailable;
            provider.OnNativeEvent += SendNativeAvailable;
            provider.OnRewardedEvent += SendRewardedAvailable;
            provider.OnMessageLogged += LogMessage;
        }

        private void UnsubscribeProvider(IAdProvider provider)
        {
            provider.OnInterstitialClosed -= OnInterClosed;
            provider.OnBannerReadyChanged -= BannerReadyChanged;
            provider.OnNativeReadyChanged -= NativeReadyChanged;
            provider.OnRewardedClosed -= OnRewardedClosed;
            provider.OnRewardedCompleted -= OnRewardedCompleted;
            provider.OnEventOccured -= LogEvent;
            provider.OnInterstitialShown -= InterstitialShown;
            provider.OnRewardedShown -= RewardedShown;

            provider.OnBannerEvent -= SendBannerAvailable;
            provider.OnInterstitialEvent -= SendInterstitialAvailable;
            provider.OnNativeEvent -= SendNativeAvailable;
            provider.OnRewardedEvent -= SendRewardedAvailable;
            provider.OnMessageLogged -= LogMessage;
        }

        public void SetProviders(AdNetwork[] providers)
        {
            // Builds a new list that keeps the first occurrence of each network. For example,
            // [GoogleAds, HomeAds, GoogleAds] gives two providers with home index 1, and unknown
            // networks are skipped without taking an index.
            int home_idx = -1;
            List<IAdProvider> providers_list = new List<IAdProvider>();
            for (int i = 0; i < providers.Length; i++)
            {
                AdNetwork net = providers[i];
                if (providers_list.FindIndex(X => X.GetNetworkType() == net) < 0) // make sure no providers repeat in list
                {
                    IAdProvider provider_obj = GetProvider(net);
                    if (provider_obj != null)
                    {
                        providers_list.Add(provider_obj);

                        // The home index is recorded only when the HomeAds object implements
                        // IHomeAdsProvider, and that object receives its current IDs right away.
                        if (net == AdNetwork.HomeAds)
                        {
                            int ind = providers_list.Count - 1;
                            IHomeAdsProvider ad_obj = providers_list[ind] as IHomeAdsProvider;
                            if (ad_obj != null)
                            {
                                home_idx = ind;
                                SetHomeAdsProvider(ad_obj);
                            }
                        }
                    }
                }
            }
            // The index and the list are assigned together at the end, so GetHomeAdsProvider never
            // pairs a new index with an old list.
            home_ads_index = home_idx;
            this.ad_providers = providers_list;
        }


        private IHomeAdsProvider GetHomeAdsProvider()
        {
            IHomeAdsProvider home_ads_prov = null;
            // The result is null when there is no home provider, when the index is out of range,
            // or when the entry is not an IHomeAdsProvider. Each caller checks for null.
            if (home_ads_index >= 0 && home_ads_index < ad_providers.Count)
            {
                home_ads_prov = ad_providers[home_ads_index] as IHomeAdsProvider;
            }

            return home_ads_prov;
        }

        private void SetHomeAdsProvider(IHomeAdsProvider home_ads_provider)
        {
            if (home_ads_provider == null)
            {
                return;
            }
            {
                // Pushes the ID list of every home ads parameter to the provider.
                for (int i = 0; i < HomeAdsSettings.home_ads_params.Length; i++)
                {
                    UpdateHomeAdsIDs(home_ads_provider, HomeAdsSettings.home_ads_params[i], HomeAdsSettings.GetIDs(HomeAdsSettings.home_ads_params[i]));
                }
            }
        }

        private void UpdateHomeAdsIDs(IHomeAdsProvider home_ads_provider, ProviderParams param, string[] ids)
        {
            if (home_ads_provider != null)
            {
                home_ads_provider.SetHomeAdsIDs(param, ids);
            }
        }

        private void OnHomeAdsIDsUpdated(ProviderParams param, string[] ids)
        {
            IHomeAdsProvider home_provider = GetHomeAdsProvider();
            // An ID update arriving while there is no home provider is ignored.
            if (home_provider != null)
            {
                UpdateHomeAdsIDs(home_provider, param, ids);
            }
        }

        private bool HasProvider(AdNetwork net)
        {
            // True when any listed provider has the given network type.
            return ad_providers.FindIndex(X => X.GetNetworkType() == net) >= 0;
        }


        private void DisableAds()
        {
            // Forwarded to every provider; the banner and native state fields here are left
            // unchanged.
            for (int i = 0; i < ad_providers.Count; i++)
                ad_providers[i].DisableAds();
        }

        private void EnableAds()
        {
            for (int i = 0; i < ad_providers.Count; i++)
                ad_providers[i].EnableAds();
        }

        /// <summary>
        /// Prints message to console if debug_mode is set to true and sends it to the listeners of <see cref="OnMessageLogged"/>
        /// </summary>
        /// <param name="message">Message string to be displayed.</param>
        /// <param name="error">If set to <c>true</c> (false by default) the message will be displayed as an error,
        /// regardless of <see cref="debug_mode"/> value.</param>
        public static void LogMessage(string message, bool error = false)
        {
            // Errors always reach the console, and other messages appear only when debug_mode is
            // on. Listeners receive every message, with errors marked by a leading "~".
            if (error)
            {
                Debug.LogError("@ AdsError @ " + message);
            }
            else
            {
                if (debug_mode)
                {
                    Debug.Log("@ Ads @ " + message);
                }
            }
            if (OnMessageLogged != null)
            {
                OnMessageLogged((error ? "~" : string.Empty) + message);
            }
        }

        /// <summary>
        /// Logs event to analytics as a custom event.
        /// </summary>
        /// <param name="message">Message.</param>
        public static void LogEvent(string message)
        {
            AnalyticsManager.LogEvent(AnalyticsEvents.Custom, message);
        }

        #endregion

        #region Invoke Delayed

        /// <summary>
        /// Starts the coroutine to call a callback function with given delay
        /// </summary>
        /// <param name="callback">Callback to be invoked.</param>
        /// <param name="t">Delay to wait before actually calling the callback.</param>
        public void DelayedCall(DelayedCallback callback, float t)
        {
            // The coroutine runs on this MonoBehaviour, so it stops without invoking the callback
            // if the object is deactivated or destroyed before the delay ends.
            StartCoroutine(WaitAndExecute(callback, t));
        }

        /// <summary>
        /// Recieving delegate for DelayedCall
        /// </summary>
        public delegate void DelayedCallback();

        private IEnumerator WaitAndExecute(DelayedCallback callback, float t)
        {
            yield return new WaitForSeconds(t);
            callback.Invoke();
        }

        #endregion

        #region Banner
        /// <summary>
        /// Sends the banner available state change event
        /// </summary>
        /// <param name="net">Ad network name</param>
        /// <param name="is_available">If set to <c>true</c> it is sent as a banner ad got available.</param>
        public static void SendBannerAvailable(AdNetwork net, bool is_available)
        {
            // The network is sent as its enum name.
            AdsInterop.BannerEvent(net.ToString(), is_available);
        }

        private void BannerReadyChanged()
        {
            // Rerunning the selection lets a visible banner move to another provider when
            // readiness is gained or lost.
            UpdateBannerAds();
        }
        #endregion

        #region Interstitial
        private void InterstitialShown()
        {
            // The home-ads rotation advances only when a provider reports an actual show, before
            // AdsInterop is notified.
            IncrementCounter(AdType.Interstitial);
            AdsInterop.InterstitialShown();
        }

        private void OnInterClosed()
        {
            // Used both for provider close events and for the case in ShowInterstitial where no ad
            // could be shown.
            AdsInterop.InterstitialClosed();
        }

        public static void SendInterstitialAvailable(AdNetwork net, bool is_available)
        {
            AdsInterop.InterstitialEvent(net.ToString(), is_available);
        }
        #endregion

        #region Rewarded
        private void RewardedShown()
        {
            // Advances the rewarded rotation on an actual show only.
            IncrementCounter(AdType.Rewarded);
            AdsInterop.RewardedShown();
        }

        private void OnRewardedCompleted()
        {
            // Completion is reported separately from closing, and only when a provider raises it.
            AdsInterop.RewardedCompleted();
        }

        private void OnRewardedClosed()
        {
            AdsInterop.RewardedClosed();
        }

        public static void SendRewardedAvailable(AdNetwork net, bool is_available)
        {
            AdsInterop.RewardedEvent(net.ToString(), is_available);
        }
        #endregion

        #region Native
        private void NativeReadyChanged()
        {
            // Reruns native selection when a provider's native readiness changes.
            UpdateNativeAds();
        }

        public static void SendNativeAvailable(AdNetwork net, bool is_available)
        {
            AdsInterop.NativeEvent(net.ToString(), is_available);
        }
        #endregion
    }
}
