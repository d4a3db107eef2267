/*
 * Plays a unit merge or a unit unlock on two Spine SkeletonGraphics over three unit images. Start
 * subscribes to the merge graphic's events. unit_hide and unit_show_next then report visibility
 * through OnVisibilityChangeEvent, and during an unlock unit_show_next also reveals the third
 * image. When the non-looping merge animation completes, the object destroys itself. The unlock
 * animation instead queues a looping idle, which StopIdleAnimation clears.
 */
using System;
using JetBrains.Annotations;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UnitMergeAnimation : MonoBehaviour {
    private const string ANIMATION_MERGE = "merge";
    private const string ANIMATION_UNIT_UNLOCKED = "unit_unlocked";
    private const string ANIMATION_UNIT_UNLOCKED_IDLE = "unit_unlocked_idle";
    
    private const string UNIT_HIDE_EVENT = "unit_hide";
    private const string UNIT_SHOW_EVENT = "unit_show_next";
    
    public SkeletonGraphic mergeAnimation;
    public SkeletonGraphic mergeEffectsAnimation;
    public Image unit1Image;
    public Image unit2Image;
    public Image unit3Image;
    private bool showMergedUnitImage;
    
    /// <summary>
    /// Receives false on unit_hide and true on unit_show_next.
    /// </summary>
    [CanBeNull] public Action<bool> OnVisibilityChangeEvent;
    
    private void OnDestroy() {
        if (mergeAnimation.AnimationState != null) {
            mergeAnimation.AnimationState.Event -= OnEvent;
        }

        OnVisibilityChangeEvent = null;
    }

    private void Start() {
        mergeAnimation.AnimationState.Event += OnEvent;
        mergeAnimation.AnimationState.Complete += DestroySelfAfterMerge;
    }

    private void DestroySelfAfterMerge(TrackEntry trackentry) {
        // Only the merge animation ends the object's life; the unlock path loops idle and stays.
        if (trackentry.animation.name == ANIMATION_MERGE) {
            Destroy(gameObject);
            // Destroy takes effect at the end of the frame, while clearing the parent detaches the
            // object from the hierarchy at once.
            transform.parent = null;
        }
    }

    public void PlayMergeAnimationWith(UnitID unitId) {
        // The merge path keeps the third image hidden even when the show event fires.
        showMergedUnitImage = false;
        
        Sprite unitSprite = GameService.UnitVault.GetUnit(unitId).unitSprite;
        unit1Image.sprite = unitSprite;
        unit2Image.sprite = unitSprite;
        unit3Image.gameObject.SetActive(false);

        // Both graphics play merge once on track 0. Completion is watched only on mergeAnimation.
        mergeAnimation.AnimationState.SetAnimation(0, ANIMATION_MERGE, false);
        mergeEffectsAnimation.AnimationState.SetAnimation(0, ANIMATION_MERGE, false);
    }
    
    public void PlayUnitUnlockedAnimationWith(Unit newestUnit, Unit previousUnit) {
        showMergedUnitImage = true;
        
        var previousUnitSprite = previousUnit.unitSprite;
        var newestUnitSprite = newestUnit.unitSprite;
        unit1Image.sprite = previousUnitSprite;
        unit2Image.sprite = previousUnitSprite;
        unit3Image.sprite = newestUnitSprite;
        // The newest unit's image stays hidden until unit_show_next reveals it.
        unit3Image.gameObject.SetActive(false);

        // The unlock and stop paths skip a null AnimationState through null-conditional calls; the
        // merge path does not.
        mergeEffectsAnimation.AnimationState?.SetAnimation(0, ANIMATION_UNIT_UNLOCKED, false);
        mergeEffectsAnimation.AnimationState?.AddAnimation(0, ANIMATION_UNIT_UNLOCKED_IDLE, true, 0);
        
        mergeAnimation.AnimationState?.SetAnimation(0, ANIMATION_UNIT_UNLOCKED, false);
        // The idle animation is queued to follow the unlock animation and loop.
        mergeAnimation.AnimationState?.AddAnimation(0, ANIMATION_UNIT_UNLOCKED_IDLE, true, 0);
    }
    
    private void OnEvent(TrackEntry trackentry,  Spine.Event e) {
        if (e.Data.Name.Equals(UNIT_HIDE_EVENT)) {
            OnVisibilityChangeEvent?.Invoke(false);
        } else if (e.Data.Name.Equals(UNIT_SHOW_EVENT)) {
            if (showMergedUnitImage) {
                unit3Image.gameObject.SetActive(true);
            }
            
            OnVisibilityChangeEvent?.Invoke(true);
        }
    }

    public void StopIdleAnimation() {
        // An empty animation with zero mix time ends the idle loops immediately.
        mergeAnimation.AnimationState?.SetEmptyAnimation(0, 0f);
        mergeEffectsAnimation.AnimationState?.SetEmptyAnimation(0, 0f);
    }
}
