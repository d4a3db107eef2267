/*
 * Tracks land progress from the battles manager's bosses-beaten counter. Progress within a land is
 * that counter modulo battles-per-boss plus one, and kingdom rank rises by one for each full pass
 * through all seven lands. Lands are compared by their enum values and ActiveLand is looked up by
 * activeLandIndex. UnlockLand moves the active land to its nextLand and sets isUnlocking for the
 * kingdom map to handle.
 */
using System.Collections.Generic;
using UnityEngine;

public class LandsManager : MonoBehaviour
{
	public const int NUMBER_OF_LANDS = 7;

	public List<LandDefinition> lands;
	[HideInInspector]
	public int activeLandIndex;
	public bool isUnlocking;
	[HideInInspector]
	public Land lastUnlockedLand;
	[HideInInspector]
	public bool IsCurrentLandVisited;
	[HideInInspector]
	public Land landToUnlock = Land.NONE;

	[HideInInspector]
	public int kingdomRank
	{
		// With 4 battles per boss a pass is 35 wins, so 35 bosses beaten gives rank 2 and 34 gives
		// rank 1.
		get { return 1 + GameService.BattlesManager.bossesBeatenCounter / GetMaxNumberOfWonBattles(); }
	}

	public static int GetMaxNumberOfWonBattles()
	{
		return NUMBER_OF_LANDS * (GameService.GameConfig.numberOfBattlesPerBoss + 1);
	}

	public LandDefinition ActiveLand
	{
		get { return lands.Find(m => (int)m.land == activeLandIndex); }
	}

	public Land PreviousLand
	{
		get
		{
			LandDefinition activeLand = ActiveLand;
			int previousIndex = lands.FindIndex(l => l.nextLand == activeLand.land);
			if (previousIndex >= 0)
			{
				return lands[previousIndex].land;
			}

			return Land.NONE;
		}
	}

	public LandDefinition Find(Land land)
	{
		return lands.Find(l => l.land == land);
	}

	public bool IsUnlocked(Land land)
	{
		if (land == Land.NONE)
		{
			return false;
		}

		// A land counts as unlocked when it is at or before the active land in enum order.
		return ActiveLand.land >= land;
	}

	public int GetLandProgress()
	{
		return GetLandProgress(GameService.BattlesManager.bossesBeatenCounter);
	}

	public bool IsBossFight()
	{
		return GetLandProgress() == GameService.GameConfig.numberOfBattlesPerBoss;
	}

	public bool JustUnlockedLand()
	{
		return GetLandProgress() == 0;
	}

	public static int GetLandProgress(int bossesBeaten)
	{
		// With 4 battles per boss, 7 beaten gives progress 2 and 10 beaten gives 0.
		return bossesBeaten % (GameService.GameConfig.numberOfBattlesPerBoss + 1);
	}

	public void UnlockLand()
	{
		isUnlocking = true;
		// isUnlocking is set even when progress is not 0 and the land does not change.
		if (JustUnlockedLand() || ShouldRewindGame())
		{
			Land nextLand = ActiveLand.nextLand;
			lastUnlockedLand = ActiveLand.land;
			landToUnlock = nextLand;
			activeLandIndex = (int)nextLand;
		}
	}

	private bool ShouldRewindGame()
	{
		return GetLandProgress() == 0 && ActiveLand.nextLand == Land.LAND_TUTORIAL;
	}

	public void ShowNextLandUnlock()
	{
		GameService.SceneManager.ShowKingdom();
	}

	public void ApplySnapshot(int currentLandIndex)
	{
		lastUnlockedLand = (Land)currentLandIndex;
		activeLandIndex = currentLandIndex;
	}

	public void UnlockNextBoss()
	{
		GameService.GameState.cameraPosition = Vector3.zero;
		GameService.GameState.unlockExitEndTimestamp = null;
		UnlockLand();
	}

	public void ResetLandProgress(Land land)
	{
		GameService.GameState.unlockExitEndTimestamp = null;
	}
}
