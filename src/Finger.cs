/*
 * Loops a tap hint: the finger shrinks to 0.7, then a ring grows from zero to 1.3 while the finger
 * returns to 1, and a callback snaps the ring back to zero before the next loop. Start builds the
 * sequence and OnDestroy kills it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Finger : MonoBehaviour {
	public Image finger;
    public Image round;

	private Sequence _sequence;
	
	private void Start()
	{
		StartAnim();
	}
	
	private void OnDestroy()
	{
		StopAnim();
	}

	void StartAnim()
	{
		StopAnim();
		
		round.transform.localScale = new Vector3(0f, 0f, 0f);
		
		_sequence = DOTween.Sequence();
		
		_sequence.Append(finger.transform.DOScale(0.7f,0.5f).SetEase(Ease.OutCubic))
            .Append(round.transform.DOScale(1.3f,1f).SetDelay(0.2f))
            .Join(finger.transform.DOScale(1f,0.5f))
            .AppendCallback(() =>
            {
                round.transform.localScale = new Vector3(0f, 0f, 0f);
            }).SetLoops(-1);
	}

	void StopAnim()
	{
		if (_sequence != null)
		{
			_sequence.Kill(false);
		}
	}

}
