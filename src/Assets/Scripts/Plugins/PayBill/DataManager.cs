using System.Collections.Generic;
using UnityEngine;

namespace FenveFen.PurchaseDialogue
{
    public class DataManager : MonoBehaviour
    {
        public List<AudioClips> phrases = new List<AudioClips>();

        // the purchase phrase in the player's language, null if there is none
        public AudioClip GetPhrase()
        {
            foreach (var i in phrases)
            {
                if (i.language == Languages.GetLanguage())
                    return i.clip;
            }
            return null;
        }
    }
}
