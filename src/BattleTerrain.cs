/*
 * Exposes a terrain prefab's destination and player spawn points, and on wake collects the enemy
 * spawn points and tower positions from their containers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

public class BattleTerrain : MonoBehaviour {
    [FormerlySerializedAs("enemyGroundDestination")]
    [Header("Unit spawns points")]
    public Transform groundDestination;

    [FormerlySerializedAs("enemyAirDestination")]
    public Transform airDestination;
	
    public Transform playerSpawnDefaultPosition;
    public Transform playerSpawnLeftPosition;
    public Transform playerSpawnRightPosition;
	
    public Transform enemySpawnPointsContainer;

    public Transform towersPositionsContainer;
    public List<BattleUnitSpawnPoint> EnemySpawnPoints { get; private set; }
    public List<Transform> TowerPositions { get; private set; }

    private void Awake() {
        // GetComponentsInChildren also includes the container itself if the container carries a
        // spawn point component.
        EnemySpawnPoints = enemySpawnPointsContainer.GetComponentsInChildren<BattleUnitSpawnPoint>().ToList();

        TowerPositions = new List<Transform>();
        // Enumerating a Transform yields only its direct children, so nested positions are not
        // collected as towers.
        foreach (Transform pos in towersPositionsContainer) {
            TowerPositions.Add(pos);
        }
    }
}
