/*
 * On hit, a live target takes the projectile's damage and a particle explosion is spawned at the
 * arrow and destroyed after 1.5 seconds. The arrow is then returned to the Pooly pool. When
 * spawned, the first child (the visible arrow) is hidden, and a coroutine shows it again after
 * showDelay.
 */
using Ez.Pooly;
using UnityEngine;

public class ArrowProjectile : Projectile {
    public float showDelay;

	public GameObject explosion;
	public float hitOffset;
	
	GameObject explosionEffect;

	protected override void OnHit() {
		if (Target != null) {
			base.OnHit();
			Target.TakeDamage(Damage);
			
			var t = transform;

			if (explosion != null) {				
				explosionEffect = Instantiate(explosion, t.position, t.rotation);
				explosionEffect.GetComponent<ParticleSystem>().Play();
				Destroy(explosionEffect,1.5f);
			}
		}

		// This runs even when Target is null, so a projectile whose target has gone still returns
		// to the pool.
		Pooly.Despawn(gameObject.transform);
	}

    public void OnSpawned() {
		transform.GetChild(0).gameObject.SetActive(false);
        StartCoroutine(FadeInArrow());
    }

	private void RotateToTarget() {
		if (Target != null) {
			transform.localEulerAngles = Vector3.zero;
		}
	}
    
    private System.Collections.IEnumerator FadeInArrow() {
        yield return new WaitForSeconds(showDelay);

        // The object may have been despawned or disabled during the wait, so the child is only
        // shown while it is still active.
        if (isActiveAndEnabled) {
        transform.GetChild(0).gameObject.SetActive(true);
        RotateToTarget();
        }
    }
}
