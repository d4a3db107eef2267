/*
 * Drives a battle scene: it clears old enemies, spawns a random terrain, rescans the pathfinding
 * graph, respawns slot units marked as spawned outside boss fights, and builds the battle UI.
 * Every enemy death pays income. A boss fight also runs a countdown in Update that ends in Win
 * once the boss is dead, or in Lose when time runs out. The area spell scatters pooled projectiles
 * over the target area, damages every enemy once, then shakes the camera. IsPlaying, IsBossFight
 * and BattleTimeRemaining are shared flags that the start, continue, win and lose paths set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Ez.Pooly;
using Pathfinding;
using QuickEngine.Extensions;
using UnityEngine.Serialization;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class BattleController : VelravexBehaviour {
    /// <summary>
    /// Holds the payout of the most recent enemy death; Win shows it, and the reward button pays it
    /// again bossIncomeMultiplier times.
    /// </summary>
    private double income;

    private const float AOE_SPELL_PROJECTILE_INTERVAL = 0.1f;
    private const float AOE_SPELL_CAMERA_SHAKE_TIME = 0.75f;
    /// <summary>
    /// Invoked when the area spell's camera shake finishes; BattleCamera subscribes to it to move
    /// the camera back.
    /// </summary>
    public Action onCameraShakeCompleted;

    public Transform battleUIContainer;
    public GameObject logPopupPrefab;
    private GameObject heroDamageParticlesPrefab;
    private GameObject heroLightingParticlesPrefab;
    private GameObject healParticlesPrefab;
    
    [HideInInspector] public BattleUI battleUI;
    public BattleUnitsBar unitsBar;

    public Transform terrainContainer;
    public AstarPath astartPath;
    public Collider2D unitSpawnArea;
    public Collider2D spellSpawnArea;
    public Collider2D unitsTargetArea;

    [Serializable]
    public struct LandUnitDef {
        public EnemyUnitID unitId;
        public int minBattleNumber;
    }

    public bool IsInDevMode { get; set; }
    public bool IsBossFight { get; set; }

    public float BattleTimeRemaining { get; private set; }
    public BattleWaveConfigurator WaveConfig { get; private set; }
    public int WaveNumber { get; private set; }
    public bool IsPlaying { get; private set; }
    public bool BattleEnded { get; private set; }
    public bool IsBattleWon { get; private set; }

    public void LoadPrefabs() {
        healParticlesPrefab = GameService.AssetFactory.GetAsset("battle", "HealBig");
        heroDamageParticlesPrefab = GameService.AssetFactory.GetAsset("battle", "SwordHitRed");
        heroLightingParticlesPrefab = GameService.AssetFactory.GetAsset("battle", "LightningStrikeTall");
    }

    /// <summary>
    /// In dev mode nothing starts here, and the public StartGame must be called to begin the
    /// battle.
    /// </summary>
    void Start() {
        if (!IsInDevMode) {
            StartGame();
        }
    }

    public void StartGame() {
        GameService.AudioManager.StopMusic();
        SetupBattle();
        // StartBattle runs before CreateUI, and CreateUI assigns battleUI, which RefreshBattle,
        // Win and Lose depend on.
        StartBattle();
        CreateUI();
        
        AnalyticsManager.TrackOnboarding(EventName.FIRST_RUN);
    }

    private void SetupBattle() {
        ScratchRandom.Init();
    }
    
    private void StartBattle() {
        // Enemies are destroyed and the list is cleared before a new terrain replaces the old one.
        BattleService.UnitSpawner.SpawnedEnemies.ForEach(e => {
            Destroy(e.gameObject);
        });
        BattleService.UnitSpawner.SpawnedEnemies.Clear();

        CreateBattle();
        HideUnitSpawnArea();
        HideSpellSpawnArea();

        // Slot units marked as spawned are recreated only outside boss fights.
        if (!IsBossFight) {
            SpawnUsedUnits();
        }

        StartSpawning();
    }

    /// <summary>
    /// Clears the enemies and restarts spawning on the existing terrain, without rebuilding the
    /// terrain or the UI.
    /// </summary>
    public void RefreshBattle() {
        BattleService.UnitSpawner.SpawnedEnemies.ForEach(e => {
            Destroy(e.gameObject);
        });
        BattleService.UnitSpawner.SpawnedEnemies.Clear();
        
        battleUI.bossButton.RefreshBossImage();
        HideUnitSpawnArea();
        HideSpellSpawnArea();

        StartSpawning();
    }

    private void ContinueBossFight() {
        StartSpawning();
    }

    private void SpawnUsedUnits() {
        foreach (BattleSlot usedSlot in GameService.BattlesManager.GetCurrentSlotVault().slots) {
            if (usedSlot.HasUnit() && usedSlot.isSpawned) {
                // Places each unit at a random point within a unit circle around the default
                // player spawn point.
                Vector3 position = (Vector3) Random.insideUnitCircle + BattleService.UnitSpawner.playerSpawnDefaultPosition.position;
                SpawnPlayerUnit(usedSlot.unitId, position, usedSlot.slotId);
            }
        }
    }

    /// <summary>
    /// Maps a particle kind to its loaded prefab and parents the instance under the given
    /// transform; an unmapped kind or an unloaded prefab logs a message and returns null, so
    /// LoadPrefabs must run first.
    /// </summary>
    public GameObject SpawnBattleParticle(BattleParticle particle, Transform transform) {
        GameObject particlePrefab = null;
        switch (particle) {
            case BattleParticle.HEAL:
                particlePrefab = healParticlesPrefab;
                break;
            
            case BattleParticle.HERO_DAMAGE:
                particlePrefab = heroDamageParticlesPrefab;
                break;

            case BattleParticle.HERO_LIGHTING:
                particlePrefab = heroLightingParticlesPrefab;
                break;
        }
        if (particlePrefab != null) {
            return Instantiate(particlePrefab, transform);
        } else {
            Debug.Log("No particle for " + particle);
            return null;
        }
    }

    private void CreateBattle() {
        BattleEnded = false;
        IsBattleWon = false;

        // The wave configurator is created before the terrain because its random source picks the
        // terrain prefab.
        WaveConfig = BattleWaveConfigurator.Create();
        BattleTerrain terrain = SpawnRandomTerrain();
        BattleService.UnitSpawner.Init(terrain);

        // Rescans the A* graph so that pathfinding matches the newly spawned terrain.
        astartPath.Scan(null);

        if (IsBossFight) {
            BattleService.UnitSpawner.SpawnBoss();
            AnalyticsManager.TrackOnboarding(EventName.FIRST_BOSS_FIGHT);
        }
    }

    private BattleTerrain SpawnRandomTerrain() {
        terrainContainer.RemoveAllChildren();

        List<GameObject> availableTerrains = GameService.LandsManager.ActiveLand.battleTerrains;
        var randomPrefab = WaveConfig.Random.ArrayElement(availableTerrains);
        return Instantiate(randomPrefab, terrainContainer).GetComponent<BattleTerrain>();
    }

    private void CreateUI() {
        var battleUIPrefab = GameService.AssetFactory.GetAsset("battle", "Battle UI");
        this.battleUI = InstantiateSame(battleUIPrefab, battleUIContainer).GetComponent<BattleUI>();
        unitsBar = this.battleUI.unitsBar;
        
        this.battleUI.shop.CreateUnitShop();
        
        List<BattleSlot> slots = GameService.BattlesManager.GetCurrentSlotVault().slots;
        // When no slot is filled, slot 0 gets a common chest and the chest timer is shortened;
        // otherwise each filled slot is shown in the units bar.
        if (slots.TrueForAll(s => s.IsEmpty())) {
            GameService.BattlesManager.GetCurrentSlotVault().AddChestToSlot(0, ChestType.COMMON);
            GameService.BattleChestSpawner.ShortenCommonChestTimer();
        } else {
            foreach (BattleSlot usedSlot in slots) {
                if (!usedSlot.IsEmpty()) {
                    unitsBar.OnItemAdded(usedSlot, false);
                }
            }
        }
    }

    private void Update() {
        // The countdown and result checks run only during a boss fight that is playing; the win
        // check comes first, so a boss killed on the last frame still counts as a win.
        if (IsPlaying && IsBossFight) {
            BattleTimeRemaining -= Time.deltaTime;
            if (IsWinCondition()) {
                Win();
            } else if (BattleTimeRemaining <= 0) {
                Lose();
            }
        }
    }

    private bool IsWinCondition() {
        return IsPlaying && !BattleService.UnitSpawner.IsEnemyBossAlive;
    }

    public void ShowLog() {
        GameService.PopupsManager.InstantiatePopup<LogPopup>(logPopupPrefab);
    }
    
    public void SpawnAoeSpell(GameObject spellPrefab) {
        StartCoroutine(SpawnProjectile(spellPrefab));
    }
    
    /// <summary>
    /// Spawns one pooled projectile at a random point every 0.1 s until aoeSecondsToSpawn is used
    /// up, so 1 second gives roughly ten projectiles; the shake and the damage start only after the
    /// loop ends.
    /// </summary>
    private IEnumerator SpawnProjectile(GameObject spellPrefab) {
        float time = GameService.GameConfig.aoeSecondsToSpawn;
        
        while (time > 0) {
            Vector3 rndPos = GetRandomPos();
           
            Transform spell = Pooly.Spawn(spellPrefab.transform, rndPos, Quaternion.identity);
            spell.position = rndPos;
            
            time -= AOE_SPELL_PROJECTILE_INTERVAL;
            yield return new WaitForSeconds(AOE_SPELL_PROJECTILE_INTERVAL);
        }

        // The shake lasts the spawn time plus 0.75 s at strength 0.75, and when it completes it
        // fires the event and despawns all clones of the manager's projectile prefab.
        Camera.main.DOShakePosition(GameService.GameConfig.aoeSecondsToSpawn + AOE_SPELL_CAMERA_SHAKE_TIME, AOE_SPELL_CAMERA_SHAKE_TIME, 15, 90f, true)
        .OnComplete(() => {
            onCameraShakeCompleted?.Invoke();
            DespawnAoESpell();
        });

        DoAoeSpellDamage();
    }

    private void DoAoeSpellDamage() {
        // Damage is the slot units' DPS times the configured multiplier times the bonus, applied
        // once to each enemy.
        var damage = GameService.BattleSlotScratchVault.GetUnitsDps() * GameService.GameConfig.aoeDpsMultiplier * GameService.AoeManager.aoeBonusDamage;
        // Iterates over a copy so that changes to the spawner's list during damage do not disturb
        // the loop.
        List<BattleTarget> currentEnemies = new List<BattleTarget>(BattleService.UnitSpawner.SpawnedEnemies);
        if (!currentEnemies.IsNullOrEmpty()) {
            currentEnemies.ForEach(e => e.TakeDamage(damage));
        }
    }

    private Vector3 GetRandomPos() {
        float posX = Random.Range(unitsTargetArea.bounds.min.x, unitsTargetArea.bounds.max.x);
       
        float posY = Random.Range(unitsTargetArea.bounds.min.y, unitsTargetArea.bounds.max.y);
        return new Vector3(posX, posY, 0);
    }

    private void DespawnAoESpell() { 
        Pooly.DespawnAllClonesOfPrefab(GameService.AoeManager.aoeProjectile.transform);
    }

    public void KillAllEnemyUnits() {
        // Loops on the list count, so it depends on KillInstantly removing the first enemy from
        // the list.
        while (BattleService.UnitSpawner.SpawnedEnemies.Count > 0) {
            BattleService.UnitSpawner.SpawnedEnemies[0].KillInstantly();
        }
    }

    private void StartSpawning() {
        GameService.AudioManager.PlayMusic("battle");
        IsPlaying = true;
    }

    public void OnUnitDie(BattleAI unit) {
        OnEnemyDie(unit);
    }

    private void OnEnemyDie(BattleAI unit) {
        BattleService.UnitSpawner.EnemyUnitDie(unit);

        // Income is max HP plus the absolute remaining HP, times the earnings multiplier; for
        // example, max 100, HP -20 and multiplier 2 give (100 + 20) × 2 = 240.
        income = (unit.stats.maxHp + Math.Abs(unit.stats.hp)) * (float)GameService.BattleBonusesManager.GetMultiplier(BonusTarget.EARNINGS);

        unit.SpawnText(GameService.GameConfig.floatingTextIncome, NumberFormatter.FormatNumber(income));
        
        GameService.Vault.Add(income);
    }

    public void Win() {
        TimedDebug.Log("Battle won");
        IsBossFight = false;
        IsPlaying = false;
        IsBattleWon = true;

        // Tracking runs before UnlockNextBoss and counts this attempt, so two earlier losses
        // report attempt 3; the counters then reset for the next boss.
        GameService.BattlesManager.bossesBeatenCounter++;
        TrackBattleResult(true, GameService.BattlesManager.GetNextBossLevel() - 1, GameService.BattlesManager.bossAttempts + 1);
        GameService.BattlesManager.bossAttempts = 0;
        GameService.BattlesManager.enemiesBeatenCounter = 0;
        GameService.LandsManager.UnlockNextBoss();
        
        battleUI.ShowResultScreen(income);
    }
    
    public void OnWonScreenCloseClicked() {
        GameService.LandsManager.ShowNextLandUnlock();
    }

    public void OnWonScreenRewardClicked() {
        for (int i = 0; i < GameService.GameConfig.bossIncomeMultiplier; i++) {
            GameService.Vault.Add(income);
        }
        
        OnWonScreenCloseClicked();
    }

    public void Lose() {
        TimedDebug.Log("Battle lost");
        IsPlaying = false;
        IsBossFight = false;
        BattleEnded = false;
        IsBattleWon = false;

        // The attempt count grows with each loss and resets only on a win, while
        // enemiesBeatenCounter resets so that CanStartBossFight needs a new run of kills.
        GameService.BattlesManager.bossAttempts++;
        TrackBattleResult(false, GameService.BattlesManager.GetNextBossLevel(), GameService.BattlesManager.bossAttempts);
        GameService.BattlesManager.enemiesBeatenCounter = 0;
        battleUI.ShowResultScreen(0);
    }

    public void OnLostScreenCloseClicked() {
        RefreshBattle();
    }

    /// <summary>
    /// Resumes the lost boss fight with battleAdditionalSeconds on the clock, on the same terrain
    /// and with the enemies still present.
    /// </summary>
    public void OnLostScreenRewardClicked() {
        IsPlaying = false;
        IsBossFight = true;
        BattleTimeRemaining = GameService.GameConfig.battleAdditionalSeconds;
        ContinueBossFight();
    }

    /// <summary>
    /// Sends a boss battle event with the result, the level, the attempt, the spawned DPS, the
    /// highest spawned unit level and the premium currency, all as strings.
    /// </summary>
    private static void TrackBattleResult(bool isWon, int bossLevel, int attempts) {
        AnalyticsManager.TrackEvent(EventName.BOSS_BATTLE, new List<EventDescription> {
            new(EventDescriptionField.BATTLE_RESULT, isWon.ToString()),
            new(EventDescriptionField.BOSS_LEVEL, bossLevel.ToString()),
            new(EventDescriptionField.ATTEMPT, attempts.ToString()),
            new(EventDescriptionField.DPS, BattleService.UnitSpawner.GetSpawnedUnitsDps().ToString()),
            new(EventDescriptionField.UNIT_MERGE_LEVEL, BattleService.UnitSpawner.GetSpawnedUnitsHighestLevel().ToString()),
            new(EventDescriptionField.TOTAL_PREMIUM_CURRENCY, GameService.PremiumCurrencyVault.Value.ToString()),
        });
    }

    public void SpawnPlayerUnit(UnitID unitId, Vector3 position, int slotId) {
        // The slot is marked spawned before the unit exists, and SpawnUsedUnits reads that flag to
        // recreate the unit in the next battle.
        GameService.BattleSlotScratchVault.SetUnitSpawned(slotId, true);
        Unit unit = GameService.UnitVault.GetUnit(unitId);
        BattleService.UnitSpawner.SpawnPlayerUnit(unit, position, slotId);
    }

    public void SpawnSpell(UnitID unitId, Vector3 position) {
        Unit unit = GameService.UnitVault.GetUnit(unitId);
        BattleSpell battleSpell = BattleService.UnitSpawner.SpawnSpell(unit, position);
        TimedDebug.Log("player spawned spell: " + battleSpell);
    }

    internal void ShowUnitSpawnArea() {
        unitSpawnArea.gameObject.SetActive(true);
    }

    internal void HideUnitSpawnArea() {
        unitSpawnArea.gameObject.SetActive(false);
    }

    internal void ShowSpellSpawnArea() {
        spellSpawnArea.gameObject.SetActive(true);
    }

    internal void HideSpellSpawnArea() {
        spellSpawnArea.gameObject.SetActive(false);
    }

    public void DespawnUnit(UnitAI unitAi) {
        // Mirrors SpawnPlayerUnit: it clears the slot's spawned flag, removes the unit from the
        // spawner, then destroys the unit's object.
        GameService.BattleSlotScratchVault.SetUnitSpawned(unitAi.cardSlotId, false);
        BattleService.UnitSpawner.PlayerUnitDie(unitAi);
        Destroy(unitAi.gameObject);
    }

    public void StartBossFight() {
        // Requires enough enemies beaten since the last boss result; starting sets the full
        // duration and rebuilds the battle through StartBattle.
        if (CanStartBossFight()) {
            GameService.GameStats.firstBossFightStarted = true;
            IsPlaying = false;

            IsBossFight = true;
            BattleTimeRemaining = GameService.GameConfig.battleMaxDurationSeconds;
            StartBattle();
        } else {
            InfoText.Show("Beat more enemies to fight the boss", InfoTextType.NEGATIVE);
        }
    }

    public bool CanStartBossFight() {
        return GameService.BattlesManager.enemiesBeatenCounter >= GameService.GameConfig.numberOfEnemiesToFightBoss;
    }

    public UnitBuyer GetUnitUnitBuyer(UnitID unitId) {
        return battleUI.shop.GetCardUnitBuyer(unitId);
    }

    private void OnApplicationPause(bool pause) {
        // Pausing or quitting during a boss fight counts as a loss, except while an ad is showing.
        if (pause && IsBossFight && !GameService.AdsManager.IsShowingAd) {
            Lose();
        }            
    }

    private void OnApplicationQuit() {
        if (IsBossFight && !GameService.AdsManager.IsShowingAd) {
            Lose();
        }
    }
}
