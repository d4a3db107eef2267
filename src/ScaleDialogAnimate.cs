/*
 * Plays a dialog's pop-in and pop-out on BackGroundRectTransform. On enter, the scale snaps to
 * DefaultValue and eases to EnterValue with an OutBack overshoot while a CanvasGroup fades from 0
 * to 1. On exit, it eases down to ExitValue while fading to 0. The CanvasGroup is found or added
 * on first use and then cached, so either method may be called first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScaleDialogAnimate : DialogUIAnimateBase
{
    private CanvasGroup canvasGroup;
    
    public override void OnEnter(System.Action onAnimCompleted = null)
    {
        if (canvasGroup == null)
        {
            canvasGroup = BackGroundRectTransform.GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = BackGroundRectTransform.gameObject.AddComponent<CanvasGroup>();
            }
        }

        BackGroundRectTransform.transform.localScale = DefaultValue;
        BackGroundRectTransform
            .DOScale(EnterValue, EnterDuration)
            .SetEase(Ease.OutBack);

        // Forced to 0 because a newly added CanvasGroup starts at alpha 1, which would make the
        // fade-in do nothing.
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, EnterDuration)
            .SetEase(Ease.OutSine)
            .OnComplete(() =>
            {
                // Completion follows the fade, not the scale; both run for EnterDuration, so they
                // end together.
                onAnimCompleted?.Invoke();
            });
    }

    public override void OnExit()
    {
        if (canvasGroup == null)
        {
            canvasGroup = BackGroundRectTransform.GetComponent<CanvasGroup>();
            if (canvasGroup == null)
            {
                canvasGroup = BackGroundRectTransform.gameObject.AddComponent<CanvasGroup>();
            }
        }

        BackGroundRectTransform
            .DOScale(ExitValue, ExitDuration)
            .SetEase(Ease.InBack);

        // Exit takes no completion callback; the scale and fade both run for ExitDuration.
        canvasGroup.DOFade(0, ExitDuration).SetEase(Ease.InSine);
    }
}
