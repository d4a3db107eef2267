using Spine.Unity;
using UnityEngine;
using Velravex;

/// <summary>
/// Serializable description of one unit type: id, prefabs, skeletons, projectile and size. The
/// display name is the translation of "Units/" followed by the id.
/// </summary>
[System.Serializable]
public class Unit
{
    public UnitID id;
    [HideInInspector]
    public UnitStats stats;
    [HideInInspector]
    public int level;
    public GameObject battleCardPrefab;
    public GameObject battleDragPrefab;
    public GameObject unitPrefab;
    public SkeletonDataAsset skeleton;
    public SkeletonDataAsset secondarySkeleton;
    public GameObject projectile;
    public EnemyUnit.UnitSize unitSize;

    [HideInInspector]
    public int boughtAmount;

    public bool canCardsBeCollected = true;
    public Sprite unitSprite;

    public string Name => VelravexLocalization.GetTranslation("Units/" + id);

    public GameObject GetUnitPrefab()
    {
        // Writes this unit's stats onto the BattleAI of the referenced prefab and returns that
        // same object, so instances made from it later carry these stats.
        var battleAI = unitPrefab.GetComponent<BattleAI>();
        battleAI.stats = stats;
        return battleAI.gameObject;
    }

    public bool IsUnlocked()
    {
        return true;
    }

    /// <summary>
    /// Returns stats.Clone() and ignores both arguments.
    /// </summary>
    public UnitStats GetStats(int level, bool isUserUnit = true)
    {
        return stats.Clone();
    }

    public Vector3 GetVisualScale()
    {
        // BIG scales by 1.2, HUGE by 1.3, and every other size keeps scale 1.
        switch (unitSize)
        {
            case EnemyUnit.UnitSize.BIG:
                return Vector3.one * 1.2f;
            case EnemyUnit.UnitSize.HUGE:
                return Vector3.one * 1.3f;
            default:
                return Vector3.one;
        }
    }
}
