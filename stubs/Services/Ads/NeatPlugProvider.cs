// Stand-in for the NeatPlug network wrapper (NeatPlug AdMob plugin): see StubAdProvider.
public class NeatPlugProvider : StubAdProvider
{
    public NeatPlugProvider() : base(AdNetwork.NeatPlug, ProviderParams.NEATPLUG_BANNER_ID, ProviderParams.NEATPLUG_INTERSTITIAL_ID)
    {
    }
}
