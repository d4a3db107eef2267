/*
 * Melee unit: the hit event damages its target directly. Any projectile prefab only serves as an
 * effect that is destroyed after 1.5 seconds.
 */
using Ez.Pooly;
using Spine;
using UnityEngine;

public class MeleeAI : UnitAI {

	protected override void OnAttackAnimationFinished() {
		if (target != null)
		{
			target.TakeDamage(Damage);
		}
	}

	protected override void ShowAttackAnimation() {
		base.ShowAttackAnimation();

		if (projectilePrefab != null) {
			Destroy(SpawnProjectile(), 1.5f);
		}
	}

}
