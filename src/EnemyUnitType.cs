using UnityEngine;

/// <summary>
/// Orders enemy strength tiers from WEAK at 0 up to STRONG at 2.
/// </summary>
public enum EnemyUnitType {
    WEAK = 0,
    NORMAL = 1,
    STRONG = 2
}
