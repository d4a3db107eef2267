/*
 * Holds the game's tuning values, set on a prefab and created from the "Game Config" asset of the
 * logic bundle. Other code reads them through GameService.GameConfig, and the Header attributes
 * only group the fields in the Unity Inspector.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfig : MonoBehaviour {
    public static string ADMOB_KEY = "";
    /// <summary>
    /// RunGame fixes battle slots for saves whose version is 0, so the fix runs only while this
    /// value stays above 0.
    /// </summary>
    public static int    SAVE_VERSION = 1;
    /// <summary>
    /// Static so it can be read before the config instance is created; GameBootstrap passes it to
    /// the SDK as the debug flag.
    /// </summary>
    public static bool isDevBuild = false;
    /// <summary>
    /// Evaluates to 0.5625. Being const, its value is compiled into the code that reads it.
    /// </summary>
    public const float TALL_SCREEN_RATIO_LIMIT = 9f / 16f;

    /// <summary>
    /// Translations are initialised only when this object's Start runs, not when it is
    /// instantiated.
    /// </summary>
    private void Start() {
	    translations.Init();
    }

    [Header("Tutorial")]
    public int   tutorialChestTimerClicks;
    public float numberOfTimesToUseQuickTime;

    public float timeBetweenMergeHint;

    public int maxUnitLevelForMergeHint;
    public int unitLevelNotificationTreshhold;

    [Header("Kingdom")]
    public int   maxKingdomLevel;
    public int   kingdomLevelExpBase;
    public float kingdomLevelFactor;
    public int premiumCurrencyPerLevelUp;
    /// <summary>
    /// Read as seconds: on pause, a notification is scheduled this many seconds after the pause
    /// time.
    /// </summary>
    public float maxOfflineTime;
    /// <summary>
    /// Also seconds: a resume after a shorter pause grants no offline production or chests.
    /// </summary>
    public float minOfflineProductionTime;
    public float offlineEarningPercent;
    public int chestsMaxQueueCount;

    [Header("Battle")]
    public int   concurrentWavesSize;
    public float chanceToDoubleWave;
    public int   enemiesInWave;
    public GameObject floatingTextIncome;
    public float battleUnitRespawnDelaySeconds;
    public float battleDamageTime;
    public Color battleDamageColor;
    public int  totalNumberOfSlots;
    public int  numberOfPremiumSlots;
    public float basePremiumSlotCost;
    public int unlockedSlots;
    public GameObject deathCoinParticles;
    public GameObject bossSpawnParticle;

    [Header("AoE Spell")]
    public int    aoeTimeDelaySeconds;
    public double aoeDpsMultiplier;
    public float aoeSecondsToSpawn;
    public int minAoeSpellMinKingdomLvl;

    [Header("Boss")]
    public int   numberOfBattlesPerBoss;
    public int   numberOfEnemiesToFightBoss;
    public float bossHpFactor;
    public double  baseBossHp;
    public int   bossLevelToSwitchHPFormula;
    public double  endgameBaseBossHp;
    public float endgameBossHpFactor;
    public int   battleAdditionalSeconds;
    public int battleMaxDurationSeconds;
    public int bossIncomeMultiplier;
    public int   extendBossTimerCost;
    public int   doubleBossRewardCost;

    [Header("Unit Shop Lock & Premium Stuff")]
    public int notBuyableUnitsOffset;
    public int secondLevelUnlockLevel;
    public int minLevelToBuyPremium;
    public int minLevelToBuyTwoPremiums;
    public int normalChestUnitMinLevelOffset;
    public int normalChestUnitMaxLevelOffset;
    public float normalChestUnitMinLevelCoeff;
    public float normalChestUnitMaxLevelCoeff;
    public int normalChestLevelToChangeCoeffToOffset;
    public float   onboardingChestSpawnTime;
    public float   normalChestSpawnFreq;
    public float premiumChestSpawnFreq;
    public int   premiumChestMinTier;
    public int premiumChestUnitLevelBonus;
    public int premiumChestAdUnitLevelBonus;
    public int   premiumChestAdLimit;
    public float chestTimerSpeedUpSeconds;
    public float speedUpCooldownTime;
    public int AdsCooldownHours;


    [Header("Bonuses")]
    public float timedDpsBonus;
    public int   timedDpsBonusAdMinutes;
    public int   timedDpsBonusGemsMinutes;
    public int   maxTimedDpsBonusMinutes;
    public int   gemsTimedBonusCost;
    public int timedBonusRewardsCooldownHours;
    public List<TimedBonusRewards> timedBonusRewards;
    public List<PermanentBonusData> permanentBonuses;
    
    [Header("IAP")]
    public int dailyItemCooldownHours;

    [Header("QTE")]
    public int                          quickTimeEventsShowTimeSeconds;
    public float                        quickTimeEventsIntervalSeconds;
    public float qteClickedIntervalSeconds;
    public int                          qteDailyLimit;
    public int                          qteSessionLimit;
    public int                          qteCooldownHours;
    public int                          qteEarningMultiplierRewardSeconds;
    public List<RandomRewardItemModel> qteRewards;

    [Header("Fortune Wheel")]
    public int premiumCurrencySpinCost;
    public int maxNumberOfAdSpins;
    public double wheelOfFortuneResetCooldownSeconds;
    public int wheelEarningMultiplierRewardSeconds;
    
    [Header("Graphic is made for 8 items")]
    public List<RandomRewardItemModel> fortuneWheelRewards;
    

    [Header("Notifications")]
    public float scratchMinTimeToNextMoveNotificationSeconds;
    public List<Notification> notifications;

    [Header("Translations")] public ConfigTranslations translations;

    [Header("Highlight colour")]
    public string textDarkHilightColorHash = "FE8200";

    public string textHilightColorHash = "FFF197";

    [Header("Can't afford colour")]
    public string textRedColorHash = "F07100";
}
