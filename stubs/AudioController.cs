// Stand-in for ClockStone's AudioController (Audio Toolkit): music and sounds are named; starting one prints a line.
using UnityEngine;

public static class AudioController
{
    public static float musicVolume = 1f;

    public static void PlayMusic(string audioID)
    {
        World.Print("[music] " + audioID);
    }

    public static void PlaySound(string audioID) { World.Print("[sound] " + audioID); }

    public static void SetMusicVolume(float volume) { musicVolume = volume; }

    public static void ReleaseStreams() { }
}
