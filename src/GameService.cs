/*
 * Static registry through which the game's systems reach each other. GameBootstrap fills it in
 * stages: AssetFactory in Awake, SceneManager and AudioManager in Start, and the other managers
 * and vaults only after the main assets load. Those later entries read null before then.
 * BattleChestSpawner is replaced each time land logic is created.
 */
using UnityEngine;

public static class GameService {
	public static GameConfig              GameConfig                  { get; set; }
	public static Vault                   Vault                       { get; set; }
	public static PremiumCurrencyVault    PremiumCurrencyVault        { get; set; }
	public static ExperienceVault         ExperienceVault             { get; set; }
	public static BattleSlotVault         BattleSlotScratchVault      { get; set; }
	/// <summary>
	/// GameState, GameStats, Translations and NotificationsManager are created when the class is
	/// first used, so they exist before bootstrap assigns anything.
	/// </summary>
	public static GameState GameState = new GameState();
	public static GameStats GameStats = new GameStats();

	public static GameSceneManager     SceneManager   { get; set; }
	public static LandsManager LandsManager { get; set; }
	public static SaveGameController      SaveGameController { get; set; }
	public static ProductionController    ProductionController { get; set; }
	public static ProductionCoefficientManager BattleBonusesManager { get; set; }
	/// <summary>
	/// Unlike its neighbours this is a plain field, not a property; CreateWheelOfFortuneManager
	/// assigns it.
	/// </summary>
	public static WheelOfFortuneManager WheelOfFortuneManager;
	public static BonusPeriodsManager BonusPeriodsManager { get; set; }
	
	public static PopupsManager PopupsManager { get; set; }

	public static AssetFactory AssetFactory { get; set; }
	
	public static UnitVault UnitVault { get; set; }

	public static BattlesManager          BattlesManager        { get; set; }
	public static LevelRewardManager      LevelRewardManager       { get; set; }

	public static  AudioManager           AudioManager        { get; set; }
	public static QuestManager QuestManager { get; set; }
	public static CurrencyManager         CurrencyManager      { get; set; }
	public static ShopManager ShopManager { get; set; }
	public static LimitsTimer LimitsTimer { get; set; }
	
	public static Translations Translations = new Translations();
	
	public static UnitShopPriceManager UnitShopPriceManager {get; set;}

	
	public static AdsManager AdsManager { get; set; }
	public static UIEffectsManager UIEffectsManager { get; set; }

	public static BattleChestSpawner BattleChestSpawner { get; set; }
	public static DpsBonusController DpsBonusController { get; set; }
	
	public static PermanentBonusesManager PermanentBonusesManager {get; set;}
	public static AoeManager AoeManager { get; set; }
	
	/// <summary>
	/// Always an AndroidNotificationsManager; nothing here picks another implementation per
	/// platform.
	/// </summary>
	public static NotificationManager NotificationsManager = new AndroidNotificationsManager();
}
