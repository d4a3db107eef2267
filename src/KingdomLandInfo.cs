/*
 * Drives one land's map view from LandsManager progress. GetCurrentViewState picks one of five
 * states from the unlock status, the active land and the isUnlocking flag, and SetupViewState
 * turns that state into dot animations, the active indicator and the boss view. The current dot
 * index is the land progress, so dots before it look unlocked, the dot at it shows a flag and
 * later dots look locked. Start sets up the boss stand and the Animator flag before it lays out
 * the view.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using UnityEngine;

public class KingdomLandInfo : LandInfo
{
	private const float FLAG_ANIMATION_DELAY = 0.5f;
	private const int ANIMATION_TRACK_INDEX = 0;
	private const string FLAG_HIDE = "flag_hide";
	private const string FLAG_IDLE = "flag_idle";
	private const string FLAG_SHOW = "flag_show";
	private const string LOCKED = "locked";
	private const string UNLOCKED = "unlocked";
	private const int JUST_UNLOCKED_LAND_DOT_INDEX = 0;

	public Sprite notVisitedSprite;
	public Sprite visitedSprite;
	public BossMapDot bossStand;
	public GameObject bossView;
	public bool isSpecialEvent;
	public Land land;
	public GameObject activeIndicator;
	public List<MapDot> worldMapPoints;

	public override void ShowUnlockAnimation()
	{
		int currentDot = GetCurrentDotIndex();
		// On the boss index the flag on the last regular dot is lowered and the Animator shows the
		// unlock. Otherwise the flag moves from the previous dot to the current one; there is no
		// previous dot when progress is 0.
		if (IsOnBossIndex())
		{
			ShowActiveState(currentDot - 1);
			DoHideDotAnimation(currentDot - 1);
			uiAnimator.SetBool(ANIM_PARAM_SHOW_UNLOCK, true);
		}
		else
		{
			if (currentDot > 0)
			{
				DoHideDotAnimation(currentDot - 1);
			}
			DoShowDotAnimation(currentDot);
		}

		GameService.AudioManager.PlayOneShot("unlock_land");
	}

	private bool IsOnBossIndex()
	{
		return GetCurrentDotIndex() == GameService.GameConfig.numberOfBattlesPerBoss;
	}

	private void DoShowDotAnimation(int currentDot)
	{
		var anim = worldMapPoints[currentDot].spine.AnimationState;
		anim.SetAnimation(ANIMATION_TRACK_INDEX, LOCKED, false);
		// The dot shows locked, then after one second the flag rises and idles in a loop.
		anim.AddAnimation(ANIMATION_TRACK_INDEX, FLAG_SHOW, false, 1f);
		anim.AddAnimation(ANIMATION_TRACK_INDEX, FLAG_IDLE, true, 0f);
	}

	private void DoHideDotAnimation(int index)
	{
		var anim = worldMapPoints[index].spine.AnimationState;
		// Restarts the dot on a looping flag idle, then queues the hide after 0.5 s and a looping
		// unlocked pose.
		worldMapPoints[index].ChangeDotState(FLAG_IDLE, false);
		anim.AddAnimation(ANIMATION_TRACK_INDEX, FLAG_HIDE, false, FLAG_ANIMATION_DELAY);
		anim.AddAnimation(ANIMATION_TRACK_INDEX, UNLOCKED, true, 0);
	}

	protected virtual void Start()
	{
		bool isUnlocked = !IsBossLocked();
		Sprite bossSprite = isUnlocked ? visitedSprite : notVisitedSprite;
		bossStand.Init(bossSprite, isUnlocked);
		uiAnimator.SetBool(ANIM_PARAM_IS_UNLOCKED, isUnlocked);
		SetupViewState();
	}

	private bool IsBossLocked()
	{
		var state = GetCurrentViewState();
		// The boss counts as locked when the land is locked, when it is unlocking without having
		// just entered the next land, or when it is active but short of the boss index.
		if (state == ViewState.LOCKED || (state == ViewState.UNLOCKING && !HasJustUnlockedNextLand()))
		{
			return true;
		}

		return state == ViewState.ACTIVE && !IsOnBossIndex();
	}

	private Transform GetDotTransform(int dotIndex)
	{
		// An index out of range, such as -1 for an empty list, falls back to the land's own
		// transform.
		if (dotIndex < 0 || dotIndex >= worldMapPoints.Count)
		{
			return transform;
		}

		return worldMapPoints[dotIndex].transform;
	}

	protected override ViewState GetCurrentViewState()
	{
		LandsManager landsManager = GameService.LandsManager;
		if (!IsUnlocked())
		{
			return ViewState.LOCKED;
		}
		else if (landsManager.ActiveLand.land == land)
		{
			if (GameService.LandsManager.isUnlocking)
			{
				return ViewState.UNLOCKING;
			}

			return ViewState.ACTIVE;
		}
		else if (isSpecialEvent || land == landsManager.lastUnlockedLand)
		{
			return ViewState.INACTIVE;
		}
		else
		{
			return ViewState.NON_CLICKABLE;
		}
	}

	protected override void SetupViewState()
	{
		int currentDot = GetCurrentDotIndex();
		ViewState state = GetCurrentViewState();
		switch (state)
		{
			case ViewState.UNLOCKING:
				// When unlocking, show the player as standing on the last rock but the last rock isn't yet unlocked
				ShowActiveState(currentDot - 1);
				return;
			case ViewState.ACTIVE:
				ShowActiveState(currentDot);
				return;
			case ViewState.INACTIVE:
				// Passing the dot count marks every dot as unlocked, because no index equals or
				// exceeds it.
				AnimateDots(worldMapPoints.Count);
				ShowInactiveState();
				return;
			case ViewState.NON_CLICKABLE:
				AnimateDots(worldMapPoints.Count);
				bossView.SetActive(HasJustUnlockedNextLand());
				ShowNotClickableState();
				return;
			case ViewState.LOCKED:
				ShowNotClickableState();
				return;
			default:
				throw new ArgumentOutOfRangeException("state", state, null);
		}
	}

	private bool IsUnlocked()
	{
		return GameService.LandsManager.IsUnlocked(land);
	}

	private void ShowInactiveState()
	{
		bossView.SetActive(HasJustUnlockedNextLand());
		activeIndicator.SetActive(false);
	}

	private void ShowActiveState(int currentDot)
	{
		activeIndicator.SetActive(true);
		AnimateDots(currentDot);
	}

	private void AnimateDots(int lastUnlockedDotIndex)
	{
		for (var i = 0; i < worldMapPoints.Count; i++)
		{
			string spineAnimation = UNLOCKED;
			if (i == lastUnlockedDotIndex)
			{
				spineAnimation = FLAG_IDLE;
			}
			else if (i > lastUnlockedDotIndex)
			{
				spineAnimation = LOCKED;
			}

			worldMapPoints[i].ChangeDotState(spineAnimation, true);
		}
	}

	private bool HasJustUnlockedNextLand()
	{
		// True only at progress 0 while unlocking, when this land is the one just before the
		// active land.
		return GetCurrentDotIndex() == JUST_UNLOCKED_LAND_DOT_INDEX
			   && worldMapPoints.Count > 0
			   && GameService.LandsManager.PreviousLand == land
			   && GameService.LandsManager.isUnlocking;
	}

	private void ShowNotClickableState()
	{
		activeIndicator.SetActive(false);
	}

	public Transform GetAnimationTarget()
	{
		var currentDot = GetCurrentDotIndex();
		// For any land other than the active one, the camera targets its last dot.
		if (GameService.LandsManager.ActiveLand.land != land)
		{
			return GetDotTransform(worldMapPoints.Count - 1);
		}

		return GetDotTransform(currentDot);
	}

	private int GetCurrentDotIndex()
	{
		return GameService.LandsManager.GetLandProgress();
	}

	public void HideLastDotIfFinished()
	{
		if (HasJustUnlockedNextLand())
		{
			bossView.SetActive(true);
			// Shrinks the boss view to zero scale over two seconds.
			bossView.transform.DOScale(Vector3.zero, 2f);
		}
	}
}
