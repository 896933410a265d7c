/*
 * Binds a ToggleButton to one GameSettings flag: music, sounds or vibration. On enable it reads
 * the setting into the toggle, and on a user change it writes it back. The toggle state is the
 * inverse of the setting, so a toggle that is on means the feature is disabled.
 */
using UnityEngine;
using FenveFen;
using Ixvaro;


namespace FenveFen
{
    public class AudioToggle : ToggleButton
    {
        public enum Toggles
        {
            Music, Sounds, Vibro
        }

        public Toggles ToggleType;

        bool active;

        protected override void Awake()
        {
            base.Awake();

            // A Music toggle deactivates its own object as soon as it wakes, so it stays hidden
            // unless something else reactivates it.
            if (ToggleType == Toggles.Music)
            {
                gameObject.SetActive(false);
            }
        }

        void OnEnable()
        {
            SetValues();
        }

        private void SetValues()
        {
            // active is false while SetToggle runs, so a change callback raised by it does not
            // write the loaded value back to GameSettings.
            active = false;

            bool param = false;
            switch (ToggleType)
            {
                case Toggles.Music:
                    param = !GameSettings.IsMusicEnabled();
                    break;
                case Toggles.Sounds:
                    param = !GameSettings.IsSoundsEnabled();
                    break;
                case Toggles.Vibro:
                    param = !GameSettings.IsVibroEnabled();
                    break;
                default:
                    break;
            }
            SetToggle(param);

            active = true;
        }


        protected override void OnValueChanged(bool param)
        {
            // Each case inverts the toggle state back into the enable flag.
            if (active)
            {
                switch (ToggleType)
                {
                    case Toggles.Music:
                        GameSettings.EnableMusic(!param);
                        break;
                    case Toggles.Sounds:
                        GameSettings.EnableSounds(!param);
                        break;
                    case Toggles.Vibro:
                        GameSettings.EnableVibro(!param);
                        break;
                    default:
                        break;
                }
            }
        }

    }
}
