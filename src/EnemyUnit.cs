/*
 * Serializable inspector data for one enemy type: prefabs, avatar, Spine skeletons, projectile and
 * size class, plus stats and level hidden from the inspector. GetVisualScale turns the size class
 * into a uniform scale, and UpdateHpStat refreshes the base HP from the unit vault by stat type.
 */
using System;
using UnityEngine;
#pragma warning disable 0649

[Serializable]
public class EnemyUnit {
    public string unitName;
    public GameObject enemyPrefab;
    public GameObject avatar;
    public EnemyUnitID unitID;
    
    [HideInInspector]
    public UnitStats stats;
    public EnemyUnitID minionID;
    
    [HideInInspector]
    public int level;

    public Spine.Unity.SkeletonDataAsset skeleton;
    public Spine.Unity.SkeletonDataAsset secondarySkeleton;
    
    public GameObject projectile;    

    public enum UnitSize
    {
	    NORMAL,
	    BIG,
	    HUGE,
	    SMALL
    }
    
    public UnitSize unitSize;

    /// <summary>
    /// NORMAL falls through to the default and keeps a scale of 1.
    /// </summary>
    public static Vector3 GetVisualScale(UnitSize size) {
	    switch (size) {
		    case UnitSize.SMALL:
			    return Vector3.one * 0.8f;
		    case UnitSize.BIG:
			    return Vector3.one * 1.1f;
		    case UnitSize.HUGE:
			    return Vector3.one * 1.3f;
		    default:
			    return Vector3.one;
	    }
    }
    
    public void UpdateHpStat()
    {
	    // stats must already be assigned; the vault calculates HP from stats.type.
	    stats.baseHp = GameService.UnitVault.CalculateEnemyHP(stats.type);
    }
}
