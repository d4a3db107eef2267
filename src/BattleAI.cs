/*
 * Base behaviour for battle units: health, damage tint, targeting, attack timing, Spine animation
 * and death. Subclasses such as UnitAI drive it by calling FindTarget, AttackTarget and the rest
 * from their own update. An attack only starts the attack animation and resets attackCooldown. The
 * effect is applied when the Spine hit event fires, which calls OnAttackAnimationFinished and
 * queues idle. Animation names get a _front or _back suffix from face, so face is updated before
 * an attack animation is chosen. Death marks the unit dead at once, plays the death animation
 * after a short delay, and calls OnDelayDeathDone when that animation completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Ez.Pooly;
using QuickEngine.Extensions;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Collider2D))]
public abstract class BattleAI : BattleTarget
{
    /// <summary>
    /// Every animation call uses this one Spine track, so SetAnimation replaces what AddAnimation
    /// queues.
    /// </summary>
    protected const int ANIM_TRACK = 0;
    /// <summary>
    /// UnitAI subtracts this from its chase stop distance so the unit ends up inside its attack
    /// range rather than at its edge.
    /// </summary>
    protected const float RANGE_MARGIN = 0.5f;
    protected const float DEATH_ANIMATION_DELAY = 0.1f;
    protected const float BUFF_DISAPPEAR_TIME = 0.6f;
    /// <summary>
    /// IsPlayerUnit compares the unit's tag with this, and targeting treats any other tag as the
    /// opposing side.
    /// </summary>
    public const string TAG_PLAYER_TEAM = "Team A";

    public Transform buffContainer;
    public List<string> attackSounds;
    public List<string> deathSounds;

    [HideInInspector] public UnitStats stats;
    /// <summary>
    /// Widens the target search radius and the attack-range gizmo, and raises hit particles on
    /// flying units.
    /// </summary>
    public float unitSize;

    public double Damage => stats.damage;
    public string WaveId { get; set; }

    public LayerMask targetLayerMask;
    public GameObject projectilePrefab;
    public GameObject hpBarContainer;
    [HideInInspector] public Image hpBar;
    public Transform floatingTextContainer;

    /// <summary>
    /// When this Spine event fires during an attack, the attack resolves.
    /// </summary>
    [Spine.Unity.SpineEvent("", "", true, false)]
    public String hitEventName = "hit";

    [Spine.Unity.SpineEvent("", "", true, false)]
    public String summonBossEventName = "summon_particle";
    
    [HideInInspector] public SkeletonAnimation animation;
    [HideInInspector] public SkeletonAnimation secondaryAnimation;
    public UnitElement targetElementPriority;
    public UnitArmourType targetArmourPriority;
    protected Face face;

    public string animationStateAttack = "attack";
    public string animationStateWalk = "walk";
    public string animationStateIdle = "idle";
    public string animationStateDeath = "death";

    [HideInInspector] public Collider2D collider;
    protected BattleAI target;
    /// <summary>
    /// isAttacking is set by AttackTarget when the target is in range. isInAttackAnimationState
    /// runs from the start of an attack until the hit event.
    /// </summary>
    protected bool isAttacking;
    protected bool isInAttackAnimationState;
    /// <summary>
    /// Seconds until the next attack may start; Update counts it down to zero.
    /// </summary>
    protected float attackCooldown;
    private string currentAnimation;
    public CircleCollider2D detectionCollider;
    [HideInInspector] public bool isOvertaken;
    /// <summary>
    /// Seconds of damage tint left; each hit resets it.
    /// </summary>
    protected float damageTintTimer;

    [SerializeField] public GameObject spineGameObject;
    [SerializeField] public GameObject secondarySpineGameObject;

    protected enum Face
    {
        Front,
        Back
    }

    protected abstract void OnAttackAnimationFinished();

    protected void Awake()
    {
        collider = GetComponent<Collider2D>();
    }

    protected virtual void Start()
    {   
        // The animation must already be assigned when Start runs; UnitAI.Setup assigns it.
        animation.AnimationState.Event += HandleSpineEvents;

        // Player units start facing Back and enemies Front, until UpdateFace picks a side from the
        // target.
        face = IsPlayerUnit() ? Face.Back : Face.Front;

        if (detectionCollider != null)
        {
            // The detection circle mirrors viewRange and carries the unit's team tag.
            detectionCollider.radius = stats.viewRange;
            detectionCollider.tag = tag;
        }
    }

    private void HandleSpineEvents(TrackEntry trackentry, Spine.Event e)
    {
        // The hit event ends the attack state, applies the subclass effect and queues idle after
        // the attack animation.
        if (e.Data.Name.Equals(hitEventName))
        {
            isInAttackAnimationState = false;
            OnAttackAnimationFinished();
            AddAnimation(animationStateIdle, true);
        }

        if (e.Data.Name.Equals(summonBossEventName))
        {
            Instantiate(GameService.GameConfig.bossSpawnParticle, this.transform);
        }
    }

    protected virtual void Update()
    {
        // The hp ratio fills the bar; for example 30 of 120 gives 0.25.
        hpBar.fillAmount = Convert.ToSingle(stats.hp / stats.maxHp);
        // A dead unit's bar is hidden. For a living unit, the line below shows the bar only while
        // it is below full health.
        hpBarContainer.SetActive(IsAlive);

        // Both timers keep ticking while dead, so a resurrected unit can attack again at once.
        attackCooldown = Mathf.MoveTowards(attackCooldown, 0, Time.deltaTime);
        damageTintTimer = Mathf.MoveTowards(damageTintTimer, 0, Time.deltaTime);
        animation.skeleton.SetColor(GetCurrentTintColor());

        if (!IsAlive)
            return;
        
        hpBarContainer.SetActive(stats.hp < stats.maxHp);

        UpdateFace();
    }

    protected virtual Color GetCurrentTintColor()
    {
        if (damageTintTimer > 0)
            return GameService.GameConfig.battleDamageColor;

        return Color.white;
    }

    protected virtual void UpdateFace()
    {
        if (target != null)
        {
            // A target at or below this unit's height makes it face Front, and one above makes it
            // face Back.
            face = target.transform.position.y <= transform.position.y ? Face.Front : Face.Back;
        }
    }

    public void KillInstantly()
    {
        // Goes through the same guard as normal damage, so nothing happens when the battle is not
        // playing.
        TakeDamage(stats.hp, true);
    }

    public void TakeDamage(double amount, BattleParticle particle, bool isCritical = false)
    {
        TakeDamage(amount, isCritical);
        // The particle is spawned even when the guard ignored the damage.
        var spawned = BattleService.BattleController.SpawnBattleParticle(particle, transform);
        PlaceParticle(spawned);
    }

    public override void TakeDamage(double amount)
    {
        TakeDamage(amount, false);
    }

    protected virtual void TakeDamage(double amount, bool isCritical)
    {        
        // Hits are ignored outside active play or once dead, so Die is reached once per life.
        if (!BattleService.BattleController.IsPlaying || !IsAlive)
            return;

        stats.hp -= amount;
        if (Convert.ToSingle(stats.hp) <= 0)
        {
            Die();
        }

        // The tint restarts on every accepted hit, including the killing one.
        damageTintTimer = GameService.GameConfig.battleDamageTime;
    }

    private void PlaceParticle(GameObject particle)
    {
        if (particle != null && IsFlyingUnit())
        {
            // Flying units get the particle pushed along local z by unitSize plus 0.35.
            particle.transform.localPosition = new Vector3(particle.transform.localPosition.x, particle.transform.localPosition.y, particle.transform.localPosition.z + unitSize + 0.35f);
        }
    }

    public bool IsFlyingUnit()
    {
        return gameObject.layer == LayerMask.NameToLayer("Air");
    }

    public bool IsPlayerUnit()
    {
        return CompareTag(TAG_PLAYER_TEAM);
    }

    public void SpawnText(GameObject prefab, string text)
    {
        FloatingTextUI.Spawn(prefab, floatingTextContainer, text);
    }

    protected virtual void PlayAnimation(string animationName, bool loop = false)
    {
        animation.AnimationState.SetAnimation(ANIM_TRACK, GetFullAnimationName(animationName), loop);
        if (secondaryAnimation != null)
        {
            // The secondary skeleton, when present, plays the same animation in step.
            secondaryAnimation.AnimationState.SetAnimation(ANIM_TRACK, GetFullAnimationName(animationName), loop);
        }
    }

    protected void SetAnimation(string animationName, bool loop = false)
    {
        // A looping animation that is already current is not restarted, while a one-shot animation
        // always restarts. A walk loop requested every frame restarts only when the face changes
        // its full name.
        if (IsAnimationPlayable(animationName, loop))
        {
            PlayAnimation(animationName, loop);
            this.currentAnimation = GetFullAnimationName(animationName);
        }
    }

    protected void AddAnimation(string animationName, bool loop = false)
    {
        var fullAnimationName = GetFullAnimationName(animationName);
        // Queued after the current animation with no extra delay. currentAnimation is recorded
        // now, even though the animation starts later.
        animation.AnimationState.AddAnimation(ANIM_TRACK, fullAnimationName, loop, 0);
        this.currentAnimation = fullAnimationName;
    }

    private bool IsAnimationPlayable(string animationName, bool loop)
    {
        return !loop || !GetFullAnimationName(animationName).Equals(this.currentAnimation);
    }

    protected void FindTarget()
    {
        // Picks a new nearest target when there is none, when the unit is not attacking, when the
        // target has died, or when the target now shares this unit's tag.
        if (target == null || !isAttacking || !target.IsAlive|| target.CompareTag(tag))
            target = GetClosestTarget(stats.viewRange);
    }

    protected bool IsTargetVisible()
    {
        return target.isVisible;
    }

    protected virtual bool HasTarget()
    {
        return target != null;
    }

    protected virtual void AttackTarget()
    {
        if (TargetIsInAttackRange())
        {
            isAttacking = true;
            InitializeAttack();
        }
        else isAttacking = false;
    }

    protected virtual bool TargetIsInAttackRange()
    {
        // Measures edge to edge between the two colliders, not between centres.
        float distance = Physics2D.Distance(collider, target.collider).distance;
        return target != null && distance <= stats.attackRange;
    }

    protected virtual void InitializeAttack()
    {
        // A new attack starts only once the cooldown has fully run out.
        if (Mathf.Approximately(attackCooldown, 0))
            ShowAttackAnimation();
    }

    protected virtual void ShowAttackAnimation()
    {
        isInAttackAnimationState = true;
        UpdateFace();
        // attackSpeed is used as the seconds between attack starts.
        attackCooldown = stats.attackSpeed;
        SetAnimation(animationStateAttack);

        if (attackSounds.Any())
        {
            GameService.AudioManager.PlayOneShot(attackSounds.GetRandomElement());
        }
    }

    protected BattleAI GetClosestTarget(float range)
    {
        // Candidates are ranked by distance between centres.
        var targetsInRange = GetTargetsInRange(range).OrderBy(target => Vector2.Distance(target.transform.position, transform.position));
        if (targetsInRange.Any())
        {
            return targetsInRange.First();
        }

        return null;
    }

    protected BattleAI[] GetTargetsInRange(float range, bool isAlly = false)
    {
        // The search radius includes unitSize; for example a viewRange of 3 and a unitSize of 0.5
        // search 3.5.
        var collidersInRange = Physics2D.OverlapCircleAll(transform.position, range + unitSize, targetLayerMask).ToList();
        if (isAlly)
        {
            // Ally mode keeps same-tag colliders but excludes this unit's own collider.
            collidersInRange = collidersInRange.FindAll(c => c.tag == tag && c != collider);
        }
        else
        {
            collidersInRange = collidersInRange.FindAll(c => c.tag != tag);
        }

        // Colliders without a BattleAI are dropped.
        return collidersInRange
            .Select(c => c.GetComponent<BattleAI>())
            .Where(c => c != null && CanBeTarget(isAlly, c))
            .ToArray();
    }

    private bool CanBeTarget(bool isAlly, BattleTarget battleAi)
    {
        // Both the candidate and this unit must stand inside the battle's unitsTargetArea.
        return battleAi.IsKillable() &&
               battleAi.IsAlive &&
               BattleService.BattleController.unitsTargetArea.OverlapPoint(battleAi.transform.position) &&
               BattleService.BattleController.unitsTargetArea.OverlapPoint(transform.position);
    }

    public override bool IsKillable()
    {
        return true;
    }

    protected virtual void Die()
    {
        // Setting IsAlive first makes any repeated call a no-op.
        if (IsAlive)
        {
            IsAlive = false;
            // Only enemy deaths count toward the beaten counter, notify the controller and spawn
            // coin particles.
            if (!IsPlayerUnit())
            {
                GameService.BattlesManager.enemiesBeatenCounter++;
                BattleService.BattleController.OnUnitDie(this);
                Instantiate(GameService.GameConfig.deathCoinParticles, transform);
            }

            StartCoroutine(DelayedDeath());
        }
    }

    protected IEnumerator DelayedDeath()
    {
        yield return new WaitForSeconds(DEATH_ANIMATION_DELAY);
        if (deathSounds.Any())
        {
            GameService.AudioManager.PlayOneShot(deathSounds.GetRandomElement());
        }
        SetAnimation(animationStateDeath);
        // The buff icons shrink to nothing while the death animation plays.
        buffContainer.DOScale(0, BUFF_DISAPPEAR_TIME).SetEase(Ease.OutSine);
        
        // Waits for the death track entry to complete before the final step.
        yield return new WaitForSpineAnimationComplete(animation.AnimationState.GetCurrent(ANIM_TRACK));
        OnDelayDeathDone();
    }

    protected virtual void OnDelayDeathDone()
    {
        Destroy(gameObject);
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, stats.attackRange + unitSize);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, stats.viewRange);

        if (target != null)
        {
            Gizmos.DrawLine(transform.position, target.transform.position);
        }
    }

    public void UpdateStats()
    {
        stats.UpdateStats(IsPlayerUnit());
    }

    public override string ToString()
    {
        string team = IsPlayerUnit() ? " (p)" : " (e)";

        return name + " " + GetInstanceID() + team;
    }

    protected virtual string GetFullAnimationName(string shortName)
    {
        // For example, "attack" while facing Back becomes "attack_back".
        return shortName + (face == Face.Back ? "_back" : "_front");
    }

    public void AddHpBar(GameObject hpBarPrefab)
    {
        var spawnedHpBar = Instantiate(hpBarPrefab, hpBarContainer.transform).GetComponent<HpBar>();
        // Update writes to hpBar every frame, so this must run before the unit's first Update.
        hpBar = spawnedHpBar.hpRemaining;
    }
}
