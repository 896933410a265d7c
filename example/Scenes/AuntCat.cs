/*
 * Builds the camera, a hippi with a hidden Key sprite handed to its HippiAuntCatController, and
 * the aunt cat. A scene controller then gets both Animators.
 */
using UnityEngine;

// The story's start: the hippi and aunt cat at the salon's door.
public static class AuntCat
{
    public static void Create()
    {
        Build.Camera();
        GameObject hippi = Build.Object("Hippi", null, -2f, -4f, typeof(Animator));
        Build.Sprite(hippi, "hippi");
        SpriteRenderer key = Build.Sprite(Build.Object("Key", hippi.transform, 1f, 1f), "key");
        // The key starts hidden, one unit right of and above the hippi.
        key.enabled = false;
        hippi.Add<HippiAuntCatController>().key = key;

        GameObject cat = Build.Object("AuntCat", null, 2f, -4f, typeof(Animator));
        Build.Sprite(cat, "aunt cat");

        AuntCatSceneController controller = Build.Object("AuntCatSceneController").Add<AuntCatSceneController>();
        controller.animatorHippi = hippi.GetComponent<Animator>();
        controller.animatorCat = cat.GetComponent<Animator>();
    }
}
