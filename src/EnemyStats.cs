/*
 * Serializable enemy stats: a strength tier plus dps, movement speed and attack speed.
 */
using System;
using UnityEngine;

[Serializable]
public struct EnemyStats {
    public EnemyUnitType type;
    public int dps;
    public float movementSpeed;
    public float attackSpeed;
}
