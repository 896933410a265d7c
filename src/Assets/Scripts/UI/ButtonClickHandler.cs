/*
 * Routes a required Button's clicks to the overridable OnButtonClick hook for subclasses; Awake
 * also caches the RectTransform and optionally recentres its pivot.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FenveFen
{
	[RequireComponent(typeof(Button))]
	public class ButtonClickHandler : MonoBehaviour {

		protected Button button;
		protected RectTransform rectTransform;
		public bool center_pivot = true;

		protected virtual void Awake()
		{
			rectTransform = GetComponent<RectTransform> ();
			button = GetComponent<Button>();
			button.onClick.AddListener(OnButtonClick);

			// pause-unpause animator updates
			Animator anim = GetComponent <Animator>();
			// Unscaled time keeps any Animator running even while time scale is zero.
			if (anim != null)
				anim.updateMode = AnimatorUpdateMode.UnscaledTime;

			if (center_pivot)
				RectTransformUtils.CenterPivot (rectTransform);
		}

		protected virtual void OnButtonClick(){}	


	}
}
