using QuickEngine.Extensions;
using UnityEngine;

/// <summary>
/// Base homing projectile. Init stores the target and damage, and despawns at once if the target is
/// null. Each Update then re-reads the target's position and moves toward it at speed units per
/// second. Within 0.05 units it marks a hit and calls OnHit once. The destroyed flag stops a pooled
/// instance from acting after its hit until the next Init.
/// </summary>
public abstract class Projectile : MonoBehaviour, IProjectile
{
    public float speed;

    public string hitSoundName;

    public BattleTarget Target { get; set; }
    public double Damage { get; set; }

    public UnitElement ElementType { get; set; }

    private bool destroyed;

    protected bool isHit;

    protected Vector3 lastKnownTargetPosition;

    public virtual void Init(BattleTarget target, double damage)
    {
        destroyed = false;

        Target = target;
        Damage = damage;

        if (Target == null)
        {
            destroyed = true;
            Ez.Pooly.Pooly.Despawn(gameObject.transform);
            return;
        }

        SetLastTargetPosition();
    }

    protected virtual void Update()
    {
        if (destroyed)
            return;
        UpdateFlight();
        if (!isHit)
            return;
        destroyed = true;
        OnHit();
    }

    private void SetLastTargetPosition()
    {
        // With no target the last known position is kept, so the projectile still flies there and
        // hits.
        if (Target != null)
            lastKnownTargetPosition = Target.transform.position;
    }

    private void UpdateFlight()
    {
        SetLastTargetPosition();
        MoveToTarget();
    }

    private void MoveToTarget()
    {
        transform.position = Vector3.MoveTowards(transform.position, lastKnownTargetPosition, Time.deltaTime * speed);
        var distance = Vector3.Distance(lastKnownTargetPosition, transform.position);
        isHit = distance <= 0.05f;
    }

    protected virtual void OnHit()
    {
        // The base hit only plays the hit sound, and only when a sound name is set.
        if (hitSoundName.IsNullOrEmpty())
            return;

        GameService.AudioManager.PlayOneShot(hitSoundName);
    }
}
