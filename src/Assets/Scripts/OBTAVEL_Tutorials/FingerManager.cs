using UnityEngine;

namespace OBTAVEL_Tutorials
{
    // the finger pointer shared by the tutorials of the scene
    public static class FingerManager
    {
        public static Transform finger;

        // the tutorial that moves the finger now
        public static FingerTutorial owner;

        public static void Init()
        {
            if (finger == null)
            {
                GameObject go = new GameObject("Finger");
                go.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Tutorial/Finger");
                go.SetActive(false);
                finger = go.transform;
            }
        }
    }
}
