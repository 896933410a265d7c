/// <summary>
/// The project's ad settings
/// </summary>
public static class ProjectSettingsManager
{
    public static ProjectSettingsContainer settings = new ProjectSettingsContainer();
}

[System.Serializable]
public class ProjectSettingsContainer
{
    [System.Serializable]
    public class ProviderSettings
    {
        public ProviderParams param;
        public string value;
    }

    public bool ads_manager_debug = false;

    /// <summary>
    /// Ids that replace the ones AdsSettings starts with (none: those are the project's ids)
    /// </summary>
    public ProviderSettings[] android_provider_settings = new ProviderSettings[0];

    public AdNetwork[] providers_order = new AdNetwork[] { AdNetwork.NeatPlug, AdNetwork.GoogleAds, AdNetwork.HomeAds };
}
