/*
 * Drives rewarded video ads by slot in the same pattern as the other formats. loadRewardedVideoAd
 * forwards the request with the caller's listener unchanged, null included. showRewardedVideoAd
 * checks the cache: without an ad, the no-cache error goes to onShowFailed of the caller's
 * listener or of a new logging default; with one, the native show gets the listener.
 * loadAndShowRewardAd shows directly when cached and otherwise loads through a private adapter
 * that shows on success.
 */
using UnityEngine;

namespace Torvator
{
    /// <summary>
    /// 激励视频
    /// </summary>
    public class RewardAd
    {
        /// <summary>
        /// Bridges a load callback to a show: onSuccess re-enters showRewardedVideoAd, which checks
        /// the cache again, and onFailed reports the load-fail error as a show failure.
        /// </summary>
        private class RewardAdLoadListener : CTAdLoadListener
        {
            protected int adSlot;
            protected CTRewardedVideoAdListener listener;
            public RewardAdLoadListener(int adSlot, CTRewardedVideoAdListener listener)
            {
                this.adSlot = adSlot;
                this.listener = listener;
            }

            public override void onSuccess()
            {
                RewardAd.showRewardedVideoAd(adSlot, listener);
            }

            public override void onFailed()
            {
                listener.onShowFailed(CTAdError.CTAD_ERROR_LOAD_FAIL);
            }
        }

        /// <summary>
        /// 加载激励视频
        /// </summary>
        /// <param name="adSlot">广告位ID</param>
        /// <param name="listener">回调监听</param>
        public static void loadRewardedVideoAd (int adSlot, CTAdLoadListener listener = null)
        {
            UBase.Instance.Ads.Request_With_Callback (adSlot, listener);
        }

        /// <summary>
        /// 播放激励视频
        /// </summary>
        /// <param name="adSlot">广告位ID</param>
        /// <param name="listener">回调监听</param>
        public static void showRewardedVideoAd (int adSlot, CTRewardedVideoAdListener listener = null)
        {
            if (!hasCache (adSlot))
            {
                if (listener == null)
                {
                    CTRewardedVideoAdListener CTListener = new CTRewardedVideoAdListener ();
                    CTListener.adSlot = adSlot;
                    CTListener.onShowFailed (CTAdError.CTAD_ERROR_NO_CACHE);
                }
                else
                {
                    // Setting adSlot before the callback makes the logged slot match this request,
                    // even if the listener was used for another slot before.
                    listener.adSlot = adSlot;
                    listener.onShowFailed (CTAdError.CTAD_ERROR_NO_CACHE);
                }
            }
            else
            {
                if (listener == null)
                {
                    CTRewardedVideoAdListener CTListener = new CTRewardedVideoAdListener ();
                    CTListener.adSlot = adSlot;
                    UBase.Instance.Ads.showAdByReward (adSlot, null, CTListener, CTListener, CTListener, false);
                }
                else
                {
                    listener.adSlot = adSlot;
                    // One listener object fills all three callback arguments, since it implements
                    // the reward, click and close interfaces.
                    UBase.Instance.Ads.showAdByReward (adSlot, null, listener, listener, listener, false);
                }
            }
        }

        public static bool hasCache (int adSlot)
        {
            return UBase.Instance.Ads.HasCache (adSlot);
        }

        /// <summary>
        /// 加载并播放激励视频
        /// </summary>
        /// <param name="adSlot">广告位ID</param>
        /// <param name="listener">回调监听</param>
        public static void loadAndShowRewardAd (int adSlot, CTRewardedVideoAdListener listener = null)
        {
            // This check and the one inside showRewardedVideoAd run separately; if the ad is gone
            // in between, the result is the no-cache error rather than a load.
            if (hasCache (adSlot))
            {

                if (listener == null)
                {
                    CTRewardedVideoAdListener CTListener = new CTRewardedVideoAdListener ();
                    CTListener.adSlot = adSlot;
                    showRewardedVideoAd (adSlot, CTListener);
                }
                else
                {
                    listener.adSlot = adSlot;
                    showRewardedVideoAd (adSlot, listener);
                }

            }
            else
            {
                if (listener == null)
                {
                    CTRewardedVideoAdListener CTListener = new CTRewardedVideoAdListener ();
                    CTListener.adSlot = adSlot;
                    // Without a caller listener, a default one is wrapped so the adapter still has
                    // a non-null target for its callbacks.
                    loadRewardedVideoAd (adSlot, new RewardAdLoadListener(adSlot, CTListener));
                }
                else
                {
                    listener.adSlot = adSlot;
                    loadRewardedVideoAd (adSlot, new RewardAdLoadListener(adSlot, listener));
                }
            }

        }
    }

}
