/*
 * Builds the game's service singletons on GameService for a development scene, mostly by
 * instantiating named prefabs from the "logic" asset bundle. CreateAssetFactory must run first,
 * and its assets must be loaded before CreateGameLogic or CreateLandLogic, because
 * InstantiateFromBundle fetches every other prefab through the factory. Objects go under this
 * transform, except the scene cover and the popups manager, which go under the UI canvas.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DevGameServiceCreator : VelravexBehaviour {

	public GameObject assetFactoryPrefab;
	public GameObject audioManagerPrefab;

	public GameObject gameSceneManagerPrefab;
	public GameObject sceneCoverPrefab;
	public Transform canvas;

	public void CreateAssetFactory() {
		// The factory comes from a direct prefab reference, since no factory exists yet to load it
		// from a bundle.
		GameService.AssetFactory = InstantiateSame(assetFactoryPrefab).GetComponent<AssetFactory>();
	}

	/// <summary>
	/// Like the factory, the audio manager uses a direct prefab reference rather than the bundle.
	/// </summary>
	private void CreateAudioManager() {
		GameService.AudioManager = InstantiateSame(audioManagerPrefab, transform).GetComponent<AudioManager>();
	}

	#region Logic

	public void CreateGameLogic() {
		// The scene manager must exist before the scene cover, because the cover subscribes to it
		// and registers itself on it.
		CreateSceneManager();
		CreateSceneCover();
		CreateConfig();
		CreateSaveGameController();
		CreatePopupsManager();
		CreateLandManager();
		CreateAudioManager();
		CreateCurrencyManager();
		CreateExperienceRewardManager();
	}

	private void CreateSceneManager() {
		GameService.SceneManager = InstantiateFromBundle(transform, "Game Scene Manager").GetComponent<GameSceneManager>();
	}

	private void CreateSceneCover() {
		SceneCover cover = InstantiateFromBundle(canvas, "Scene Cover").GetComponent<SceneCover>();
		// The cover's onCovered event is routed to the scene manager's handler.
		cover.onCovered += GameService.SceneManager.OnSceneCoveredAction;
		GameService.SceneManager.sceneCover = cover;
	}

	private void CreateExperienceRewardManager() {
		GameService.LevelRewardManager = InstantiateFromBundle(transform,
			"Level Reward Manager").GetComponent<LevelRewardManager>();
	}

	private void CreateCurrencyManager() {
		GameService.CurrencyManager = InstantiateFromBundle(transform,
			"Currency Manager").GetComponent<CurrencyManager>();
	}

	private void CreateConfig() {
		GameService.GameConfig = InstantiateFromBundle(transform, "Game Config").GetComponent<GameConfig>();
	}

	private void CreateSaveGameController() {
		GameService.SaveGameController = InstantiateFromBundle(transform,
			"Save Game Controller").GetComponent<SaveGameController>();
	}

	private void CreatePopupsManager() {
		GameService.PopupsManager = InstantiateFromBundle(canvas,
			"Popups Manager").GetComponent<PopupsManager>();
	}

	private void CreateLandManager() {
		GameService.LandsManager = InstantiateFromBundle(transform,
			"Lands Manager").GetComponent<LandsManager>();
	}

	#endregion

	#region LandLogic

	public void CreateLandLogic() {
		CreateAdsManager();
		CreateVaults();
		CreateBattlesManager();
	}

	private void CreateAdsManager() {
		GameService.AdsManager = InstantiateFromBundle(transform,
			"Ads Manager").GetComponent<AdsManager>();
	}

	private void CreateBattlesManager() {
		// The chest spawner created here supplies the min and max chest levels that chest cards
		// roll between.
		GameService.BattlesManager = InstantiateFromBundle(transform, "Battles Manager").GetComponent<BattlesManager>();
		GameService.BattleChestSpawner = InstantiateFromBundle(transform, "Battle Chest Spawner").GetComponent<BattleChestSpawner>();
	}

	private void CreateVaults() {
		// These three vaults are plain objects, while the unit and experience vaults are prefabs
		// from the bundle.
		GameService.Vault = new Vault();
		GameService.PremiumCurrencyVault = new PremiumCurrencyVault();
		GameService.BattleSlotScratchVault = new BattleSlotVault();

		GameService.UnitVault = InstantiateFromBundle(transform, "Unit Vault").GetComponent<UnitVault>();
		GameService.ExperienceVault = InstantiateFromBundle(transform, "Experience Vault").GetComponent<ExperienceVault>();
	}


	#endregion

	/// <summary>
	/// The bundle name defaults to "logic", and every call in this class relies on that default.
	/// </summary>
	private GameObject InstantiateFromBundle(Transform t, string assetName, string bundleName = "logic") {
		return InstantiateSame(GameService.AssetFactory.GetAsset(bundleName, assetName), t);
	}
}
