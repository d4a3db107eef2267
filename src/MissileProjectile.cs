/*
 * A projectile that attaches missile and optional muzzle particle effects when spawned. On impact
 * it plays an explosion, damages its target and returns itself to the pool. Subclasses change who
 * is damaged through AttackTargets, or adjust effects through OnPrefabInstanceSpawned.
 */
using DG.Tweening;
using Ez.Pooly;
using QuickEngine.Extensions;
using UnityEngine;

public class MissileProjectile : Projectile
{
    public GameObject missile;
    public float range;
    public LayerMask targetLayerMask;
    public GameObject explosion;
    public GameObject muzzle;


    private GameObject muzzleEffect;
    protected GameObject explosionEffect;
    private GameObject missileEffect;


    /// <summary>
    /// The effects are parented to the projectile so they travel with it; the muzzle is destroyed
    /// after 1.5 s.
    /// </summary>
    protected virtual void OnSpawned()
    {
        var t = transform;
        var position = t.position;
        var rotation = t.rotation;
        missileEffect = Instantiate(missile, position, rotation);
        missileEffect.transform.parent = t;
        OnPrefabInstanceSpawned(missileEffect);

        if (muzzle != null)
        {
            muzzleEffect = Instantiate(muzzle, position, rotation);
            muzzleEffect.transform.parent = t;
            OnPrefabInstanceSpawned(muzzleEffect);

            Destroy(muzzleEffect, 1.5f);
        }
    }

    protected override void OnHit()
    {
        base.OnHit();
        var t = transform;
        var position = t.position;
        var rotation = t.rotation;

        explosionEffect = Instantiate(explosion, position, rotation);
        OnPrefabInstanceSpawned(explosionEffect);

        // The unparented explosion lives 1.5 s and the missile effect 0.5 s, although the
        // projectile itself is despawned at once.
        Destroy(explosionEffect, 1.5f);
        Destroy(missileEffect, 0.5f);

        AttackTargets();

        Pooly.Despawn(transform);
    }

    protected virtual void AttackTargets()
    {
        // A missing or dead target takes no damage, but the explosion still plays.
        if (Target == null || !Target.IsAlive)
            return;
        OnEnemyHit(Target);
    }

    /// <summary>
    /// Each effect prefab needs a ParticleSystem on its root; it is played and scaled to 70% of its
    /// size.
    /// </summary>
    protected virtual void OnPrefabInstanceSpawned(GameObject gameObject)
    {
        gameObject.GetComponent<ParticleSystem>().Play();

        gameObject.transform.localScale *= 0.7f;
    }

    private void OnEnemyHit(BattleTarget enemy)
    {
        enemy.TakeDamage(Damage);
    }
}
