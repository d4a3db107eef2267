/*
 * A one-shot unit. Init marks it alive, spawns its projectile at the player's default spawn point,
 * hands the projectile this unit and its damage, then destroys itself. Empty Start and Update keep
 * the base animation, bar and timer logic from running.
 */
using Ez.Pooly;
using UnityEngine;

public class BattleSpell : BattleAI
{
    public void Init()
    {
        IsAlive = true;
        SpawnProjectile().GetComponent<IProjectile>().Init(this, Damage);
        Destroy(gameObject);
    }

    protected override void OnAttackAnimationFinished()
    {
    }

    private GameObject SpawnProjectile()
    {
        var spawnPosition = BattleService.UnitSpawner.playerSpawnDefaultPosition.position;
        var spawnedProjectile = Pooly.Spawn(projectilePrefab.transform, spawnPosition, Quaternion.identity);
        spawnedProjectile.parent = transform.parent;
        spawnedProjectile.transform.position = spawnPosition;
        spawnedProjectile.tag = tag;
        return spawnedProjectile.gameObject;
    }

    protected override void Start()
    {
    }

    protected override void Update()
    {
    }
}
