/*
 * Routes Unity pointer events to subclass hooks: down, up and click each fire their action only
 * when the matching CanTrigger check passes, and a pointer up is handled as a cancel. Start runs
 * the subclass's error check once. A separate behaviour plays a punch-scale tween when OnClick is
 * called.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace uframework
{
    public abstract class ButtonAbstract : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public object UserActionData { get; set; }

        protected override void Start()
        {
            OnStartErrorCheck();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (CanTriggerPointerDown())
            {
                FireActionDown();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Unity sends pointer up before click, so a completed click also goes through this
            // cancel path first.
            if (CanTriggerPointerCancel())
            {
                FireActionCancel();
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (CanTriggerPointerClick())
            {
                FireActionClick();
            }
        }

        protected bool CanTouch()
        {
            return isActiveAndEnabled;
        }

        protected abstract void OnStartErrorCheck();
        protected abstract bool IsDownActionSet();
        protected abstract bool IsCancelActionSet();
        protected abstract bool IsClickActionSet();
        protected abstract bool CanTriggerPointerDown();
        protected abstract bool CanTriggerPointerCancel();
        protected abstract bool CanTriggerPointerClick();
        protected abstract bool FireActionDown();
        protected abstract bool FireActionCancel();
        protected abstract bool FireActionClick();
    }

    public class ButtonAnimationBehavior : MonoBehaviour
    {
        public Vector3 punchScale = new Vector3(-0.1f, -0.1f, 0f);
        public float duration = 0.2f;

        public void OnClick()
        {
            // DOKill(true) completes the running punch first, which puts the scale back where the
            // punch started. Without it, repeated clicks could leave the scale drifted.
            transform.DOKill(true);
            transform.DOPunchScale(punchScale, duration);
        }
    }
}
