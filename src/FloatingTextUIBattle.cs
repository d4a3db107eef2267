/*
 * Battle hit label: it rises from its start position to local y 0, fades and scales in, tilts 15
 * degrees to a random side and back, then fades and shrinks out. With the base ToSeconds the
 * fade-out starts at about 0.583 s and every tween ends by 0.75 s.
 */
using DG.Tweening;
using UnityEngine;

public class FloatingTextUIBattle : FloatingTextUI {
    protected override Sequence CreateAnimation() {
        var sequence = DOTween.Sequence();
        sequence.Append(Move(0f, 0.15f, Ease.OutQuad));
        sequence.Insert(0f, Fade(1, 0.1f, Ease.InOutSine));
        sequence.Insert(ToSeconds(0.35f), Fade(0, 0.1f, Ease.InOutSine));
        sequence.Insert(0, Scale(1, 0.15f, Ease.InOutSine));
        sequence.Insert(ToSeconds(0.35f), Scale(0.5f, 0.1f, Ease.InOutSine));
        // Random.Range(0, 2) with ints returns 0 or 1, so each tilt direction is equally likely.
        var rotation = Random.Range(0, 2) == 0 ? new Vector3(0, 0, 15)  : new Vector3(0,0,-15);
        sequence.Insert(ToSeconds(0.1f), Rotate(rotation, 0.15f));
        sequence.Insert(ToSeconds(0.3f), Rotate(Vector3.zero, 0.15f));
        sequence.onComplete = OnComplete;
        return sequence;
    }
}
