/*
 * A spell card that only spawns by being dragged: it shows the spell area while dragging, casts at
 * the pointer on release, and then hides the area.
 */
using DG.Tweening;
using UnityEngine;

public class BattleSpellCard : BattleCard
{
    /// <summary>
    /// Intentionally empty, so a spell never spawns by itself when its card is added.
    /// </summary>
    public override void SpawnAtDefaultPosition()
    {
    }

    public override void OnStartDrag()
    {
        base.OnStartDrag();
        
        BattleService.BattleController.ShowSpellSpawnArea();
    }

    public override void OnEndDrag()
    {
        base.OnEndDrag();
        
        // Cast happens after the base restores the card and before the area is hidden.
        SpawnInArea();

        BattleService.BattleController.HideSpellSpawnArea();
    }

    protected override void SpawnUnit(UnitID id, Vector3 position, int slotId)
    {
        BattleService.BattleController.SpawnSpell(id, position);
    }
}
