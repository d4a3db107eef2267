/*
 * Pathfinding-driven battle unit. One of the two public Setup overloads builds its Spine skeletons
 * and configures AIPath, and Start plays a summon animation. The AI stays inactive until that
 * summon animation completes. After that, each update keeps a running attack going, or finds a
 * target and attacks or chases it, or walks to its destination. Dead player units come back after
 * a configured delay by playing their animation backwards, while dead enemies are destroyed.
 */
using System.Collections;
using Ez.Pooly;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public abstract class UnitAI : BattleAI
{
    /// <summary>
    /// How long the death animation plays backwards when a player unit resurrects.
    /// </summary>
    private const float DEATH_ANIM_TIME = 0.2f;
    
    public string animationStateSummon = "summon";
    public string animationStateNoGlowSummon = "summon_noglow";

    public Vector3 lastPosition;

    public Transform projectileSpawnPointBack;
    public Transform projectileSpawnPointFront;
    public Image elementImage;

    public bool isChild;
    public bool IsBoss { get; set; }

    [HideInInspector] public Transform destination;
    protected bool isAIActive = false;
    private bool isStationaryBoss;
    protected Pathfinding.AIPath ai;

    public int cardSlotId;

    public void Setup(Transform destination, Unit unit, string startAnimation, int slotId)
    {
        Setup(new UnitSetupData{
            destination = destination,
            startAnimation = startAnimation,
            skeleton = unit.skeleton,
            secondarySkeleton = unit.secondarySkeleton,
            projectile = unit.projectile,
            scale = unit.GetVisualScale(),
            isStationaryBoss = false
        });
        // Relies on ai having been fetched in OnEnable.
        ai.pickNextWaypointDist = .4f;
        cardSlotId = slotId;
    }

    void OnMouseDown()
    {
        IsPlayerUnit();
    }

    public void Setup(Transform destination, EnemyUnit unit, EnemyUnit.UnitSize size, string startAnimation, bool isBoss = false)
    {
        Setup(new UnitSetupData
        {
            destination = destination,
            startAnimation = startAnimation,
            skeleton = unit.skeleton,
            secondarySkeleton = unit.secondarySkeleton,
            projectile = unit.projectile,
            scale = EnemyUnit.GetVisualScale(size),
            isBoss = isBoss
        });
        // Start and Update later overwrite maxSpeed with stats.moveSpeed.
        ai.maxSpeed = unit.stats.moveSpeed;
    }

    private void Setup(UnitSetupData data)
    {
        this.destination = data.destination;

        // A null projectile keeps the prefab's own.
        if (data.projectile != null)
            projectilePrefab = data.projectile;

        transform.localScale = data.scale;
        animation = SkeletonAnimation.AddToGameObject(spineGameObject, data.skeleton);
        // Poses the first frame of the start animation so the skeleton does not show its default
        // pose before Start.
        animation.skeleton.PoseWithAnimation(data.startAnimation, 0);

        if (data.secondarySkeleton != null && secondarySpineGameObject!=null)
        {
            secondaryAnimation = SkeletonAnimation.AddToGameObject(secondarySpineGameObject, data.secondarySkeleton);
        }


        this.isStationaryBoss = data.isStationaryBoss;
        this.IsBoss = data.isBoss;
        // Stationary bosses continue to their exact destination, and other units stop once they
        // are close.
        ai.whenCloseToDestination = isStationaryBoss ? Pathfinding.CloseToDestinationMode.ContinueToExactDestination : Pathfinding.CloseToDestinationMode.Stop;

        if (isStationaryBoss) 
            transform.position = destination.transform.position;
    }

    private void OnEnable()
    {
        ai = GetComponent<Pathfinding.AIPath>();
        ai.constrainInsideGraph = true;
        // Each path search also triggers a full Update, on top of Unity's per-frame call;
        // OnDisable removes the handler again.
        ai.onSearchPath += Update;
    }

    private void OnDisable()
    {
        ai.onSearchPath -= Update;
    }

    protected override void Start()
    {
        base.Start();
        
        ai.maxSpeed = stats.moveSpeed;
        // The health bar and element icon stay hidden while the summon plays.
        hpBarContainer.SetActive(false);
        elementImage.gameObject.SetActive(false);
        // Child units use the summon animation without glow.
        var anim = isChild ? animationStateNoGlowSummon : animationStateSummon;
        SetAnimation(anim);
        StartCoroutine(StartAI());
    }

    IEnumerator StartAI()
    {
        // Waits on the summon's track entry, so the unit neither moves nor attacks before it
        // finishes.
        yield return new WaitForSpineAnimationComplete(animation.AnimationState.GetCurrent(ANIM_TRACK));
        isAIActive = true;
    }
    
    protected override void Update()
    {
        base.Update();
        
        UpdateUnitStatus();
        ai.maxSpeed = stats.moveSpeed;
    }

    private void UpdateUnitStatus()
    {
        // A dead unit stops pathing and skips all AI.
        if (!IsAlive)
        {
            ai.enabled = false;
            return;
        }

        // When the battle ends, every living unit stops and idles.
        if (BattleService.BattleController.BattleEnded)
        {
            ai.enabled = false;
            SetAnimation(animationStateIdle, true);
            return;
        }

        if (isAIActive && BattleService.BattleController.IsPlaying)
            UpdateAI();
    }

    protected override Color GetCurrentTintColor()
    {
        if (damageTintTimer > 0)
            return base.GetCurrentTintColor();

        return Color.white;
    }

    protected void UpdateAI()
    {
        // While an attack animation runs against a living target, the unit keeps attacking instead
        // of retargeting or moving away mid-swing.
        if (isInAttackAnimationState && target != null && target.IsAlive)
        {
            AttackTarget();
            return;
        }
        else
            isInAttackAnimationState = false;
        
        FindTarget();

        if (HasTarget())
        {
            if (TargetIsInAttackRange())
                AttackTarget();
            else
                MoveToTarget();

            return;
        }

        MoveToDestination();
    }

    protected override void AttackTarget()
    {
        base.AttackTarget();

        if (isAttacking)
        {
            ai.isStopped = true;
            // Pinning the destination to its own position keeps the path from pulling the unit
            // while it attacks.
            ai.destination = transform.position;
        }
        else
        {
            isInAttackAnimationState = false;
        }
    }

    protected override void UpdateFace()
    {
        base.UpdateFace();

        if (target == null)
        {
            // Without a target, the unit faces Front when its destination lies below it and Back
            // otherwise.
            face = ai.destination.y < transform.position.y ? Face.Front : Face.Back;
        }
    }

    private void MoveToTarget()
    {
        // pointA lies on the target's collider at its closest point to this unit, so the chase
        // aims at the target's edge.
        Vector2 targetPosition = target.collider.Distance(collider).pointA;
        // For example, an attackRange of 1.5 and unitSize of 0.5 stop the chase at 1.5 - 0.5 + 0.5
        // = 1.5.
        MoveTo(targetPosition, stats.attackRange + unitSize - RANGE_MARGIN);
    }

    private void MoveToDestination()
    {
        // Without a destination, the unit walks to the world origin and stops within 1.
        MoveTo(destination == null ? Vector3.zero : destination.position, 1);
    }

    protected bool IsAtDestination(float stopDistance)
    {
        // Having no path counts as arrived, so the unit idles instead of walking on the spot.
        return !ai.hasPath || ai.remainingDistance <= stopDistance;
    }

    protected override void Die()
    {
        // Pathing is disabled only on the first call, while the unit is still alive.
        if (IsAlive)
        {
            ai.enabled = false;
            isAIActive = false;
        }

        base.Die();
    }

    protected override void OnDelayDeathDone()
    {
        // Enemies are destroyed. Player units keep their object and resurrect instead.
        if (!IsPlayerUnit())
        {
            base.OnDelayDeathDone();
            return;
        }

        StartCoroutine(Resurrect());
    }

    private IEnumerator Resurrect()
    {
        yield return new WaitForSeconds(GameService.GameConfig.battleUnitRespawnDelaySeconds);
        // A negative time scale runs the death animation backwards for DEATH_ANIM_TIME, so the
        // unit appears to get up.
        animation.AnimationState.TimeScale = -1;
        yield return new WaitForSeconds(DEATH_ANIM_TIME);
        animation.AnimationState.TimeScale = 1;
        stats.hp = stats.maxHp;
        IsAlive = true;
        ai.enabled = true;
        isAIActive = true;
    }

    protected virtual void MoveTo(Vector3 position, float stopDistance)
    {
        ai.isStopped = false;
        isAttacking = false;
        // Any move re-enables pathing and clears isAttacking.
        ai.enabled = true;
        ai.endReachedDistance = stopDistance;
        ai.destination = position;
        SetupAnimation(stopDistance);
    }

    protected virtual void SetupAnimation(float stopDistance)
    {
        // Looping walk or idle is chosen by remaining path distance against the same stop
        // distance.
        SetAnimation(IsAtDestination(stopDistance) ? animationStateIdle : animationStateWalk, true);
    }

    protected GameObject SpawnProjectile()
    {
        var spawnedProjectile = Pooly.Spawn(projectilePrefab.transform, transform.position, Quaternion.identity);
        spawnedProjectile.parent = transform.parent;
        // Without both spawn points, the projectile starts at the unit and keeps the unit's
        // parent.
        if (projectileSpawnPointBack == null || projectileSpawnPointFront == null)
        {
            spawnedProjectile.transform.position = transform.position;
        }
        else
        {
            spawnedProjectile.transform.position = face == Face.Front ? projectileSpawnPointFront.position : projectileSpawnPointBack.position;
            // Parenting to the facing spawn point makes the projectile follow it.
            spawnedProjectile.transform.parent = face == Face.Front ? projectileSpawnPointFront : projectileSpawnPointBack;
        }

        // The projectile takes the unit's team tag.
        spawnedProjectile.tag = tag;
        return spawnedProjectile.gameObject;
    }

    public void OnStartDrag()
    {
        lastPosition = transform.position;
    }

    public void OnDragUnit(Vector3 position)
    {
        ai.enabled = false;
        isAIActive = false;
        // Marking the unit dead while dragged stops its AI, makes damage ignored and removes it
        // from targeting.
        IsAlive = false;
        transform.position = position;
    }

    private class UnitSetupData
    {
        public Transform destination;
        public Spine.Unity.SkeletonDataAsset skeleton;
        public GameObject projectile;
        public Vector3 scale;
        public string startAnimation;
        public Spine.Unity.SkeletonDataAsset secondarySkeleton;
        public bool isStationaryBoss;
        public bool isBoss;
    }
}
