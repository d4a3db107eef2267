/*
 * Base for battle targets. By default damage is ignored, it reports as a player unit and it cannot
 * be killed.
 */
using UnityEngine;

public abstract class BattleTarget : MonoBehaviour
{
    public bool IsAlive { get; set; } = true;
    public bool isStationary;
    public bool isVisible;

    public virtual void TakeDamage(double damage)
    {
    }

    public virtual bool IsPlayerUnit()
    {
        return true;
    }

    public virtual bool IsKillable()
    {
        return false;
    }
}
