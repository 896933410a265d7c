/*
 * A singleton that survives scene loads and reuses AudioSource components on its own game object.
 * Play takes a source whose isPlaying is false, or adds a new one, and records in the dictionary
 * which name that source now plays. IsSoundPlaying and Stop(name) find sources through that
 * record. Stop(), Pause and UnPause act on every source Play has ever used. Volume and mute are
 * copied from GameSettings only when a sound starts, so a settings change reaches only sounds
 * started after it.
 */
using System.Collections.Generic;
using UnityEngine;

// plays the named sounds from Resources/Sounds, one AudioSource per playing sound
public class AudioPlayer : MonoBehaviour
{
    private static AudioPlayer instance;
    public static AudioPlayer Instance
    {
        get { return instance; }
    }

    // source -> name of the sound it plays
    private Dictionary<AudioSource, string> sounds = new Dictionary<AudioSource, string>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A later copy removes only this component (DestroyImmediate(this)), not its game
            // object, so the first instance stays the one Instance returns.
            DestroyImmediate(this);
        }
    }

    // returns the sound's length, 0 when there is no such sound
    public float Play(string name, float delay = 0, bool loop = false)
    {
        AudioClip clip = Resources.Load<AudioClip>("Sounds/" + name);
        if (clip == null)
            return 0;

        // A reused source keeps its dictionary entry, and the next line overwrites the old name,
        // so a finished sound's name no longer matches it.
        AudioSource source = GetFreeSource();
        sounds[source] = name;

        source.clip = clip;
        source.loop = loop;
        source.volume = GameSettings.GetSoundsVol();
        source.mute = !GameSettings.IsSoundsEnabled();
        source.PlayDelayed(delay);

        // The returned length leaves out the delay: a 2 s clip played with delay 1 returns 2,
        // though it ends 3 s from now.
        return clip.length;
    }

    public bool IsSoundPlaying(string name)
    {
        foreach (var i in sounds)
        {
            if (i.Value == name && i.Key.isPlaying)
                return true;
        }
        return false;
    }

    public void Stop(string name)
    {
        foreach (var i in sounds)
        {
            if (i.Value == name)
                i.Key.Stop();
        }
    }

    public void Stop()
    {
        foreach (var source in sounds.Keys)
            source.Stop();
    }

    public void Pause(float fade)
    {
        foreach (var source in sounds.Keys)
            source.Pause();
    }

    public void UnPause(float fade)
    {
        foreach (var source in sounds.Keys)
            source.UnPause();
    }

    private AudioSource GetFreeSource()
    {
        foreach (var source in sounds.Keys)
        {
            if (!source.isPlaying)
                return source;
        }
        // The new source is not in the dictionary until Play stores it, so sources only grow in
        // number while sounds overlap.
        return gameObject.AddComponent<AudioSource>();
    }
}
