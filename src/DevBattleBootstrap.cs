/*
 * Boots a battle directly for development. Awake creates the asset factory and starts loading the
 * main assets; the load callback then loads prefabs, creates the game services, fills test data
 * and starts the battle. FillFakeData runs after CreateLandLogic has made the vaults it writes to,
 * and before the save is loaded and the battle is started. The logo covers the scene until the
 * battle is running, then fades out.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Ez.Pooly;
using QuickEngine.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DevBattleBootstrap : VelravexBehaviour {

	#region Battle Level

	[Header("Battle level, if it's -1 it will be calculated from scratch data")]
	public int battleLevel;

	#endregion
	#region Basic data

	[Header("Basic data")] public Land land;
	public EnemyUnitID enemyUnitId;
	public List<PlayerUnit> playerUnits;
	public int playerBaseLevel;

	#endregion

	#region Enemies

	[Serializable]
	public struct EnemyWave {
		public List<EnemyUnitID> enemyUnits;
	}

	[Header("Enemy units, if it's empty data below will be used")]
	public List<EnemyUnitID> enemyUnits;

	#endregion

	#region Scratch data

	[Header("Scratch data, used if enemy waves are empty")] public int boardLevel;
	public int scratchSeed;

	#endregion

	private DevGameServiceCreator creator;

	public Image logo;
	private void Awake() {
		Application.targetFrameRate = 60;
		logo.gameObject.SetActive(true);

		creator = GetComponent<DevGameServiceCreator>();
		creator.CreateAssetFactory();
		GameService.AssetFactory.StartLoadMainAssets(OnMainAssetsLoaded);
	}

	private void OnMainAssetsLoaded() {
		BattleService.UnitSpawner.LoadPrefabs();
		BattleService.BattleController.LoadPrefabs();

		creator.CreateGameLogic();
		GameService.NotificationsManager.Init();
		GameService.GameState.isGameCreated = true;

		RunGame();
		GameService.SceneManager.sceneCover.UncoverScene();
		logo.DOFade(0, .5f);
		// This stops the fading logo from blocking clicks.
		logo.raycastTarget = false;
	}

	private void RunGame() {
		creator.CreateLandLogic();

		FillFakeData();

		GameService.SaveGameController.LoadGame();
		BattleService.BattleController.StartGame();
		GameService.GameState.isGameStarted = true;
	}

	private void FillFakeData() {
		GameService.LandsManager.activeLandIndex = (int) land;

		SetupPlayerUnits();
		SetupScratch();

		FindObjectOfType<BattleController>().IsInDevMode = true;
	}

	[Serializable]
	public struct PlayerUnit {
		public UnitID unitId;
		public int level;
	}

	private void SetupPlayerUnits() {
		// With no units set in the inspector, slots 0 to 2 get a knight, a shortbow archer and a
		// fire mage.
		if (playerUnits.IsNullOrEmpty()) {
			GameService.BattleSlotScratchVault.AddUnitToSlot(UnitID.KNIGHT, 0);
			GameService.BattleSlotScratchVault.AddUnitToSlot(UnitID.ARCHER_SHORTBOW, 1);
			GameService.BattleSlotScratchVault.AddUnitToSlot(UnitID.MAGE_FIRE, 2);
		} else {
			// The list index is the slot id. A NONE entry leaves its slot empty but still uses up
			// its index, so [KNIGHT, NONE, MAGE_FIRE] fills slots 0 and 2.
			for (var i = 0; i < playerUnits.Count; i++) {
				PlayerUnit unit = playerUnits[i];
				if (unit.unitId != UnitID.NONE) {
					// The level is written onto the vault's unit before the unit is placed in its
					// slot.
					GameService.UnitVault.GetUnit(unit.unitId).level = unit.level;
					GameService.BattleSlotScratchVault.AddUnitToSlot(unit.unitId, i);
				}
			}
		}
	}

	private void SetupScratch() {
		ScratchRandom.Init();
	}

}
