/*
 * Lists the lands and holds serializable per-land data: scene, name, next land and battle
 * settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum Land {
    LAND_TUTORIAL,
    LAND_1,
    LAND_2,
    LAND_3,
    LAND_4,
    LAND_5,
    LAND_6,
    /// <summary>
    /// NONE is implicitly 7, so adding a land before it renumbers it.
    /// </summary>
    NONE
}

[Serializable]
public struct LandDefinition {
    public Land land;
    public GameSceneManager.Scenes landScene;
    public string landName;
    public Land nextLand;

    [Header("Battle")]
    public int battleSeed;
    public EnemyUnitID bossID;
    public List<GameObject> battleTerrains;
    public float spawnCooldownModifier;
}
