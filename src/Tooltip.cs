using UnityEngine;

/// <summary>
/// Base tooltip driven by an Animator "show" bool, hidden by any key or mouse press and sized from
/// tooltipWidth and tooltipHeight on Start.
/// </summary>
public abstract class Tooltip : MonoBehaviour
{
    public Animator animator;
    public RectTransform background;
    public float tooltipWidth;
    public float tooltipHeight;

    protected bool visible;

    protected void Start()
    {
        SetupBackgroundSize();
    }
    
    public virtual void Show()
    {
        // Ignored during a layer-0 transition or when already visible, so a call made
        // mid-transition is lost rather than queued.
        if (!animator.IsInTransition(0) && !visible)
        {
            animator.SetBool("show", true);
            visible = true;
        }
    }

    public virtual void Hide()
    {
        // Hide is also dropped mid-transition, leaving visible true.
        if (!animator.IsInTransition(0))
        {
            animator.SetBool("show", false);
            visible = false;
        }
    }

    public virtual void Update()
    {
        // Any key or mouse press hides the tooltip; subclasses that override Update without
        // calling base lose this.
        if (Input.anyKeyDown)
        {
            Hide();
        }
    }
    
    protected void SetupBackgroundSize()
    {
        // Without a background, sizing is skipped.
        if (background != null)
        {
            background.sizeDelta = new Vector2(tooltipWidth, tooltipHeight);
        }
    }
}
