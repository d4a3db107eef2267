/*
 * Sets up the kingdom map scene. Start focuses the camera on the current or newly reached land,
 * numbers each dot, names boss dots by kingdom rank and waits for the scene cover to lift. If
 * LandsManager is unlocking at that point, it hides popups, runs the camera's cinematic focus on
 * the new land, plays that land's unlock animation and shrinks the previous land's boss view. The
 * cinematic's completion clears isUnlocking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;
using Velravex;

public class KingdomMapController : MonoBehaviour
{
	public const string RANK_UP_HIDE_ANIM = "hide";

	public List<KingdomLandInfo> kingdomLands;
	public List<MapDot> dots;
	public KingdomCamera cam;
	public TextMeshProUGUI kingdomRankText;
	public float landUnlockCameraFocusTime;
	public SkeletonGraphic rankUpSpinePrefab;
	public RectTransform animationContainer;

	private SkeletonGraphic rankUpSpine;

	private void Start()
	{
		FocusOnCurrentLand();
		GameService.SceneManager.sceneCover.onUncovered += OnSceneVisible;
		kingdomRankText.SetText(GameService.LandsManager.kingdomRank.ToString());

		int kingdomRank = GameService.LandsManager.kingdomRank - 1;
		int bossIndex = 0;
		for (int dotIndex = 0; dotIndex < dots.Count; dotIndex++)
		{
			MapDot dot = dots[dotIndex];
			// Dot numbers carry on across ranks: with 20 dots at rank 2, dot 0 shows 21.
			dot.SetVisualIndex(1 + GetRankedIndex(dotIndex, dots.Count));
			BossMapDot boss = dot as BossMapDot;
			if (boss != null)
			{
				boss.SetBossName(GetBossName(kingdomRank, bossIndex));
				bossIndex++;
			}
		}
	}

	private string GetBossName(int rank, int bossIndex)
	{
		var bossesCount = GetMaxBossIndex();
		var bossStandsCount = dots.Count(d => d is BossMapDot);
		// With 4 boss stands at rank 2, boss 1 gets ranked index 6; if only 5 boss terms exist,
		// the loop below turns 6 into 1.
		var bossIndexPerRank = GetRankedIndex(bossIndex, bossStandsCount) + 1;

		// Whenever count of dots exceeds total boss names, we start with index = 1 again
		while (bossIndexPerRank > bossesCount)
		{
			bossIndexPerRank -= bossesCount;
		}

		return VelravexLocalization.GetTranslation($"Bosses/BOSS_{bossIndexPerRank}");
	}

	public void ShowRankUpAnim()
	{
		rankUpSpine = Instantiate(rankUpSpinePrefab, animationContainer);
		rankUpSpine.AnimationState.Complete += OnRankUpAnimComplete;
		rankUpSpine.GetComponent<RankUpAnimation>().Init(GameService.LandsManager.kingdomRank);
	}

	private void OnRankUpAnimComplete(TrackEntry trackentry)
	{
		// The end of the starting animation switches to the hide animation; the next completion
		// unsubscribes and destroys the instance.
		if (trackentry.Animation.Name == rankUpSpine.startingAnimation)
		{
			rankUpSpine.AnimationState.SetAnimation(0, RANK_UP_HIDE_ANIM, false);
		}
		else
		{
			rankUpSpine.AnimationState.Complete -= OnRankUpAnimComplete;
			Destroy(rankUpSpine.gameObject);
		}
	}

	private void FocusOnCurrentLand()
	{
		var landsManager = GameService.LandsManager;

		if (landsManager.landToUnlock == Land.NONE)
		{
			cam.Focus(kingdomLands.Find(kl => kl.land == landsManager.ActiveLand.land).GetAnimationTarget());
		}
		else
		{
			// While a land is being unlocked, the camera starts on the land whose nextLand it is,
			// or at minX if that land has no map entry.
			Land focusedLandId = landsManager.lands.Find(l => l.nextLand == landsManager.landToUnlock).land;
			KingdomLandInfo focus = kingdomLands.Find(land => land.land == focusedLandId);
			if (focus == null)
			{
				cam.Focus(cam.minX);
			}
			else
			{
				cam.Focus(focus.GetAnimationTarget());
			}
		}
	}

	private static Land GetUnlockedLand()
	{
		var landsManager = GameService.LandsManager;
		return landsManager.landToUnlock == Land.NONE ? landsManager.ActiveLand.land : landsManager.landToUnlock;
	}

	private void OnSceneVisible()
	{
		// Reacts only to the first uncover; OnDestroy also unsubscribes if the scene is destroyed
		// before that.
		GameService.SceneManager.sceneCover.onUncovered -= OnSceneVisible;
		if (GameService.LandsManager.isUnlocking)
		{
			ShowLandUnlock();
		}
	}

	private void ShowLandUnlock()
	{
		Land landToUnlock = GetUnlockedLand();
		Land previousLand = GameService.LandsManager.PreviousLand;

		GameService.PopupsManager.HideAll();

		KingdomLandInfo info = kingdomLands.Find(i => i.land.Equals(landToUnlock));
		float cinematicShowDelay = 0f;
		cam.CinematicFocus(info.GetAnimationTarget(), landUnlockCameraFocusTime, cinematicShowDelay,
			() => { GameService.LandsManager.isUnlocking = false; });
		info.ShowUnlockAnimation();
		if (previousLand != Land.NONE)
		{
			kingdomLands.Find(land => land.land.Equals(previousLand)).HideLastDotIfFinished();
		}
	}

	public void OnLandClick(Land land)
	{
		if (GameService.LandsManager.IsUnlocked(land))
		{
			GameService.AudioManager.PlayOneShot("tap_button");
			GameService.LandsManager.landToUnlock = Land.NONE;
		}
	}

	private void OnDestroy()
	{
		GameService.SceneManager.sceneCover.onUncovered -= OnSceneVisible;
	}

	private int GetMaxBossIndex()
	{
		// Highest number suffix among localization terms containing bosses/boss_, read from the
		// text after the first underscore.
		return VelravexLocalization.GetTerms()
			.Where(t => t.ToLower().Contains("bosses/boss_"))
			.Select(t => int.Parse(t.Split('_')[1]))
			.OrderByDescending(o => o)
			.First();
	}

	private int GetRankedIndex(int i, int itemsCount)
	{
		int rank = GameService.LandsManager.kingdomRank- 1;
		// Shifts an index by whole ranks: index 2 with 10 items at rank 3 gives 22.
		return i + rank * itemsCount;
	}
}
