// Stand-in for the HighGAD network wrapper (Google Mobile Ads): see StubAdProvider.
public class HighGoogleAdsProvider : StubAdProvider
{
    public HighGoogleAdsProvider() : base(AdNetwork.HighGAD, ProviderParams.NEATPLUG_BANNER_ID, ProviderParams.NEATPLUG_INTERSTITIAL_ID)
    {
    }
}
