// Stand-in for the studio's Firebase remote config: key/values read from the local file the REMOTE_CONFIG_FILE environment variable names (lines KEY=VALUE); none without it.
using System.Collections.Generic;
using System.IO;

public static class FirebaseManager
{
    private static Dictionary<string, string> values = null;

    /// <summary>
    /// (Re)reads the config file
    /// </summary>
    public static void FetchData()
    {
        values = new Dictionary<string, string>();
        string path = System.Environment.GetEnvironmentVariable("REMOTE_CONFIG_FILE");
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return;
        }
        foreach (string line in File.ReadAllLines(path))
        {
            int i = line.IndexOf('=');
            if (i > 0)
            {
                values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }
    }

    /// <summary>
    /// The value of the key, empty when the config has none. Values read at the last fetch
    /// (the file is read on first use, as the values a previous run fetched)
    /// </summary>
    public static string GetRemoteParam(string key)
    {
        if (values == null)
        {
            FetchData();
        }
        string val;
        if (values.TryGetValue(key, out val))
        {
            return val;
        }
        return string.Empty;
    }
}
