/*
 * Holds per-land lists of enemy, final boss and mini boss unit definitions, and turns them into
 * EnemyUnits from the unit vault. A land without its own entry uses the Land.NONE entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = System.Object;

public class BattleUnitsDefinitionsContainer : MonoBehaviour {
  [Serializable]
  public struct BattleUnitDefiniton {
    public Land land;
    public List<BattleController.LandUnitDef> enemyUnits;
    public List<BattleController.LandUnitDef> finalBossUnits;
    public List<BattleController.LandUnitDef> miniBossUnits;
  }

  public List<BattleUnitDefiniton> definitions;

  public List<EnemyUnit> GetEnemyUnits(Land land, int battleNumber){
    // Joins the land's entries to the vault's enemies by id and keeps those whose minBattleNumber
    // is at most battleNumber. At battle 3, entries with minimum 1 and 5 yield only the first, and
    // an id listed twice appears twice.
    return DefinitionForLand(land).enemyUnits
      .Join(
        GameService.UnitVault.enemyUnits, 
        lud => lud.unitId, 
        e => e.unitID, 
        (lud, e) => new { lud, e }
      )
      .Where(a=> a.lud.minBattleNumber <= battleNumber)
      .Select(a => a.e)
      .ToList();
  }

  public EnemyUnit GetFinalBoss(Land land, int campaignNumber){
    return GetBoss(campaignNumber, DefinitionForLand(land).finalBossUnits);
  }

  public EnemyUnit GetMiniBoss(Land land, int battleNumber){
    return GetBoss(battleNumber, DefinitionForLand(land).miniBossUnits);
  }

  private EnemyUnit GetBoss(int index, List<BattleController.LandUnitDef> bossList){
    // The index wraps around: with 5 bosses, index 7 picks entry 2. An empty list makes the modulo
    // throw.
    var unitId = bossList[index%bossList.Count].unitId;
    return GameService.UnitVault.GetEnemyUnit(unitId);
  }

  private BattleUnitDefiniton DefinitionForLand(Land land){
    var definition = definitions.Find(def => def.land == land);
    // Find returns a default struct when nothing matches, so a land that does not match the
    // request triggers the fallback.
    if(definition.land != land){
      return definitions.Find(def => def.land == Land.NONE);
    }
    return definition;
  }

}
