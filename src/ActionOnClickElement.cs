/*
 * A dimming overlay that fades its image in to 0.8 alpha, invokes an optional click callback when
 * clicked, and destroys its own object once it has faded out.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ActionOnClickElement : MonoBehaviour
{
    public Action onClickAction;
    public Image dim;

    public void Show()
    {
        dim.color = Color.clear;
        dim.DOFade(0.8f, 0.15f);
    }

    public void Hide()
    {
        dim.DOFade(0, 0.15f)
            .OnComplete(() => { Destroy(this.gameObject); });
    }

    public void OnClick()
    {
        if (onClickAction != null)
        {
            onClickAction();
        }
    }
}
