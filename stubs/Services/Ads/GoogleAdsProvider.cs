// Stand-in for the GoogleAds network wrapper (Google Mobile Ads): see StubAdProvider.
public class GoogleAdsProvider : StubAdProvider
{
    public GoogleAdsProvider() : base(AdNetwork.GoogleAds, ProviderParams.NEATPLUG_BANNER_ID, ProviderParams.NEATPLUG_INTERSTITIAL_ID)
    {
    }
}
