/*
 * Reads and writes the player's sound, music and vibration switches and the sound volume in
 * PlayerPrefs. Each switch is stored as an int and counts as on only when it is exactly 1, so a
 * missing key is on and any other stored value is off. Each setter saves PlayerPrefs at once. The
 * volume has no setter in this class and reads 1 when its key is missing.
 */
using UnityEngine;

// player's settings, kept in PlayerPrefs, all on by default
public static class GameSettings
{
    private const string SOUNDS = "SoundsEnabled";
    private const string MUSIC = "MusicEnabled";
    private const string VIBRO = "VibroEnabled";
    private const string SOUNDS_VOL = "SoundsVolume";

    public static bool IsSoundsEnabled()
    {
        return PlayerPrefs.GetInt(SOUNDS, 1) == 1;
    }

    public static void EnableSounds(bool param)
    {
        PlayerPrefs.SetInt(SOUNDS, param ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool IsMusicEnabled()
    {
        return PlayerPrefs.GetInt(MUSIC, 1) == 1;
    }

    public static void EnableMusic(bool param)
    {
        PlayerPrefs.SetInt(MUSIC, param ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool IsVibroEnabled()
    {
        return PlayerPrefs.GetInt(VIBRO, 1) == 1;
    }

    public static void EnableVibro(bool param)
    {
        PlayerPrefs.SetInt(VIBRO, param ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static float GetSoundsVol()
    {
        return PlayerPrefs.GetFloat(SOUNDS_VOL, 1f);
    }
}
