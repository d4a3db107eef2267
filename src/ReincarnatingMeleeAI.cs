/*
 * Melee unit with one extra life. Its first death starts a coroutine that plays a not-permanent
 * death animation, loops a lying animation for a random time and plays a rise animation. The
 * coroutine then restores full health. Any later death falls through to the normal death path.
 */
using System.Collections;
using Pathfinding.RVO;
using UnityEngine;

public class ReincarnatingMeleeAI : MeleeAI
{
    public string animationNotPermanentDeath = "death_not_permanent";
    public string animationReincarnate = "death_rise";
    public string animationReincarnating = "death_idle";

    public float reincarnatingTime = 3f;
    public float reincarnatingTimeRandomCoeff = 1f;
    public float risingInvincibilityTime = 0.5f;
    public RVOController rvoController;

    private bool reincarnated = false;

    protected override void Die()
    {
        if (!reincarnated)
        {
            reincarnated = true;
            // Being marked dead during the wait makes TakeDamage ignore hits and takes the unit
            // out of other units' targeting. Not calling base Die means no enemy counter or coin
            // particles the first time.
            IsAlive = false;
            StartCoroutine(Reincarnate());
        }
        else
        {
            base.Die();
        }
    }

    private IEnumerator Reincarnate()
    {
        yield return new WaitForSeconds(DEATH_ANIMATION_DELAY);
        // The RVO controller is switched off while down and back on after the rise.
        rvoController.enabled = false;

        SetAnimation(animationNotPermanentDeath);
        AddAnimation(animationReincarnating, true);

        // The wait is spread evenly around reincarnatingTime; for example 3 and 1 give 2 to 4
        // seconds.
        float reincarnation = reincarnatingTime + Random.Range(-reincarnatingTimeRandomCoeff, reincarnatingTimeRandomCoeff);

        yield return new WaitForSeconds(reincarnation);

        SetAnimation(animationReincarnate);

        yield return new WaitForSeconds(risingInvincibilityTime);

        // Health and life return only after risingInvincibilityTime, so the rise animation cannot
        // be interrupted by damage.
        stats.hp = stats.maxHp;
        IsAlive = true;
        rvoController.enabled = true;
    }
}
