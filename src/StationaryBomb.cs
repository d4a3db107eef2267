/*
 * A bomb placed on its target's position that does not fly, because Update and OnSpawned are
 * emptied. A coroutine waits for the idle animation, plays the death sound and attack animation,
 * waits again and then triggers the hit. The inherited OnHit explodes, damages the target and
 * despawns the bomb.
 */
using System.Collections;
using Spine.Unity;
using UnityEngine;


public class StationaryBomb : MissileProjectile
{
    public SkeletonAnimation animation;

    public string animationStateIdle = "idle_back";
    public string animationStateAttack = "attack_back";

    public string deathSound = "battle_bomb_death_1";

    public override void Init(BattleTarget target, double damage)
    {
        Target = target;
        Damage = damage;

        animation.AnimationState.SetAnimation(0, animationStateIdle, false);

        // The bomb is placed once at Init and does not follow the target afterwards.
        transform.position = target.transform.position;


        StartCoroutine(DelayedDeath());
    }

    protected override void Update()
    {
    }

    protected override void OnSpawned()
    {
    }

    private IEnumerator DelayedDeath()
    {
        var current = animation.AnimationState.GetCurrent(0);
        yield return new WaitForSpineAnimationComplete(current);

        GameService.AudioManager.PlayOneShot(deathSound);
        animation.AnimationState.SetAnimation(0, animationStateAttack, false);

        current = animation.AnimationState.GetCurrent(0);
        yield return new WaitForSpineAnimationComplete(current);

        isHit = true;
        OnHit();
    }
}
