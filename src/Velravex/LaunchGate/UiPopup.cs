/*
 * Base for the gate's popups. Init stores the UI controller and settings for subclasses. Show and
 * Hide switch raycast blocking on the CanvasGroup and run DOTween fade and scale animations.
 */
using DG.Tweening;
using UnityEngine;

namespace Velravex.LaunchGate
{
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class UiPopup : MonoBehaviour
    {
        private CanvasGroup _canvasGroup;

        protected CanvasGroup CanvasGroup
        {
            get
            {
                // RequireComponent ensures the CanvasGroup exists; it is looked up on first use
                // and then cached.
                if (_canvasGroup == null)
                {
                    _canvasGroup = GetComponent<CanvasGroup>();
                }
                return _canvasGroup;
            }
        }

        protected UiLaunchGateController _uiLaunchGateController;
        protected LaunchGateSettings _launchGateSettings;

        public virtual void Init(UiLaunchGateController uiLaunchGateController, LaunchGateSettings launchGateSettings)
        {
            _uiLaunchGateController = uiLaunchGateController;
            _launchGateSettings = launchGateSettings;
        }

        public virtual void Show() 
        {
            // Raycast blocking changes at once while alpha follows the tween, so a hidden popup
            // stops catching clicks before it has faded out.
            CanvasGroup.blocksRaycasts = true;
            ShowAnimation();
        }

        public virtual void Hide() 
        {
            CanvasGroup.blocksRaycasts = false;
            HideAnimation();
        }

        public virtual void ShowAnimation() 
        {
            CanvasGroup.DOFade(1f, .5f);
            transform.localScale = .8f * Vector3.one;
            transform.DOScale(1f, .3f);
        }

        public virtual void HideAnimation() 
        {
            CanvasGroup.DOFade(0f, .3f);
        }
    }
}
