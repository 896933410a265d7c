/* Basic script to handle show and hide animation of panel.
 * This script using in panels for basic handling show-hide behaviour
 */
using UnityEngine;
using DG.Tweening;

namespace FenveFen
{
	public class DialoguePanel : MonoBehaviour, IExternalLink, IExternalLinkView, IExternalLinkBuilder {

		public bool contains_external_links;		// if pannel has any other slink - set flag to true

		public RectTransform pannel;		// main pannel to show-hide
		public GameObject blocker;			// gui blocker transparent panel

		protected bool pannel_shown;		// flag - true if pannel shown
		public float anim_duration = 0.2f;					// animation duration
		public Ease easing = Ease.InCubic;		// easing


		protected virtual void OnEnable()
		{
			// when OnEnable - always hide main pannel and blocker
			ShowPannel (false, false);
			CanvasBlocker.OnClick += OnBlockerClick;
		}

		protected virtual void OnDisable()
		{
			CanvasBlocker.OnClick -= OnBlockerClick;
			// send off links
			if(pannel_shown)
				DestroyLink();
		}

		protected virtual void OnBlockerClick()
		{
			ShowPannel (false);
		}


		// show or hide main pannel
		protected virtual void ShowPannel(bool param, bool use_tween = true)
		{
			pannel_shown = param;

			AnimatePanel (param, use_tween);

			if (pannel_shown) {
				CreateLink ();
			} else {
				DestroyLink ();
			} 

		}

		// pannel animation options
		protected virtual void AnimatePanel(bool show, bool use_tween)
		{
			if (use_tween) 
			{
				if (show)
					ActivatePanelObjects (show);
				
				TweenParams tParams = new TweenParams ().SetEase (easing).SetUpdate (true).OnComplete (() => 
				{
					if (!show)
						ActivatePanelObjects (show);
				});

				TweenAnimation (show, tParams);
			}
			else 
			{
				NoTweenAction (show);
				ActivatePanelObjects (show);
			}

		}

        protected virtual Tweener TweenAnimation(bool show, TweenParams tParams)
        {
            return pannel.DOScale(show ? 1 : 0, anim_duration).SetAs(tParams);
        }

        protected virtual void NoTweenAction(bool show)
        {
            pannel.localScale = show ? Vector3.one : Vector3.zero;
        }


        protected virtual void ActivatePanelObjects(bool param)
        {
            pannel.gameObject.SetActive(param);
            blocker.SetActive(param);
        }


        #region External links

		public bool IsStatic
		{
			get
			{
				return false;
			}
		}

		//	refresh links (impl of IExternalLuinks interface)
		public void Show(bool param)
		{
			if (!param)
				ShowPannel (false, false);
		}

		// add link to external link manager
		public void CreateLink()
		{
			if(contains_external_links)
				ExternalLinksManager.Instance.AddLink(this);
		}

		// del link from external link manager
		public void DestroyLink()
		{
			if(contains_external_links)
				ExternalLinksManager.Instance.DeleteLink(this);
		}

		#endregion

	}
}
