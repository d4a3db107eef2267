/*
 * Abstract base for land views: holds the shared Animator, its hashed show_unlock and unlocked
 * parameters, and the five view states that subclasses compute and apply.
 */
using UnityEngine;

public abstract class LandInfo: MonoBehaviour
{
	protected readonly int ANIM_PARAM_SHOW_UNLOCK = Animator.StringToHash("show_unlock");
	protected readonly int ANIM_PARAM_IS_UNLOCKED = Animator.StringToHash("unlocked");
	private const float LAND_ENTER_DELAY = 0.2f;

	protected enum ViewState
	{
		UNLOCKING,
		ACTIVE,
		INACTIVE,
		NON_CLICKABLE,
		LOCKED
	}

	public Animator uiAnimator;
	public abstract void ShowUnlockAnimation();
	protected abstract ViewState GetCurrentViewState();
	protected abstract void SetupViewState();
}
