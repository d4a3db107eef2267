/*
 * Drives a dialog's enter and exit animations through a component of type A on the same
 * GameObject. Enabling plays the enter animation. Exiting either closes at once, or plays the exit
 * animation and closes after A's ExitDuration. Closing stops the tweens on the background and runs
 * the caller's callback. It then hides a single dialog on the temp canvas or destroys any other.
 */
using System;
using System.Collections;
using UnityEngine;
using DG.Tweening;

namespace uframework
{
    public abstract class AnimateDialogController<A> : DialogControllerAbstract where A : DialogUIAnimateBase
    {
        private A dialogAnimate;

        protected A DialogAnimate
        {
            get
            {
                // The lookup repeats on every access while no A is attached, because the field
                // then stays null.
                if (dialogAnimate == null)
                {
                    dialogAnimate = GetComponent<A>();
                }
                return dialogAnimate;
            }
        }

        protected virtual void OnEnable()
        {
            OnEnter();
        }

        public override void OnEnter()
        {
            DialogAnimate.OnEnter(OnEnterAnimComplete);
        }

        public override void OnExit(Action callback, bool Immediate = false, bool IsSingle = false)
        {
            if (Immediate)
            {
                CloseDialog(callback, IsSingle);
                return;
            }
            DialogAnimate.OnExit();
            StartCoroutine(CloseAfterAnim(callback, IsSingle));
        }

        IEnumerator CloseAfterAnim(Action callback, bool IsSingle)
        {
            // WaitForSeconds counts scaled time, so a time scale of zero holds the close back
            // indefinitely.
            yield return new WaitForSeconds(DialogAnimate.ExitDuration);
            CloseDialog(callback, IsSingle);
        }

        void CloseDialog(Action callback, bool IsSingle)
        {
            OnPreDestroy();
            callback();
            if (IsSingle)
            {
                DialogStateManager.Instance.MoveToTempCanvas(gameObject);
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        protected virtual void OnEnterAnimComplete()
        {
            DialogAnimate.BackGroundRectTransform.localScale = DialogAnimate.EnterValue;
        }

        protected virtual void OnPreDestroy()
        {
            DialogAnimate.BackGroundRectTransform.DOKill();
        }
    }
}
