/*
 * Rank-up banner shown by the kingdom map: Init writes the previous and new rank, starts confetti
 * and listens for Spine events. The text Animator's FadeOut trigger fires when the configured
 * event arrives.
 */
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;

public class RankUpAnimation : MonoBehaviour
{
	private static readonly int FadeOut = Animator.StringToHash("FadeOut");

	public SkeletonGraphic animation;
	public TextMeshProUGUI prevRankText;
	public TextMeshProUGUI nextRankText;
	public Animator textAnimator;
	[SpineEvent]
	public string eventName;

	public void Init(int rank)
	{
		prevRankText.SetText((rank - 1).ToString());
		nextRankText.SetText(rank.ToString());
		GameService.UIEffectsManager.ShowConfettiAnimation();
		animation.AnimationState.Event += HandleAnimationEvent;
	}

	private void HandleAnimationEvent(TrackEntry trackentry, Spine.Event e)
	{
		if (e.Data.Name == eventName)
		{
			textAnimator.SetTrigger(FadeOut);
		}
	}
}
