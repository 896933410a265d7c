// Stand-in for the MidGAD network wrapper (Google Mobile Ads): see StubAdProvider.
public class MidGoogleAdsProvider : StubAdProvider
{
    public MidGoogleAdsProvider() : base(AdNetwork.MidGAD, ProviderParams.NEATPLUG_BANNER_ID, ProviderParams.NEATPLUG_INTERSTITIAL_ID)
    {
    }
}
