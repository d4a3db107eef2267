/*
 * Reward button for one timed-bonus tier. It rewrites the reward amount each frame. A click emits
 * coin particles and asks the controller to grant the tier. RefreshButtonState, called by the shop
 * panel, cross-fades the active and inactive views over 0.3 seconds according to availability.
 */
using UnityEngine;
using Velravex;
using TMPro;
using DG.Tweening;

public class TimedBonusRewardView : MonoBehaviour
{
    [HideInInspector]
    public int tier;

    public CanvasGroup activeView;
    public CanvasGroup inactiveView;
    public TextMeshProUGUI costText;
    public UIButton button;

    public void Init(int tier)
    {
        this.tier = tier;
    }

    private void Update()
    {
        costText.SetText(NumberFormatter.FormatNumber(GameService.DpsBonusController.GetTimedBonusTierReward(tier), true));
    }
    public void OnClicked()
    {
        
        BattleService.BattleController.battleUI.EmitCoinsParticlesUI(activeView.transform.position);
        GameService.DpsBonusController.TimedRewardClicked(tier);
    }

    public void RefreshButtonState()
    {
        button.IsClickable = IsRewardAvailable();
        // The two views fade in opposite directions, so exactly one is visible once the tween
        // ends.
        activeView.DOFade(IsRewardAvailable() ? 1 : 0, 0.3f);
        inactiveView.DOFade(IsRewardAvailable() ? 0 : 1, 0.3f);
    }

    public bool IsRewardAvailable()
    {
        return GameService.DpsBonusController.IsTimedRewardAvailable(tier);
    }
}
