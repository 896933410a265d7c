/*
 * Plays a click sound and a vibration when the Button on this object is clicked or, if there is no
 * Button, whenever its Toggle changes value in either direction; the enabled flag mutes both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace FenveFen
{
	public class ButtonClickSound : MonoBehaviour
	{
		private string ClickSound = "Button - Click";
			
		[HideInInspector]
		public bool enabled = true;

		void Awake()
		{
			Button btn = GetComponent<Button>();

			if(btn)
				btn.onClick.AddListener(PlayOnCLick);
			else
			{
				Toggle t = GetComponent<Toggle>();
				if(t)
					t.onValueChanged.AddListener((param)=>PlayOnCLick());
			}
				
		}

		void PlayOnCLick()
		{
			if (enabled) 
			{
                AudioController.PlaySound(ClickSound);
                Ixvaro.Vibration.Vibrate(10);
            }
		}
	}
}
