/*
 * Base for the boss victory and defeat screens. On Start it fades in the result text after a delay
 * and scales in the buttons. It exposes the close, reward and ad-reward callbacks that its owner
 * subscribes to. Hide plays the Spine hide animation and shrinks the buttons; when that animation
 * completes, the object destroys itself.
 */
using System;
using DG.Tweening;
using Spine;
using Spine.Unity;
using TMPro;
using UnityEngine;

public class BossResultAnimation : MonoBehaviour
{
    private const string RESULTS_SCREEN_HIDE = "hide";

    public SkeletonGraphic spine;
    public GameObject buttonsContainer;
    public UIButton closeButton;
    public UIButton rewardButton;
    [SpineEvent] public string showButtonsEventName;
    [SpineEvent] public string hideButtonsEventName;

    public Action onCloseClicked;
    public Action onRewardClicked;
    public Action OnAdRewardSuccess;

    public TextMeshProUGUI battleResultText;

    public void OnCloseClicked()
    {
        onCloseClicked?.Invoke();
    }

    public void OnRewardClicked()
    {
        onRewardClicked?.Invoke();
    }

    public void Hide()
    {
        spine.AnimationState.SetAnimation(0, RESULTS_SCREEN_HIDE, false);
        // The buttons shrink 0.2 s after the hide starts, and HideButtons makes them
        // non-interactive at that moment.
        DOVirtual.DelayedCall(0.2f, () => { HideButtons(0.3f); });
    }

    protected virtual void Start()
    {
        spine.AnimationState.Complete += OnAnimationComplete;
        battleResultText.alpha = 0;

        var showTextSequence = DOTween.Sequence();
        // The text stays transparent for 1 s and then fades in over 0.5 s, while the buttons scale
        // in after 0.5 s.
        showTextSequence.SetDelay(1f);
        showTextSequence.Append(battleResultText.DOFade(1f, 0.5f));

        DOVirtual.DelayedCall(0.5f, () => { ShowButtons(0.3f); });
    }

    private void OnAnimationComplete(TrackEntry trackentry)
    {
        // Only completion of the hide animation destroys the screen; any other completed animation
        // is ignored.
        if (trackentry.Animation.Name == RESULTS_SCREEN_HIDE)
        {
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
        // Unsubscribes so the Spine state no longer calls into this destroyed object.
        spine.AnimationState.Complete -= OnAnimationComplete;
    }

    protected virtual void HideButtons(float animationTime)
    {
        closeButton.interactable = false;
        rewardButton.interactable = false;
        buttonsContainer.transform.DOScale(Vector3.zero, animationTime).SetEase(Ease.InSine);
    }

    protected virtual void ShowButtons(float animationTime)
    {
        buttonsContainer.transform.DOScale(Vector3.one, animationTime).SetEase(Ease.InSine);
    }
}
