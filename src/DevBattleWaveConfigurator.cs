/*
 * A wave configurator that, after the base setup, replaces the enemy list with the units passed to
 * its constructor. Each unit is looked up in the unit vault, keeping the list order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Velravex;

public class DevBattleWaveConfigurator : ScratchBattleWaveConfigurator {
    private List<EnemyUnitID> units;
    public override int BattleLevel { get; }

    protected override void Init() {
        base.Init();
        Enemies = units.Select(u => GameService.UnitVault.GetEnemyUnit(u)).ToList();
    }

    public DevBattleWaveConfigurator(List<EnemyUnitID> units) {
        this.units = units;
    }
}
