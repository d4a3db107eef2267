/*
 * Base for popups that register with the popup manager in Start and let it decide when Show runs.
 * They appear with a fade and a scale punch, and they fade out before destroying themselves.
 * Closing is routed through the manager, whose callback runs before onFinish and destruction.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public abstract class Popup : VelravexBehaviour, IPopup
{
    private CanvasGroup group;

    public System.Action onFinish;

    public virtual void Awake()
    {
        group = GetComponent<CanvasGroup>();
        // Alpha starts at zero so nothing is visible until Show fades the popup in.
        group.alpha = 0;
    }

    protected virtual void Start()
    {
        GameService.PopupsManager.Show(this, HasPriority());
    }

    public virtual void Show()
    {
        transform.DOPunchScale(Vector3.one * 0.5f, 0.15f, 10, 1);

        group.DOFade(1, 0.15f);
        GameService.AudioManager.PlayOneShot("open_popup");
    }

    public virtual void Hide(System.Action onHideEnd, bool silent = false)
    {
        if (!silent)
        {
            GameService.AudioManager.PlayOneShot("close_popup");
        }

        group.DOFade(0, 0.15f).OnComplete(() =>
        {
            // The manager's callback runs first, so the next queued popup is shown before this
            // popup's onFinish runs and its object is destroyed.
            onHideEnd();
            OnHideEnd();
        });
    }

    protected virtual void OnHideEnd()
    {
        if (onFinish != null)
        {
            onFinish();
        }

        Destroy(gameObject);
    }

    public virtual void OnCloseClick()
    {
        GameService.PopupsManager.Close(this);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public virtual void OnBackgroundClick() { }

    protected virtual bool HasPriority()
    {
        return false;
    }

    protected virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
    }

    public virtual void OnBack()
    {
        OnCloseClick();
    }
}
