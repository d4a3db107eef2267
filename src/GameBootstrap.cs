/*
 * Builds the game's managers in stages and publishes each one in GameService. Awake makes the
 * asset factory; Start creates the scene manager, audio, scene cover and SDK, then waits for the
 * cover to lift. The main asset load runs once, and its callback creates the game logic from the
 * "logic" bundle and marks the game as created. StartGame acts only after that flag is set: it
 * loads the save, applies offline progress and shows the current land. OnApplicationPause
 * schedules notifications while paused and grants offline progress on return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Telnoza.Game.SDK;
using UnityEngine;
using Velravex.LaunchGate;

public class GameBootstrap : VelravexBehaviour {
    public  GameObject         fpsDisplay;
    public GameObject managersContainer;
    public Transform popupsContainer;
    public Transform canvasContainer;

    public List<Transform> confettiContainers;

    public  GameObject         assetFactoryPrefab;
    public GameObject sceneCoverPrefab;
    public GameObject gameSceneManagerPrefab;
    public GameObject audioManagerPrefab;
    public EncourageConfig encourageConfig;
    public string wxAppId, wxAppName, wxAppGroup;
    

    /// <summary>
    /// The asset factory is created here, before any Start runs, because every
    /// InstantiateFromBundle call reads its assets through it.
    /// </summary>
    void Awake() {
	    Screen.sleepTimeout = SleepTimeout.NeverSleep;
        CreateAssetFactory();
        // The privacy policy is accepted only when "launch_gate_confirmed" holds a positive value.
        // PlayerPrefs.GetInt returns 0 for a missing key, so without that key nothing is accepted.
        LaunchGateService.RegisterForLaunchGateDoneEvent(() => { if (PlayerPrefs.GetInt("launch_gate_confirmed") > 0) TelnozaGameSDK.AcceptPrivacyPolicy(); });
    }

    void CreateAssetFactory() {
        GameService.AssetFactory = InstantiateSame(assetFactoryPrefab).GetComponent<AssetFactory>();
    }


    /// <summary>
    /// The scene manager must exist before CreateSceneCover, which wires the cover into it. The
    /// cover must exist before the onUncovered subscription on the last line.
    /// </summary>
    public void Start() {
        CreateSceneManager();
        CreateAudioManager();
        CreateSceneCover();
        ShowTitle();
        InitTelnozaSDK();
        GameService.SceneManager.sceneCover.onUncovered += new SceneCover.OnUncoveredAction(StartLoadMainAssets);
    }

    void InitTelnozaSDK() {
        var config = new TelnozaGameConfig.Builder();
        // Debug mode follows the static GameConfig.isDevBuild, which can be read before any
        // GameConfig instance exists.
        config.SetDebug(GameConfig.isDevBuild);
        config.SetDelayInit(true);
        config.SetEncourageConfig(encourageConfig);
        config.SetAccountConfig(new AccountConfig(wxAppId, wxAppName, wxAppGroup));
        TelnozaGameSDK.Init(config.Build());
    }

    void CreateSceneManager() {
        GameService.SceneManager = InstantiateSame(gameSceneManagerPrefab, managersContainer.transform).GetComponent<GameSceneManager>();
    }
    
    void CreateAudioManager() {
        GameService.AudioManager = InstantiateSame(audioManagerPrefab, managersContainer.transform).GetComponent<AudioManager>();
    }
    

    void CreateSceneCover() {
        var sceneCover = InstantiateSame(sceneCoverPrefab, canvasContainer).GetComponent<SceneCover>();
        sceneCover.onCovered += new SceneCover.OnCoveredAction(GameService.SceneManager.OnSceneCoveredAction);
        GameService.SceneManager.sceneCover = sceneCover;
    }

    void ShowTitle() {
        GameService.SceneManager.ShowTitle();
    }

    void StartLoadMainAssets() {
        // Unsubscribes itself first so later uncovers do not start the main asset load again.
        // Removing a new delegate for the same method matches the one added in Start.
        GameService.SceneManager.sceneCover.onUncovered -= new SceneCover.OnUncoveredAction(StartLoadMainAssets);
        GameService.AssetFactory.StartLoadMainAssets( OnMainAssetsLoaded );    
    }
    
    /// <summary>
    /// isGameCreated is set last, so StartGame stays a no-op until every step above has run.
    /// </summary>
    void OnMainAssetsLoaded() {
        CreateGameLogic();
	    GameService.NotificationsManager.Init();
        GameService.AudioManager.PlayMusic("title");
        GameService.GameState.isGameCreated = true;
    }

    /// <summary>
    /// GameConfig is created first, so it is in GameService before any other logic manager is
    /// instantiated.
    /// </summary>
    void CreateGameLogic() {
        CreateConfig();
		CreateBonusesManagers();
        CreateSaveGameController();
        CreatePopupsManager();
        CreateLandManager();
        CreateCurrencyManager();
        CreateBattlesManager();
        CreateAdsManager();
	    CreateQuestManager();
	    CreateVaults();
	    CreateProductionController();
	    CreateBonusManager();
	    CreateExperienceRewardManager();
	    CreateUnitShopPriceManager();
	    CreateShopManager();
	    CreateUIEffectsManager();
	    CreateAoeManager();
		CreateBonusPeriodsManager();
		CreateAdsTimer();
		CreateWheelOfFortuneManager();
    }
    

	void CreateBonusesManagers() {
		GameService.BattleBonusesManager = new ProductionMultipliersManager();
	}

	void CreateAoeManager() {
		GameService.AoeManager = InstantiateFromBundle(popupsContainer, "Aoe Manager").GetComponent<AoeManager>();
	}

	void CreateUnitShopPriceManager() {
		GameService.UnitShopPriceManager = InstantiateFromBundle(popupsContainer, "Unit Shop Price Manager").GetComponent<UnitShopPriceManager>();
	}

	void CreateShopManager() {
		GameService.ShopManager = InstantiateFromBundle(transform, "Shop Manager").GetComponent<ShopManager>();
	}

	void CreateUIEffectsManager() {
		GameService.UIEffectsManager = InstantiateFromBundle(transform, "UI Effects Manager").GetComponent<UIEffectsManager>();
		GameService.UIEffectsManager.Init(confettiContainers);
	}

	void CreateBonusPeriodsManager() {
		GameService.BonusPeriodsManager = InstantiateFromBundle(transform, "BonusPeriodsManager").GetComponent<BonusPeriodsManager>();
	}

	void CreateAdsTimer() {
		GameService.LimitsTimer = InstantiateFromBundle(transform, "Ads Limit Timer").GetComponent<LimitsTimer>();
	}

	void CreateWheelOfFortuneManager() {
		GameService.WheelOfFortuneManager = InstantiateFromBundle(transform, "Wheel Of Fortune Manager").GetComponent<WheelOfFortuneManager>();
	}

	void CreateQuestManager() {
	    GameService.QuestManager = InstantiateFromBundle(managersContainer.transform, "Quest Manager").GetComponent<QuestManager>();
	}

	void CreateAdsManager() {
	    GameService.AdsManager = InstantiateFromBundle(popupsContainer, "Ads Manager").GetComponent<AdsManager>();
	}

	void CreateCurrencyManager() {
        GameService.CurrencyManager = InstantiateFromBundle(transform, "Currency Manager").GetComponent<CurrencyManager>();
	}

	void CreateProductionController() {
	    GameService.ProductionController = InstantiateFromBundle(managersContainer.transform, "Production Controller").GetComponent<ProductionController>();
	}

	void CreateBonusManager() {
	    GameService.DpsBonusController = InstantiateFromBundle(managersContainer.transform, "Dps Bonus Controller").GetComponent<DpsBonusController>();
		GameService.PermanentBonusesManager = InstantiateFromBundle(managersContainer.transform, "Permanent Bonuses Manager").GetComponent<PermanentBonusesManager>();
	}

    void CreateConfig() {
        GameService.GameConfig = InstantiateFromBundle(transform, "Game Config").GetComponent<GameConfig>();
    }
    
    void CreateSaveGameController() {
        GameService.SaveGameController = InstantiateFromBundle(managersContainer.transform, "Save Game Controller").GetComponent<SaveGameController>();
    }

    void CreatePopupsManager() {
        GameService.PopupsManager = InstantiateFromBundle(popupsContainer, "Popups Manager").GetComponent<PopupsManager>();
    }

    void CreateLandManager() {
        GameService.LandsManager = InstantiateFromBundle(managersContainer.transform, "Lands Manager").GetComponent<LandsManager>();

    }

	/// <summary>
	/// Does nothing until the main assets are loaded and the logic exists; otherwise it starts
	/// RunGame as a coroutine on this object.
	/// </summary>
	public void StartGame(bool forceShowIntro = false) {
        if (GameService.GameState.isGameCreated) {
	        StartCoroutine(RunGame(forceShowIntro));
        }
    }

    IEnumerator RunGame(bool forceShowIntro = false) {
	    TimedDebug.Log("RunGame");
	    GameService.SaveGameController.isLoaded = false;
	    GameService.SceneManager.isSceneLoaded  = false;
	    var lastLand = GameService.SaveGameController.GetActiveLand();
	    // The intro is shown when forced or when the save has no active land. A save with no land
	    // then starts in the tutorial land.
	    if (forceShowIntro || lastLand == Land.NONE) InstantiateFromBundle(canvasContainer, "Intro");
	    if (lastLand == Land.NONE) lastLand = Land.LAND_TUTORIAL;
	    CreateLandLogic(lastLand);
	    // Waits one frame, so objects instantiated above run their Start before the save is
	    // loaded.
	    yield return null;
	    GameService.SaveGameController.LoadGame();
	    TimedDebug.Log("Game loaded");
	    var elapsedTime = GameService.SaveGameController.GetTimeSinceLastSave();
	    // Offline progress comes from the save: production from the last save timestamp, and chest
	    // spawns from the time since that save.
	    GameService.ProductionController.HandleOfflineProduction(GameService.SaveGameController.lastSaveTimestamp);
	    GameService.BattleChestSpawner.HandleOfflineChestsSpawn(elapsedTime);
	    GameService.GameState.isGameStarted = true;
	    GameService.NotificationsManager.CancelAllNotifications();

	    var savedVersion = GameService.SaveGameController.GetLastSavedGlobalSnapshot()?.version;
	    // FixSlots runs only for a save of version 0. With no snapshot the version is null, both
	    // lifted comparisons are false and nothing runs.
	    if (savedVersion < GameConfig.SAVE_VERSION && savedVersion == 0) {
		    GameService.BattleSlotScratchVault.FixSlots();
	    }
	    GameService.SceneManager.ShowCurrentLandScene();
	    
    }

    public void CreateLandLogic(Land land) {
       // On the first RunGame isGameStarted is still false, so nothing is destroyed. On later
       // calls the old chest spawner is destroyed before a new one replaces it in GameService.
       if ( GameService.GameState.isGameStarted )
           Destroy( GameService.BattleChestSpawner.gameObject );
        CreateBattleChestSpawner();
    }

   

    void CreateBattlesManager() {
        GameService.BattlesManager = InstantiateFromBundle(managersContainer.transform, "Battles Manager").GetComponent<BattlesManager>();
    }

    void CreateBattleChestSpawner() {
        GameService.BattleChestSpawner = InstantiateFromBundle(transform, "Battle Chest Spawner").GetComponent<BattleChestSpawner>();
    }

    void CreateExperienceRewardManager() {
        GameService.LevelRewardManager = InstantiateFromBundle(managersContainer.transform, "Level Reward Manager").GetComponent<LevelRewardManager>();
    }

    void CreateVaults() {
        GameService.Vault = new Vault();
        GameService.PremiumCurrencyVault = new PremiumCurrencyVault();
        GameService.BattleSlotScratchVault = new BattleSlotVault();
	    GameService.UnitVault              = InstantiateFromBundle(transform, "Unit Vault").GetComponent<UnitVault>();
        GameService.ExperienceVault = InstantiateFromBundle(transform, "Experience Vault").GetComponent<ExperienceVault>();

    }

    /// <summary>
    /// Fetches assetName from bundleName, "logic" by default, through the asset factory and
    /// instantiates it under t.
    /// </summary>
    GameObject InstantiateFromBundle(Transform t, string assetName, string bundleName = "logic") {
        return InstantiateSame(GameService.AssetFactory.GetAsset(bundleName, assetName), t);        
    }

	/// <summary>
	/// Time the app was last paused. It is null until the first pause after the game started, so a
	/// resume with no recorded pause grants nothing.
	/// </summary>
	private DateTime? pauseTime;
	private void OnApplicationPause(bool pause) {
		if (GameService.GameState.isGameStarted) {
			if (pause) {
				// On pause: schedule a notification for when maxOfflineTime seconds have passed,
				// one for when the timed DPS bonus runs out if that bonus is active, and three
				// reminders with indices 0 to 2.
				pauseTime = DateTime.Now;
				GameService.NotificationsManager.RegisterNotification(Notification.CreateMaxOfflineTimeNotification(pauseTime.Value.AddSeconds(GameService.GameConfig.maxOfflineTime)));
				if (GameService.DpsBonusController.IsTimedBonusActive())
					GameService.NotificationsManager.RegisterNotification(Notification.CreateAdTimerNotification(pauseTime.Value.AddSeconds(GameService.DpsBonusController.GetTimedBonusSecondsRemaining())));
				for (int i = 0; i < 3; i++) GameService.NotificationsManager.RegisterNotification(Notification.CreateReminderNotification(pauseTime, i));
			} else if (pauseTime != null) {
				// On resume, pending notifications are cancelled. Offline progress is granted only
				// if the pause lasted at least minOfflineProductionTime seconds and no ad is
				// showing. With a minimum of 60, a 90 s pause grants it and a 30 s pause does not.
				GameService.NotificationsManager.CancelAllNotifications();
				var elapsedTimeSeconds = (DateTime.Now - pauseTime.Value).TotalSeconds;
				if (elapsedTimeSeconds >= GameService.GameConfig.minOfflineProductionTime &&
				    !GameService.AdsManager.IsShowingAd) {
					GameService.BattleChestSpawner.HandleOfflineChestsSpawn((float)elapsedTimeSeconds);
					GameService.ProductionController.HandleOfflineProduction(pauseTime.Value);
				}
			}
		}
	}
}
