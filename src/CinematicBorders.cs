/*
 * Builds DOTween sequences that move the top and bottom border pivots together over one second: to
 * 1 and 0 to show, and back to 0 and 1 to hide. Callers receive the sequence to chain or control.
 */
using UnityEngine;
using DG.Tweening;

public class CinematicBorders : MonoBehaviour
{
    public RectTransform topCinematicBorder;
    public RectTransform bottomCinematicBorder;

    public Sequence GetShowSequence()
    {
        var seq = DOTween.Sequence();
        seq.Append(topCinematicBorder.DOPivotY(1, 1));
        // Join runs the bottom tween at the same time as the top one.
        seq.Join(bottomCinematicBorder.DOPivotY(0, 1));

        return seq;
    }

    public Sequence GetHideSequnce()
    {
        var seq = DOTween.Sequence();
        seq.Append(topCinematicBorder.DOPivotY(0, 1));
        seq.Join(bottomCinematicBorder.DOPivotY(1, 1));

        return seq;
    }
}
