/// <summary>
/// Ad networks the AdsManager can use, in any order the settings give
/// </summary>
public enum AdNetwork
{
    NeatPlug,
    GoogleAds,
    HomeAds,
    HighGAD,
    MidGAD
}
