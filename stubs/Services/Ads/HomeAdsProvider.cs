// Stand-in for the house ads (the studio's own ads) wrapper: see StubAdProvider.
public class HomeAdsProvider : StubAdProvider, IHomeAdsProvider
{
    public HomeAdsProvider() : base(AdNetwork.HomeAds, ProviderParams.HOMEADS_BANNER_ID, ProviderParams.HOMEADS_INTERSTITIAL_ID)
    {
    }

    public void SetHomeAdsIDs(ProviderParams param, string[] ids)
    {
        SetID(param, string.Join(",", ids));
    }
}
