/*
 * Spawns the wave's enemy of a given type at this point, shifted horizontally by up to 0.5 units,
 * after setting its level to 1.
 */
using UnityEngine;

public class BattleUnitSpawnPoint : MonoBehaviour {
    private const float SPAWN_POSITION_MAX_VARIATION = 0.5f;

    public void Spawn(EnemyUnitType enemyType, string waveId) {
        EnemyUnit enemyUnit = GetUnit(enemyType);
        
        Vector3 position = transform.position + Vector3.right * Random.Range(-SPAWN_POSITION_MAX_VARIATION, SPAWN_POSITION_MAX_VARIATION);
        BattleService.UnitSpawner.SpawnEnemyUnit(enemyUnit, position, waveId);

    }

    private EnemyUnit GetUnit(EnemyUnitType type) {
        // Takes the first wave enemy of this type.
        EnemyUnit unit = BattleService.BattleController.WaveConfig.Enemies.Find(e => e.stats.type == type);
        unit.level = 1;
        return unit;
    }
}
