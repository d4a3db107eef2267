/*
 * Extends the Unity UI button with a clickable flag that is separate from interactable. At Start
 * the base onClick is replaced by one handler that punches the scale and then raises either the
 * enabled-click or the disabled-click event. Setting IsClickable redraws the button as Normal or
 * Disabled at once, and sprite-swap buttons show their disabled sprite while not clickable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UIButton : UnityEngine.UI.Button
{
    /// <summary>
    /// FormerlySerializedAs keeps data saved under the base button's click field, so click
    /// listeners already set in the editor load into this event.
    /// </summary>
    [SerializeField]
    [FormerlySerializedAs("m_OnClick")]
    private ButtonClickedEvent m_OnEnabledClick = new ButtonClickedEvent();
    
    [SerializeField]
    private ButtonClickedEvent m_OnDisabledClicked = new ButtonClickedEvent();
    
    private bool isClickable = true;

    public bool IsClickable
    {
        get => isClickable;
        set
        {
            isClickable = value;
            ChangeButtonState(value);
        }
    }
    
    private void ChangeButtonState(bool value)
    {
        DoStateTransition(value ? SelectionState.Normal : SelectionState.Disabled,true);
    }

    protected override void Start()
    {
        base.Start();
        if (!Application.isPlaying) return; 
        // Replacing onClick drops any listeners on the base event, so a press runs only
        // ButtonClicked.
        onClick = new ButtonClickedEvent();
        onClick.AddListener(ButtonClicked);
    }

    private void OnDestroy()
    {
        onClick.RemoveAllListeners();
    }

    private void ButtonClicked()
    {
        PunchScale();
        // With no disabled-click event, every press goes to the enabled-click event whatever the
        // clickable state.
        if (m_OnDisabledClicked == null)
        {
            m_OnEnabledClick?.Invoke();
            return;
        }
        
        if (IsClickable)
        {
            m_OnEnabledClick?.Invoke();
        }
        else
        {
            m_OnDisabledClicked?.Invoke();
        }
    }
    
    public void PunchScale()
    {
        // Completing running tweens first keeps repeated taps from stacking punches on an already
        // shrunken scale.
        transform.DOComplete();
        transform.DOPunchScale(transform.localScale * -0.25f, 0.3f, 10, 1.0f);
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        // Inactive objects skip the transition entirely.
        if (!gameObject.activeSelf) return;
        
        base.DoStateTransition(state, instant);

        if (transition == Transition.SpriteSwap && !IsClickable)
        {
            image.overrideSprite = spriteState.disabledSprite;
        }
    }
}
