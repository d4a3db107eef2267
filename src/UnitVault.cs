/*
 * Holds player and enemy unit definitions. Awake fills each unit's stats from imported data rows,
 * throwing KeyNotFoundException when a row is missing. It then sorts player units by mergeLevel,
 * so lookups by merge level index the list directly. Purchase cost, boss HP and enemy HP are
 * derived from stats and game config. Snapshots save the unlocked units and the quick-buy id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UnitVault : MonoBehaviour {
    public List<Unit> units;
    public List<EnemyUnit> enemyUnits;
    public List<EnemyStats> enemiesStats;
    public EnemyUnits enemyStatsData;
    public PlayerUnits playerStatsData;
    public float unitCostReductionMultiplier = 1f;

    [HideInInspector] public UnitID quickBuyUnitId;

    public void Awake() {
        units.ForEach(FillPlayerUnitStats);
        // Sorting has to follow the fill, because mergeLevel is only known after
        // FillPlayerUnitStats runs.
        units = units.OrderBy(u => u.stats.mergeLevel).ToList();
        enemyUnits.ForEach(FillEnemyUnitStats);
    }

    public Unit GetUnit(UnitID id) {
        // Returns null for an unknown id, so callers that read stats from the result throw.
        return units.Find(unit => unit.id == id);
    }

    public Unit GetUnitMergeInto(UnitID id) {
        int mergeLevel = GetMergeLevel(id) + 1;
        // For example, with 5 units the unit at level 4 asks for level 5, which is not below 5, so
        // the top unit merges into nothing.
        return mergeLevel < units.Count ? GetUnitByMergeLevel(mergeLevel) : null;
    }

    public Unit GetUnitByMergeLevel(int level) {
        // Relies on list position matching merge level after the sort in Awake.
        return units[level];
    }

    public int GetMergeXpAmount(UnitID unitId) {
        // Merge XP equals the merge level, so merging the lowest unit yields 0.
        return GetMergeLevel(unitId);
    }

    public int GetMergeLevel(UnitID id) {
        return GetUnit(id).stats.mergeLevel;
    }

    public void SetQuickBuyID(UnitID id) {
        quickBuyUnitId = id;
    }

    public void IncreaseBoughtAmount(UnitID id) {
        GetUnit(id).boughtAmount++;
    }

    public UnitSnapshot TakeSnapshot() {
        // Only unlocked units are saved.
        return new UnitSnapshot(units.FindAll(u => u.IsUnlocked()), quickBuyUnitId);
    }

    public void ApplySnapshot(UnitSnapshot snapshot) {
        (snapshot.unitAmounts ?? new UnitSnapshot.UnitWithAmount[] { })
            .ToList()
            .ForEach(ApplyUnitSnapshot);

        // A quick-buy id of 0 is read as unset and falls back to the lowest merge-level unit.
        quickBuyUnitId = (int)snapshot.quickBuyUnitId == 0 ? units[0].id : snapshot.quickBuyUnitId;
    }

    private void ApplyUnitSnapshot(UnitSnapshot.UnitWithAmount unitWithAmount) {
        // Matches by the enum's name string. An unmatched id leaves unit null, and the next line
        // throws.
        Unit unit = units.Find(u => u.id.ToString() == unitWithAmount.unitId);
        unit.level = unitWithAmount.level;
        unit.boughtAmount = unitWithAmount.boughtNumber;
        unit.stats.UpdateStats(true);
    }

    internal EnemyUnit GetEnemyUnit(EnemyUnitID unitId) {
        return enemyUnits.Find(e => e.unitID == unitId);
    }

    public double CalculateNextUpgradeCoinCost(UnitID id) {
        Unit unit = GetUnit(id);
        // Cost is baseBuyCost * sqrt(costFactor ^ (bought * speed)) / reduction. For example, cost
        // 100, factor 1.21, speed 2 and 1 bought give sqrt(1.4641) = 1.21, so the cost is 121
        // before RoundOff.
        return (unit.stats.baseBuyCost * Math.Sqrt(Math.Pow(unit.stats.baseCostFactor, unit.boughtAmount * unit.stats.baseCostSpeedFactor)) / unitCostReductionMultiplier).RoundOff();
    }

    public int CalculateNextUpgradePremiumCost(UnitID id) {
        // Premium cost equals the merge level.
        return GetMergeLevel(id);
    }

    private void FillPlayerUnitStats(Unit unit) {
        PlayerUnitsData data = playerStatsData.dataArray.ToList().Find(d => d.UNITID.Equals(unit.id));

        if (data == null) {
            throw new KeyNotFoundException(unit.id.ToString());
        }

        // Data levels are 1-based, so mergeLevel is 0-based. Base damage is dps times attack
        // frequency, and view range and move speed are fixed.
        var stats = new UnitStats {
            mergeLevel = data.Unitlevel - 1,
            attackType = data.UNITATTACKTYPE,
            attackRange = data.Baseattackrange,
            baseHp = data.Hp,
            baseBuyCost = data.Cost,
            baseCostFactor = data.Costfactorbase,
            baseCostSpeedFactor = data.Costfactorspeed,
            baseDamage = data.Dps * data.Attackfrequency,
            dps = data.Dps,
            attackSpeed = data.Attackfrequency,
            viewRange = (int)200,
            moveSpeed = (float)1.5,
        };

        unit.stats = stats;

    }

    private void FillEnemyUnitStats(EnemyUnit unit) {
        EnemyUnitsData data = enemyStatsData.dataArray.ToList().Find(d => d.ENEMYUNITID.Equals(unit.unitID));

        if (data == null) {
            throw new KeyNotFoundException(unit.unitID.ToString());
        }

        // Damage, speed and dps come from the per-type enemiesStats entry; the data row supplies
        // only attack type, range and type.
        EnemyStats stats = GetEnemyStats(data.ENEMYUNITTYPE);

        var unitStats = new UnitStats {
            baseDamage = stats.dps * stats.attackSpeed,
            attackSpeed = stats.attackSpeed,
            moveSpeed = stats.movementSpeed,
            dps = stats.dps,
            attackType = data.UNITATTACKTYPE,
            attackRange = data.Baseattackrange,
            type = data.ENEMYUNITTYPE,
            spawningTime = 0.5f,
            viewRange = (int)200
        };

        unit.stats = unitStats;
    }

    public double GetBossHp(int bossLevel) {
        GameConfig config = GameService.GameConfig;
        // Below the switch level: round(baseBossHp * (level + 1) ^ bossHpFactor). For example,
        // base 100, factor 2 and level 2 give 900. From the switch level on, it is
        // endgameBossHpFactor ^ (level + switch - 1) * endgameBaseBossHp.
        return bossLevel < config.bossLevelToSwitchHPFormula
            ? Math.Round(config.baseBossHp * Math.Pow(bossLevel + 1, config.bossHpFactor))
            : Math.Round(Math.Pow(config.endgameBossHpFactor, bossLevel + config.bossLevelToSwitchHPFormula - 1) * config.endgameBaseBossHp);
    }

    public double CalculateEnemyHP(EnemyUnitType enemyType) {
        double playerDps = GameService.BattleSlotScratchVault.GetUnitDpsWithoutTimedMultiplier();
        // always calculate with next boss level to give some headroom
        int nextBossLevel = GameService.BattlesManager.GetNextBossLevel();
        // The boss HP per second of battle is capped at the player's dps. For example, 6000 HP
        // over 60 seconds is 100; with 80 dps the cap gives 80, so a weak enemy gets 120.
        double bossHpForDuration = Math.Min(GetBossHp(nextBossLevel) / GameService.GameConfig.battleMaxDurationSeconds, playerDps);
        switch (enemyType) {
            case EnemyUnitType.WEAK:
                return bossHpForDuration * 1.5;
            case EnemyUnitType.NORMAL:
                return bossHpForDuration * 2.25;
            case EnemyUnitType.STRONG:
                return bossHpForDuration * 4.5;
            default:
                // Enemy types outside the three listed get 0 HP.
                return 0;
        }
    }

    private EnemyStats GetEnemyStats(EnemyUnitType type) {
        return enemiesStats.Find(s => s.type == type);
    }
}

/// <summary>
/// Values sent to experience listeners. The two thresholds are cumulative totals, so progress
/// within a level is (experience - expForCurrentLevel) / (expForNextLevel - expForCurrentLevel).
/// </summary>
public struct XpData {
    public int kingdomLevel;
    public int experience;
    public int expForNextLevel;
    public int expForCurrentLevel;

    public XpData(int kingdomLevel, int experience, int expForNextLevel, int expForCurrentLevel) {
        this.kingdomLevel = kingdomLevel;
        this.experience = experience;
        this.expForNextLevel = expForNextLevel;
        this.expForCurrentLevel = expForCurrentLevel;
    }
}
