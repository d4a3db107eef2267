/*
 * Base for exploration tabs. It animates between a wide active view and a collapsed inactive one,
 * and leaves the click action to subclasses.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class ExplorationItem : MonoBehaviour
{
    public BattleUI battleUi;
    public LayoutElement layoutElement;
    public Image notification;
    public CanvasGroup activeView;
    public CanvasGroup inActiveView;

    private bool currentState;
    public abstract void OnClicked();

    public void ShowActiveView(bool active, float animationTime, float viewWidth = 0)
    {
        // Finishes any running size tween first, so a new one starts from its end size.
        layoutElement.DOComplete();

        // Tweens only when the item becomes active or was active. An item that stays inactive
        // snaps to width 0 with its inactive view shown, so the first call from Start sets the
        // other tabs instantly.
        if (active || currentState)
        {
            layoutElement.DOPreferredSize(new Vector2(viewWidth, layoutElement.preferredHeight), animationTime);
            activeView.DOFade(active ? 1 : 0, 0.3f);
            inActiveView.DOFade(active ? 0 : 1, 0.3f);
        }
        else
        {
            layoutElement.preferredWidth = viewWidth;
            activeView.alpha = 0;
            inActiveView.alpha = 1;
        }

        currentState = active;
    }
}
