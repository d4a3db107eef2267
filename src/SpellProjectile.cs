/*
 * A missile variant that, on hit, destroys its own target's object and damages every spawned
 * enemy.
 */
using System.Collections.Generic;

public class SpellProjectile : MissileProjectile
{
    protected override void OnHit()
    {
        if (Target != null)
            Destroy(Target.gameObject);

        base.OnHit();
    }

    protected override void AttackTargets()
    {
        if (Target == null || !Target.IsAlive)
            return;

        // Loops over a copy of the spawned enemies, so changes to that collection during damage do
        // not affect the loop.
        new List <BattleTarget>(BattleService.UnitSpawner.SpawnedEnemies).ForEach(e => { e.TakeDamage(Damage); });
    }
}
