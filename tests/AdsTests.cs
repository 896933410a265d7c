/*
 * Checks the ad layer through scripted ads commands and the printed output. It covers the provider
 * order taken from remote config, behaviour once the ad-free product is bought, and the banner
 * panel's size and anchoring. Lines gathers every output line since boot that contains a fragment,
 * so counts include lines printed at boot.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdsTests
{
    static string[] Lines(string part) { return World.Output.Where(l => l.Contains(part)).ToArray(); }

    [Fact]
    public void ProvidersComeInTheRemoteOrderWithoutRepeatsAndEveryThirdBannerIsAHouseAd()
    {
        // A uniquely named temp file holds the config. The environment variable must be set before
        // FetchData rereads it, and the finally block clears it and fetches again so that later
        // tests see an empty config.
        string file = Path.Combine(Path.GetTempPath(), "salon-remote-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(file, "PROVIDERS_ORDER=GoogleAds,HomeAds,GoogleAds,AdColony,NeatPlug");
        Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", file);
        FirebaseManager.FetchData();
        try
        {
            Play.Boot("wait 0.02\nads banner show\nads banner hide\nads banner show\nads banner hide\nads banner show");
        }
        finally
        {
            Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", null);
            FirebaseManager.FetchData();
        }
        // The prefix before the first colon names the provider. The repeated GoogleAds is
        // initialised once, and AdColony gives no init line.
        Assert.Equal(new[] { "GoogleAds", "HomeAds", "NeatPlug" }, Lines(": init").Select(l => l.Split(':')[0]));
        // Of the three banner shows, the first two go to GoogleAds and the third to HomeAds.
        Assert.Equal(new[] { "GoogleAds", "GoogleAds", "HomeAds" }, Lines(": show banner").Select(l => l.Split(':')[0]));
        Play.NoErrors();
    }

    [Fact]
    public void AdsStartAtBootWithoutAReadyProviderTheyCloseAtOnceABuyDisablesEveryProviderAndEnableReachesEach()
    {
        // Interstitial and rewarded are asked for before any provider has initialised, and the
        // expected order has both closing before the first init line.
        Play.Boot("ads interstitial\nads rewarded\nwait 0.02");
        Play.InOrder("Ads: interstitial closed", "Ads: rewarded closed", "NeatPlug: init, ads_enabled = True, children_tagged = True, for_families = True", "GoogleAds: init", "HomeAds: init");
        Assert.Contains("ids HOMEADS_BANNER_ID = YOUR_HOMEADS_BANNER_ID, HOMEADS_INTERSTITIAL_ID = YOUR_HOMEADS_INTERSTITIAL_ID", Play.Output);

        try
        {
            // Setting the purchase raises OnPurchaseSucceded. The purchase is kept in a static
            // list, so the finally block must clear it or it would carry over into later tests.
            BillingManager.SetPurchasedForTest(BillingManager.Products.SKU_ADMOB, true);
            Host.Play("ads banner show\nads interstitial\nads rewarded");
        }
        finally
        {
            BillingManager.SetPurchasedForTest(BillingManager.Products.SKU_ADMOB, false);
        }
        Assert.Equal(3, Lines("available False").Count(l => l.StartsWith("Ads: banner")));
        Assert.Empty(Lines(": show"));
        // The counts of 2 include the pair of closed lines printed at boot.
        Assert.Equal(2, Lines("Ads: interstitial closed").Length);
        Assert.Equal(2, Lines("Ads: rewarded closed").Length);

        Host.Play("ads enable\nads interstitial");
        // After ads enable, interstitial availability reads True and NeatPlug shows one.
        Assert.Equal(6, Lines("Ads: interstitial").Count(l => l.EndsWith("available True")));
        Assert.Contains("NeatPlug: show interstitial", Play.Output);
    }

    [Fact]
    public void TheBannerPanelTakesTheBannerSizePlusItsMarginWhereTheBannerIs()
    {
        Play.Boot("ads banner refresh Top SmartBanner\nads banner show");
        RectTransform panel = (RectTransform)Host.Find("BannerPanel").transform;
        // SmartBanner at Top: 1080 by 180 plus a margin of 18 on each side gives 1116 by 216,
        // anchored at top centre and offset 18 upward.
        Assert.Equal(new Vector2(1080f + 36f, 180f + 36f), panel.sizeDelta);
        Assert.Equal(new Vector2(0.5f, 1f), panel.anchorMin);
        Assert.Equal(new Vector2(0f, 18f), panel.anchoredPosition);

        Host.Play("ads banner refresh BottomLeft Banner");
        // Banner at BottomLeft: 640 by 100 plus 10 on each side gives 660 by 120, with the pivot
        // at the corner and the panel offset by -10 on both axes.
        Assert.Equal(new Vector2(640f + 20f, 100f + 20f), panel.sizeDelta);
        Assert.Equal(new Vector2(0f, 0f), panel.pivot);
        Assert.Equal(new Vector2(-10f, -10f), panel.anchoredPosition);

        Host.Play("ads banner hide");
        // Hiding the banner collapses the panel to zero size.
        Assert.Equal(Vector2.zero, panel.sizeDelta);
    }
}
