/*
 * Chest timer label whose durations are plain seconds, because ToSeconds is overridden to return
 * its input unchanged.
 */
using DG.Tweening;
using UnityEngine;

public class FloatingTextUIChestTime : FloatingTextUI {
    protected override Sequence CreateAnimation() {
        var sequence = DOTween.Sequence();
        // Random.Range with ints excludes the upper bound, so the label rises 120 to 149 units
        // over 1 s. The appended fade then runs from 1 s to 1.25 s, while the scale overshoots to
        // 1.3 and settles back to 1 by 1.3 s.
        var height = Random.Range(120, 150);
        sequence.Append(Move(height, 1f, Ease.OutQuint));
        sequence.Append(Fade(0, 0.25f, Ease.Linear));
        sequence.Insert(0, Scale(1.3f, 1f, Ease.OutBack));
        sequence.Insert(1, Scale(1, 0.3f, Ease.Linear));
        sequence.Insert(0, Fade(1,0.25f, Ease.Linear));
        
        sequence.Insert(0, MoveX(Random.Range(-30, 30), 0.5f, Ease.Linear));

        return sequence;
    }

    protected override Vector3 GetStartLocalPosition() {
        // Adds a random offset within a 0.5 radius around the base start position (0,-1,0).
        var offset = (Vector3)(Random.insideUnitCircle * 0.5f);
        return base.GetStartLocalPosition() + offset;
    }

    protected override float ToSeconds(float fraction) {
        return fraction;
    }
}
