/// <summary>
/// Ranged unit: the hit event spawns a projectile, initialises it with GetTarget and this unit's
/// Damage, then calls OnProjectileInstantiated. Subclasses can override both calls.
/// </summary>
public class RangedAI : UnitAI {

	protected override void OnAttackAnimationFinished() {
		if (target != null) {
			var spawnedProjectile = SpawnProjectile();
			spawnedProjectile.GetComponent<IProjectile>().Init(GetTarget(), Damage);
			spawnedProjectile.transform.localScale = UnityEngine.Vector3.one;
			OnProjectileInstantiated();
		}
	}

	protected virtual BattleAI GetTarget() {
		return target;
	}

	protected virtual void OnProjectileInstantiated() {
	}

}
