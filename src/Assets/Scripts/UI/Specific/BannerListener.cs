/*
 * Tracks the one banner's last requested state in static fields shared by every listener, updated
 * from the AdsInterop banner requests. Each change is turned into a pixel size and a screen anchor
 * and passed to the virtual BannerUpdated, which subclasses override. Listeners subscribe in
 * OnEnable and unsubscribe in OnDisable. On enable, a listener reports the current state at once,
 * so a newly enabled panel matches a banner shown earlier.
 */
using UnityEngine;

namespace AdmobAdLib
{
    /// <summary>
    /// Follows the banner requests (show, hide, refresh with position and size)
    /// and reports the banner's size in pixels and its anchor on the screen.
    /// </summary>
    public class BannerListener : MonoBehaviour
    {
        // one banner for the whole game: its last requested state
        private static bool banner_shown = false;
        /// <summary>
        /// Until a refresh arrives, the banner is taken to be a standard banner at the bottom.
        /// </summary>
        private static AdsInterop.AdPosition banner_position = AdsInterop.AdPosition.Bottom;
        private static AdsInterop.AdSize banner_size = AdsInterop.AdSize.Banner;

        private void OnEnable()
        {
            // While a listener is enabled, these delegates are no longer null, so the game's
            // requests reach it.
            AdsInterop.OnShowBannerAd += OnShowBanner;
            AdsInterop.OnHideBannerAd += OnHideBanner;
            AdsInterop.OnRefreshBannerAd += OnRefreshBanner;
            UpdateBannerPanel();
        }

        private void OnDisable()
        {
            AdsInterop.OnShowBannerAd -= OnShowBanner;
            AdsInterop.OnHideBannerAd -= OnHideBanner;
            AdsInterop.OnRefreshBannerAd -= OnRefreshBanner;
        }

        private void OnShowBanner(bool use_home_ads)
        {
            banner_shown = true;
            UpdateBannerPanel();
        }

        private void OnHideBanner()
        {
            banner_shown = false;
            UpdateBannerPanel();
        }

        private void OnRefreshBanner(AdsInterop.AdPosition ad_pos, AdsInterop.AdSize ad_size)
        {
            banner_position = ad_pos;
            banner_size = ad_size;
            UpdateBannerPanel();
        }

        protected void UpdateBannerPanel()
        {
            // A hidden banner reports zero size but still reports the anchor of its last position.
            Vector2 size = Vector2.zero;
            if (banner_shown)
            {
                size = GetSize(banner_size);
            }
            BannerUpdated(size, GetAnchor(banner_position));
        }

        /// <summary>
        /// Does nothing here; a zero size means no banner is showing.
        /// </summary>
        protected virtual void BannerUpdated(Vector2 size, Vector2 anchor)
        {
        }

        // banner size in pixels (sizes in density independent pixels, 160 per inch)
        private Vector2 GetSize(AdsInterop.AdSize ad_size)
        {
            // When Screen.dpi is unknown it reads 0, and the scale falls back to 1; at 320 dpi the
            // scale is 2, so a standard banner is 640 by 100 pixels.
            float scale = Screen.dpi > 0 ? Screen.dpi / 160f : 1f;
            if (ad_size == AdsInterop.AdSize.SmartBanner)
            {
                float screen_height = Screen.height / scale;
                // Smart banner height follows the screen height in dp; for example, 1920 pixels at
                // 320 dpi is 960 dp, which gives 90 dp, or 180 pixels, across the full screen
                // width.
                float height = screen_height <= 400 ? 32 : (screen_height <= 720 ? 50 : 90);
                return new Vector2(Screen.width, height * scale);
            }
            return new Vector2(320 * scale, 50 * scale);
        }

        private Vector2 GetAnchor(AdsInterop.AdPosition ad_pos)
        {
            switch (ad_pos)
            {
                case AdsInterop.AdPosition.Top:
                    return new Vector2(0.5f, 1);
                case AdsInterop.AdPosition.TopLeft:
                    return new Vector2(0, 1);
                case AdsInterop.AdPosition.TopRight:
                    return new Vector2(1, 1);
                case AdsInterop.AdPosition.BottomLeft:
                    return new Vector2(0, 0);
                case AdsInterop.AdPosition.BottomRight:
                    return new Vector2(1, 0);
                case AdsInterop.AdPosition.Center:
                    return new Vector2(0.5f, 0.5f);
                default:
                    // Bottom and any other value anchor at the bottom centre.
                    return new Vector2(0.5f, 0);
            }
        }
    }
}
