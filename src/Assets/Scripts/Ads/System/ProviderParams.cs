/// <summary>
/// Ids the ad providers are initialised with
/// </summary>
public enum ProviderParams
{
    NEATPLUG_BANNER_ID,
    NEATPLUG_INTERSTITIAL_ID,
    HOMEADS_BANNER_ID,
    HOMEADS_INTERSTITIAL_ID
}
