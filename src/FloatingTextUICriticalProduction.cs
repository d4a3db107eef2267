/*
 * Critical production label: it keeps the ChestTime timing in seconds but sets its own start
 * state, overwriting the position and scale that Animate just set. It starts at double scale and
 * shrinks to 1 over 0.15 s. It also moves up to y 0.4 and fades out from 0.35 s to 0.45 s.
 */
using DG.Tweening;
using UnityEngine;

public class FloatingTextUICriticalProduction : FloatingTextUIChestTime {
    protected override Sequence CreateAnimation() {
	    container.localScale    = Vector2.one * 2;
	    container.localPosition = Vector3.up * 0.15f;
	    
        var sequence = DOTween.Sequence();
        
        sequence.Append(Move(0.4f, 0.1f, Ease.InOutSine).SetDelay(ToSeconds(0.2f)));
        sequence.Insert(0, Fade(1, 0.1f, Ease.InOutSine));
        sequence.Insert(ToSeconds(0.35f), Fade(0, 0.1f, Ease.InOutSine));
        sequence.Insert(0, Scale(1, 0.15f, Ease.OutQuad));

        return sequence;
    }
}
