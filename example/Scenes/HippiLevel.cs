/*
 * Builds the camera and a hippi with a Golova head holding CenterHead and a Hair object of four
 * tagged curls. A hidden Wind sprite sits beside it. HairHippi on the Hair gets the hippi's
 * Animator, the wind and a rotation speed through fields set by name.
 */
using UnityEngine;

// The hippi's own level: it talks, plays its moves and blows its curls with the dryer.
public static class HippiLevel
{
    public static void Create()
    {
        Build.Camera();
        GameObject hippi = Build.Object("Hippi", null, 0f, -4f, typeof(Animator));
        Build.Sprite(hippi, "hippi");
        GameObject head = Build.Object("Golova", hippi.transform, 0f, 5f);
        head.tag = "Golova";
        Build.Object("CenterHead", head.transform, 0f, 1f).tag = "CenterHead";
        GameObject hair = Build.Object("Hair", head.transform, 0f, 1f, typeof(HairsMover));
        for (int i = 0; i < 4; i++)
        {
            // Four curls one unit apart, at x -1.5, -0.5, 0.5 and 1.5.
            GameObject curl = Build.Object("Curl" + i, hair.transform, -1.5f + i, 0f, typeof(BoxCollider2D), typeof(HairStartInformHippi));
            curl.tag = "Hair";
            Build.Sprite(curl, "curl");
        }
        GameObject wind = Build.Object("Wind", hippi.transform, 4f, 5f);
        Build.Sprite(wind, "wind");
        // The wind starts inactive.
        wind.SetActive(false);
        hair.Add<HairHippi>().Set("hippiAnimator", hippi.GetComponent<Animator>()).Set("Wind", wind).Set("_rotationSpeed", 0.2f);
    }
}
