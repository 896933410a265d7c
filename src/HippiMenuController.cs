/*
 * Plays one voice clip, skipping the call while that clip is already playing.
 */
using UnityEngine;

public class HippiMenuController : MonoBehaviour
{
    void SayXixixi()
    {
        if (!AudioPlayer.Instance.IsSoundPlaying("hippiXixixi"))
            AudioPlayer.Instance.Play("hippiXixixi");
    }
}
