/*
 * Wraps the SDK's rewarded-video listener. Each override runs the base handling first and then
 * raises a matching C# event, so other classes can subscribe instead of subclassing.
 */
using System;
using Torvator;

public class TelnozaRewardAd : CTRewardedVideoAdListener
{
    public event Action OnAdClick;
    public event Action OnAdClose;
    public event Action OnAdRewarded;
    public event Action OnAdShowFail;

    public override void onClick()
    {
        base.onClick();
        OnAdClick?.Invoke();
    }

    public override void onClose()
    {
        base.onClose();
        OnAdClose?.Invoke();
    }

    public override void onReward(float v1, string v2)
    {
        base.onReward(v1, v2);
        OnAdRewarded?.Invoke();
    }

    public override void onShowFailed(CTAdError error)
    {
        base.onShowFailed(error);
        OnAdShowFail?.Invoke();
    }
}
