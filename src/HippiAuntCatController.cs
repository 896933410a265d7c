/*
 * Reveals the key sprite and plays two voice clips, each started only when that clip is not
 * already playing, so a clip never stacks on itself.
 */
using UnityEngine;

public class HippiAuntCatController : MonoBehaviour
{
    public SpriteRenderer key;

    void ShowKey()
    {
        key.enabled = true;
    }

    void SayOoohhh()
    {
        if (!AudioPlayer.Instance.IsSoundPlaying("hippiOooohhh"))
            AudioPlayer.Instance.Play("hippiOooohhh");
    }

    void SayXixixi()
    {
        if (!AudioPlayer.Instance.IsSoundPlaying("hippiXixixi"))
            AudioPlayer.Instance.Play("hippiXixixi");
    }
}
