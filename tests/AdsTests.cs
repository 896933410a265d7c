using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdsTests
{
    static void BootWithRemoteConfig(string config)
    {
        string file = Path.Combine(Path.GetTempPath(), "salon-remote-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllText(file, config);
        Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", file);
        FirebaseManager.FetchData();
        try
        {
            Play.Boot();
        }
        finally
        {
            Environment.SetEnvironmentVariable("REMOTE_CONFIG_FILE", null);
            FirebaseManager.FetchData();
        }
        AdsInterop.OnInitialiseAds(true, true, true);
        AdsInterop.OnShowBannerAd(false);
    }

    [Fact]
    public void TheBannerComesFromTheFirstProviderOfTheProjectOrderOrOfTheRemoteOrder()
    {
        BootWithRemoteConfig("");
        Assert.Equal(new[] { AdNetwork.NeatPlug, AdNetwork.GoogleAds, AdNetwork.HomeAds }, FenveFen.AdsSettings.GetProvidersList());
        Assert.Contains("NeatPlug: show banner", Play.Output);

        BootWithRemoteConfig("PROVIDERS_ORDER=GoogleAds,HomeAds,GoogleAds");
        Assert.Equal(new[] { AdNetwork.GoogleAds, AdNetwork.HomeAds, AdNetwork.GoogleAds }, FenveFen.AdsSettings.GetProvidersList());
        Assert.Contains("GoogleAds: show banner", Play.Output);
        Assert.DoesNotContain("NeatPlug", Play.Output);
    }
}
