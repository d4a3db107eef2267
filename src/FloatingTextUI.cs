/*
 * Floating labels that are taken from a pool, pop up with an animation and return themselves to
 * the pool. Spawn takes an instance from the Pooly pool, parents it to a target and sets its text.
 * Animate puts the inner container into a hidden, shrunken start state and then plays the sequence
 * a subclass builds in CreateAnimation. When that sequence completes, OnComplete despawns the
 * instance. Subclasses shape the motion through GetStartLocalPosition, CreateAnimation and the
 * ToSeconds time scale, using the Move, Rotate, Scale and Fade helpers.
 */
using DG.Tweening;
using Ez.Pooly;
using QuickEngine.Extensions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public abstract class FloatingTextUI : VelravexBehaviour {
    public TextMeshProUGUI     text;
    public Transform           container;
    public string              prefix;
    /// <summary>
    /// Here the container parameter is the parent target, not the field of the same name. The label
    /// is spawned at the target's position, then reparented with its local position and scale reset
    /// so it sits exactly on it. With prefix "+" and text "50" the label reads "+ 50"; with
    /// ignorePrefix it reads "50".
    /// </summary>
    public static FloatingTextUI Spawn(GameObject floatingTextPrefab, Transform container, string text,
        bool ignorePrefix = false) {
        var floatingText = Pooly.Spawn(floatingTextPrefab.transform, container.position, Quaternion.identity)
            .GetComponent<FloatingTextUI>();
        floatingText.transform.SetParent(container);
        floatingText.transform.ResetLocalPosition();
        floatingText.transform.ResetScale();
        floatingText.SetText(ignorePrefix ? text : floatingText.prefix + " " + text);
        return floatingText;
    }

    public void OnSpawned() {
        Animate();
    }

    /// <summary>
    /// Converts a duration in the subclass's units to seconds by multiplying by 100/60, so 0.15
    /// becomes 0.25 s and 0.35 becomes about 0.583 s.
    /// </summary>
    protected virtual float ToSeconds(float fraction) {
        return fraction * 100 / 60;
    }

    protected void OnComplete() {
        Ez.Pooly.Pooly.Despawn(transform);
    }

    protected void SetText(string text) {
        this.text.SetText(text);
    }

    /// <summary>
    /// The container is reset before any tween runs, so a reused instance always starts from the
    /// default local (0,-1,0), half scale and zero alpha.
    /// </summary>
    protected void Animate() {
        container.localPosition = GetStartLocalPosition();
        container.localScale    = new Vector3(0.5f, 0.5f, 1f);
        // Alpha is zeroed on a CanvasGroup on the container when there is one, otherwise on the
        // text. Fade makes the same choice, so fade-ins act on the value zeroed here.
        var c = container.GetComponent<CanvasGroup>();
        if (c != null) {
            c.alpha = 0;
        }
        else {
            text.alpha = 0;
        }

        // Whatever sequence the subclass returns gets OnComplete, so the label despawns when that
        // sequence ends.
        CreateAnimation().onComplete = OnComplete;
    }

    protected virtual Vector3 GetStartLocalPosition() {
        return new Vector3(0, -1, 0);
    }

    protected virtual Sequence CreateAnimation() {
        return DOTween.Sequence();
    }

    /// <summary>
    /// Move and MoveX tween local Y or X to an absolute value, not by an offset, and every helper
    /// passes its duration through ToSeconds.
    /// </summary>
    protected Tweener Move(float value, float fraction, Ease ease) {
        return container.DOLocalMoveY(value, ToSeconds(fraction)).SetEase(ease);
    }
    protected Tweener MoveX(float value, float fraction, Ease ease) {
        return container.DOLocalMoveX(value, ToSeconds(fraction)).SetEase(ease);
    }

    protected Tweener Rotate(Vector3 rotation, float fraction) {
        return container.DOLocalRotate(rotation, ToSeconds(fraction), RotateMode.Fast).SetEase(Ease.InOutCubic);
    }

    protected Tweener Scale(float value, float fraction, Ease ease = Ease.InOutSine) {
        return container.DOScale(value, ToSeconds(fraction)).SetEase(ease);
    }

    protected Tweener Fade(float value, float fraction, Ease ease = Ease.InOutSine) {
        var c = container.GetComponent<CanvasGroup>();
        if (c != null) return c.DOFade(value, ToSeconds(fraction)).SetEase(ease);
        return ((Graphic)text).DOFade(value, ToSeconds(fraction)).SetEase(ease);
    }
}
