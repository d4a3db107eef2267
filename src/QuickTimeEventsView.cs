/*
 * Animates one quick-time event with Spine and forwards its click to the QuickTimeEventManager
 * that Awake finds in a parent, so it must be instantiated under one. Show plays the show
 * animation and then loops idle. Hide, or a granted reward, plays a final animation, and when that
 * animation completes the manager is told to destroy the view.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using AnimationState = Spine.AnimationState;

public class QuickTimeEventsView : MonoBehaviour
{
    [SpineAnimation]
    public string showAnimationName;
    [SpineAnimation]
    public string hideAnimationName;
    [SpineAnimation]
    public string tapAnimationName;
    [SpineAnimation]
    public string idleAnimationName;
    private const int ANIMATION_TRACK_0 = 0;
    public SkeletonAnimation skeleton;
    [HideInInspector]
    public QuickTimeEventManager eventManager;
    public Button button;
    
    void Awake()
    {
        eventManager = GetComponentInParent<QuickTimeEventManager>();
        eventManager.onRewardGiven += OnRewardGiven;
        button.interactable = true;
    }
    
    private void OnRewardGiven()
    {
        skeleton.AnimationState.SetAnimation(ANIMATION_TRACK_0, tapAnimationName, false);
        // Complete also fires for other animations, so the handler checks for the tap animation
        // before acting.
        skeleton.AnimationState.Complete += OnHiddenWithReward;

    }

    public void OnMouseClick()
    {
        eventManager.OnViewClicked();
        // Disabled so repeated taps cannot open more reward popups.
        button.interactable = false;
    }

    public void Show()
    {
        skeleton.AnimationState.SetAnimation(ANIMATION_TRACK_0, showAnimationName, false);
        skeleton.AnimationState.AddAnimation(ANIMATION_TRACK_0, idleAnimationName, true, 0);
    }

    public void Hide()
    {
        button.interactable = false;
        skeleton.AnimationState.SetAnimation(ANIMATION_TRACK_0, hideAnimationName, false);
        skeleton.AnimationState.Complete += OnHiddenWithoutReward;
    }

    void OnHiddenWithoutReward(TrackEntry trackEntry)
    {
        // Each handler unsubscribes itself, so the manager is notified only once.
        skeleton.AnimationState.Complete -= OnHiddenWithoutReward;
        eventManager.OnHideAnimationEnd();
    }
    void OnHiddenWithReward(TrackEntry trackEntry)
    {
        if (trackEntry.Animation.Name == tapAnimationName)
        {
            skeleton.AnimationState.Complete -= OnHiddenWithReward;
            eventManager.OnHideAnimationEnd();
        }
    }

    private void OnDestroy()
    {
        eventManager.onRewardGiven -= OnRewardGiven;
    }
}
