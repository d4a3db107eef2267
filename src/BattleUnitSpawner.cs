/*
 * Spawns and tracks the battle's units. Player units, spells, enemy waves and bosses are
 * instantiated under worldContainer, and player units and enemies are kept in lists that other
 * code queries and prunes through the death callbacks. Init must receive a terrain before Update
 * spawns anything, since the spawn points and destinations come from it, and LoadPrefabs must run
 * first so units get HP bars. Each frame during normal play, every one of the concurrent wave ids
 * is topped up until it reaches its enemy cap. A change to the DPS bonus re-decorates all player
 * units with the buff visual.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using QuickEngine.Extensions;
using Random = UnityEngine.Random;

public class BattleUnitSpawner : VelravexBehaviour
{
    private const string DEFAULT_PLAYER_ANIMATION = "idle_back";
    private const string DEFAULT_ENEMY_ANIMATION = "summon_front";
    private const string OUR_TEAM = "Team A";
    private const string ENEMY_TEAM = "Team B";
    /// <summary>
    /// One random GUID per concurrent wave; enemies are tagged with it so that each wave's size is
    /// counted separately.
    /// </summary>
    private readonly List<string> currentWaveIds = new List<string>();
    public BattleTerrain terrain { get; private set; }
    private Transform groundDestination;
    
    private GameObject hpBarPrefab;
    public GameObject battleBuffPrefab;
    public Transform worldContainer;
    [HideInInspector]
    public Transform playerSpawnDefaultPosition;
    public List<BattleAI> SpawnedEnemies { get; private set; }
    public List<UnitAI> SpawnedUnits { get; private set; }

    private List<BattleUnitSpawnPoint> enemySpawnPoints;
    private int numberOfConcurrentWaves;

    private void Awake()
    {
        SpawnedEnemies = new List<BattleAI>();
        SpawnedUnits = new List<UnitAI>();
        
        // Read once here; later changes to the config do not change the number of waves.
        numberOfConcurrentWaves = GameService.GameConfig.concurrentWavesSize;
    }

    void Start()
    {
        GameService.DpsBonusController.OnDpsBonusChanged += OnDpsBonusChanged;
    }

    private void OnDestroy()
    {
        GameService.DpsBonusController.OnDpsBonusChanged -= OnDpsBonusChanged;
    }

    private void OnDpsBonusChanged()
    {
        // While a timed bonus is active, every player unit gets the buff; once it ends, the buff
        // visuals are removed.
        var hasBonuses = GameService.DpsBonusController.IsTimedBonusActive();
        SpawnedUnits.ForEach(unit =>
        {
            if (hasBonuses)
            {
                DecorateWithBuff(unit);
            }
            else
            {
                unit.buffContainer.RemoveAllChildren();
            }
        });
    }

    public void LoadPrefabs()
    {
        hpBarPrefab = GameService.AssetFactory.GetAsset("battle", "HP Bar");
    }

    public void Init(BattleTerrain terrain)
    {
        this.terrain = terrain;
        groundDestination = terrain.groundDestination;
        playerSpawnDefaultPosition = terrain.playerSpawnDefaultPosition;
        enemySpawnPoints = terrain.EnemySpawnPoints;
        
        GenerateNewSpawnPointIndexes();
    }

    private void GenerateNewSpawnPointIndexes()
    {
        currentWaveIds.Clear();

        FillCurrentSpawnPoints();
    }

    /// <summary>
    /// Adds ids until the count matches the config; with concurrentWavesSize 3, there are three
    /// wave ids.
    /// </summary>
    private void FillCurrentSpawnPoints()
    {
        while (currentWaveIds.Count < numberOfConcurrentWaves)
        {
            var nextId = Guid.NewGuid().ToString();
            currentWaveIds.Add(nextId);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // No wave spawning outside active play or during a boss fight.
        if (!BattleService.BattleController.IsPlaying || BattleService.BattleController.IsBossFight) return;
        
        UpdateSpawnPoints();
    }

    private void UpdateSpawnPoints()
    {
        foreach (var currentWaveId in currentWaveIds)
        {
            if (!IsWaveFull(currentWaveId))
            {
                SpawnUnit(currentWaveId);

                // Random.value lies in [0, 1], so with chanceToDoubleWave 0.25 a second enemy
                // spawns when the value is above 0.75, about a quarter of the time.
                if (Random.value > 1 - GameService.GameConfig.chanceToDoubleWave)
                {
                    SpawnUnit(currentWaveId);
                }
            }
        }
    }

    private void SpawnUnit(string waveId)
    {
        // Picks a type by index from 0 up to the count of enum names, which assumes the enum
        // values run from 0 to n-1.
        var enemyType = (EnemyUnitType) Random.Range(0, Enum.GetNames(typeof(EnemyUnitType)).Length);
        
        var nextSpawnPoint = enemySpawnPoints.GetRandomElement();
        nextSpawnPoint.Spawn(enemyType, waveId);
    }

    private bool IsWaveFull(string waveId)
    {
        // Counts only living enemies with this wave id; for example, enemiesInWave 5 becomes a cap
        // of 10 while a timed bonus is active.
        var maxEnemiesInWave = GameService.GameConfig.enemiesInWave;

        if (GameService.DpsBonusController.IsTimedBonusActive())
        {
            maxEnemiesInWave *= 2;
        }

        return AliveEnemies
                   .FindAll(e => e.WaveId == waveId)
                   .Count >= maxEnemiesInWave;
    }

    /// <summary>
    /// Filtered again on each access, so it reflects IsAlive at the moment of the call.
    /// </summary>
    private List<BattleAI> AliveEnemies => SpawnedEnemies.FindAll(e => e.IsAlive);

    public void SpawnPlayerUnit(Unit unit, Vector3 pos, int slotId)
    {
        var unitAI = SpawnUnit(unit.GetUnitPrefab(), OUR_TEAM, pos) as UnitAI;
        unitAI.Setup(groundDestination, unit, DEFAULT_PLAYER_ANIMATION, slotId);
        DecorateWithBuff(unitAI);
        
        SpawnedUnits.Add(unitAI);
    }

    /// <summary>
    /// Clears the container before adding, so repeated calls leave at most one buff instance.
    /// </summary>
    private void DecorateWithBuff(BattleAI battleAI)
    {
        battleAI.buffContainer.RemoveAllChildren();
        if (GameService.DpsBonusController.IsTimedBonusActive())
        {
            InstantiateSame(battleBuffPrefab, battleAI.buffContainer);
        }
    }

    public void SpawnEnemyUnit(EnemyUnit enemy, Vector3 position, string waveId = "")
    {
        GameService.AudioManager.PlaySound("battle_enemy_unit_spawn");
        
        var destination = groundDestination;

        enemy.UpdateHpStat();
        // Enemies get their stats from the EnemyUnit, with HP refreshed by UpdateHpStat; player
        // units keep the stats on their prefab.
        var unitAI = (UnitAI) SpawnUnit(enemy.enemyPrefab, ENEMY_TEAM, position, enemy.stats.Clone());
        unitAI.Setup(destination, enemy, enemy.unitSize, DEFAULT_ENEMY_ANIMATION);
        unitAI.WaveId = waveId;
        
        SpawnedEnemies.Add(unitAI);
    }

    private BattleAI SpawnUnit(GameObject unit, string team, Vector3 pos, UnitStats stats = null)
    {
        // A random jitter of up to 0.1 units, so that repeated spawns at one point do not overlap
        // exactly.
        var offset = pos + Random.insideUnitSphere * 0.1f;
        var spawnedUnitGo = Instantiate(unit, offset, unit.transform.rotation, worldContainer);
        var battleAI = spawnedUnitGo.GetComponent<BattleAI>();
        battleAI.AddHpBar(hpBarPrefab);

        if (stats != null)
        {
            battleAI.stats = stats.Clone();
        }

        // The team is stored in the tag ("Team A" or "Team B"), and each unit is marked alive
        // before it is returned.
        battleAI.tag = team;

        battleAI.UpdateStats();

        battleAI.IsAlive = true;

        return battleAI;
    }

    public BattleSpell SpawnSpell(Unit unit, Vector3 pos)
    {
        var battleAI = Instantiate(unit.GetUnitPrefab(), worldContainer).GetComponent<BattleAI>();
        battleAI.transform.position = pos;
        battleAI.tag = OUR_TEAM;
        battleAI.UpdateStats();
        
        // A spell gets its Spine skeleton and projectile from the Unit at runtime, not from the
        // prefab.
        battleAI.animation = SkeletonAnimation.AddToGameObject(battleAI.spineGameObject, unit.skeleton);

        battleAI.projectilePrefab = unit.projectile;

        // The result is null when the prefab's BattleAI is not a BattleSpell, and Init is skipped
        // in that case.
        var battleSpell = battleAI as BattleSpell;

        if (battleSpell != null)
        {
            battleSpell.Init();
        }

        return battleSpell;
    }

    public void SpawnBoss()
    {
        // The boss always appears at the first tower position of the terrain.
        SpawnBoss(terrain.TowerPositions[0]);
    }

    private void SpawnBoss(Transform pos)
    {
        // Changes the shared boss EnemyUnit before spawning: its level is one more than the bosses
        // beaten so far, and its base HP comes from the vault for that level.
        var boss = BattleService.BattleController.WaveConfig.GetBoss();
        var nextBossLevel = GameService.BattlesManager.GetNextBossLevel();
        boss.level = nextBossLevel;
        boss.stats.baseHp = GameService.UnitVault.GetBossHp(nextBossLevel);
        var bossAi = SpawnUnit(boss.enemyPrefab, ENEMY_TEAM, pos.position, boss.stats.Clone()) as UnitAI;
        bossAi.Setup(groundDestination, boss, EnemyUnit.UnitSize.HUGE, DEFAULT_ENEMY_ANIMATION, true);
        SpawnedEnemies.Add(bossAi);
    }

    public void PlayerUnitDie(UnitAI unit)
    {
        SpawnedUnits.Remove(unit);
    }

    public void EnemyUnitDie(BattleAI unit)
    {
        SpawnedEnemies.Remove(unit);
    }

    public void DespawnUnitWithSlotId(int slotId)
    {
        var foundUnit = GetUnitBySlotId(slotId);

        if (foundUnit != null)
        {
            BattleService.BattleController.DespawnUnit(foundUnit);
        }
    }

    public UnitAI GetUnitBySlotId(int slotId)
    {
        return SpawnedUnits.Find(u => u.cardSlotId == slotId);
    }

    public double GetSpawnedUnitsDps()
    {
        return SpawnedUnits.Sum(u => u.stats.dps);
    }

    public int GetSpawnedUnitsHighestLevel()
    {
        if (!SpawnedUnits.IsNullOrEmpty())
        {
            return SpawnedUnits.Max(u => u.stats.mergeLevel);
        }

        return 0;
    }

    /// <summary>
    /// Finds a boss whether it is alive or not, unlike IsEnemyBossAlive.
    /// </summary>
    public BattleAI GetSpawnedBoss()
    {
        return SpawnedEnemies.Find(u => (u as UnitAI)?.IsBoss ?? false);
    }
    
    public bool IsEnemyBossAlive => 
        SpawnedEnemies.Any(u => u.IsAlive && ((u as UnitAI)?.IsBoss ?? false));
}
