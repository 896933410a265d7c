/*
 * A base for buttons backed by a Toggle on the same object. Awake caches the Toggle and routes its
 * value changes to the overridable OnValueChanged, so setting isOn through SetToggle also raises
 * that callback when the value changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FenveFen
{
    // wraps the object's Toggle
    [RequireComponent(typeof(Toggle))]
    public class ToggleButton : MonoBehaviour
    {
        protected Toggle toggle;

        /// <summary>
        /// Overrides must call base.Awake, or toggle stays null and SetToggle throws.
        /// </summary>
        protected virtual void Awake()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnValueChanged);
        }

        protected virtual void OnValueChanged(bool param)
        {
        }

        public void SetToggle(bool param)
        {
            toggle.isOn = param;
        }
    }
}
