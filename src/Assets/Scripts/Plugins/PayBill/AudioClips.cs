using UnityEngine;

// one phrase for one language
[System.Serializable]
public class AudioClips
{
    public SystemLanguage language;
    public AudioClip clip;
}
