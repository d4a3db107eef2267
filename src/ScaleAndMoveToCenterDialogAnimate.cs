/*
 * Animates a dialog in and out with a scale pop and a fade, and never changes its position. On
 * enter, the background is set to DefaultValue and eases with OutBack to EnterValue while its
 * CanvasGroup fades in. On exit, it eases with InBack to ExitValue while fading out. The
 * CanvasGroup is cached after the first lookup or AddComponent.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class ScaleAndMoveToCenterDialogAnimate : DialogUIAnimateBase
{
    private CanvasGroup canvasGroup;

    public override void OnEnter(Action onAnimCompleted = null)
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

        // Starts from 0 because a freshly added CanvasGroup has alpha 1, and fading from 1 to 1
        // would show nothing.
        canvasGroup.alpha = 0;
        canvasGroup.DOFade(1, EnterDuration)
            .SetEase(Ease.OutSine)
            .OnComplete(() =>
            {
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

        canvasGroup.DOFade(0, ExitDuration).SetEase(Ease.InSine);
    }
}
