/*
 * Drives rewarded videos through CTAdManager. Listener events only set the adSuccess or adFail
 * flag, and Update turns a set flag into OnSuccess or OnFailure and then requests the next ad.
 * The reward sets the success flag, while a close without a reward or a show failure sets the fail
 * flag. Update also asks for a new ad every timeToRefreshAd seconds.
 */
using Torvator;
using UnityEngine;

public class TelnozaSdkAdsManager : AdsManager
{
    public const int RewardedDavinciId = 1001483;

    private bool adSuccess;
    private bool adFail;
    private bool adRewarded;
    private float adRefreshTimer;

    private TelnozaRewardAd ad = new TelnozaRewardAd();
    private float timeToRefreshAd = 60f;

    protected override void Start()
    {
        base.Start();
        RequestNewAd();
        ad.OnAdRewarded += OnRewardGranted;
        ad.OnAdClose += OnAdClosed;
        ad.OnAdShowFail += OnShowFail;
    }

    private void OnDestroy()
    {
        ad.OnAdRewarded -= OnRewardGranted;
        ad.OnAdClose -= OnAdClosed;
        ad.OnAdShowFail -= OnShowFail;
    }

    protected override void OnShowAd()
    {
        if (HasVideo())
        {
            CTAdManager.Instance.ShowRewardedVideoAd(RewardedDavinciId, ad);
        }
    }

    public override bool HasVideo()
    {
        return CTAdManager.Instance.HasCache(RewardedDavinciId) && NetworkTools.HasNetworkConnection();
    }

    private void RequestNewAd()
    {
        // Loads only when HasVideo is false, which also holds when the cache is full but there is
        // no network connection.
        if (!HasVideo())
        {
            CTAdManager.Instance.LoadRewardedVideoAd(RewardedDavinciId, null);
        }
    }

    private void Update()
    {
        if (adSuccess)
        {
            adSuccess = false;
            OnSuccess();
            RequestNewAd();
        }
        else if (adFail)
        {
            adFail = false;
            OnFailure();
            RequestNewAd();
        }

        adRefreshTimer += Time.deltaTime;
        if (adRefreshTimer >= timeToRefreshAd)
        {
            // With timeToRefreshAd at 60, this runs about once per 60 seconds of summed frame
            // time. Each run still loads only when no video is ready.
            adRefreshTimer = 0f;
            RequestNewAd();
        }
    }

    private void OnShowFail()
    {
        adFail = true;
        adSuccess = false;
    }

    private void OnAdClosed()
    {
        if (!adRewarded)
        {
            OnShowFail();
        }
        adRewarded = false;
    }

    private void OnRewardGranted()
    {
        adRewarded = true;
        adFail = false;
        adSuccess = true;
    }
}
