/*
 * Drives interstitial ads by slot through three paths. Loading only forwards the request with its
 * listener. Showing checks the cache first: with none, the no-cache error goes to the caller's
 * listener or, if that is null, to a new default listener that only logs; with an ad, the native
 * show is called with that listener. loadAndShow shows at once when cached and otherwise loads
 * with a private adapter that shows on success.
 */
using UnityEngine;

namespace Torvator
{
    public class InterstitialAd
    {
        /// <summary>
        /// Turns a load result into a show attempt, keeping the slot and listener until the
        /// callback arrives. A failed load reaches the listener as the load-fail error through
        /// onShowFailed, so callers see one failure callback for both cases.
        /// </summary>
        private class InterstitialAdLoadListener : CTAdLoadListener
        {
            protected int adSlot;
            protected CTInterstitialAdListener listener;
            public InterstitialAdLoadListener(int adSlot, CTInterstitialAdListener listener)
            {
                this.adSlot = adSlot;
                this.listener = listener;
            }

            public override void onSuccess()
            {
                // This goes through the cache check again, so if the ad is gone by now the
                // listener gets the no-cache error.
                InterstitialAd.showInterstitialAd(adSlot, listener);
            }

            public override void onFailed()
            {
                listener.onShowFailed(CTAdError.CTAD_ERROR_LOAD_FAIL);
            }
        }

        public static void loadInterstitialAd (int adSlot, CTAdLoadListener listener = null)
        {
            UBase.Instance.Ads.Request_With_Callback (adSlot, listener);
        }

        public static void showInterstitialAd (int adSlot, CTInterstitialAdListener listener = null)
        {
            if (!hasCache (adSlot))
            {
                if (listener == null)
                {
                    CTInterstitialAdListener CTListener = new CTInterstitialAdListener ();
                    CTListener.adSlot = adSlot;
                    CTListener.onShowFailed (CTAdError.CTAD_ERROR_NO_CACHE);
                }
                else
                {
                    // The listener's adSlot is overwritten with this slot, so its log lines and
                    // handlers report the right slot.
                    listener.adSlot = adSlot;
                    listener.onShowFailed (CTAdError.CTAD_ERROR_NO_CACHE);
                }
            }
            else
            {
                if (listener == null)
                {
                    CTInterstitialAdListener CTListener = new CTInterstitialAdListener ();
                    CTListener.adSlot = adSlot;
                    UBase.Instance.Ads.showAdByInterstitial (adSlot, null, CTListener, CTListener, false);
                }
                else
                {
                    listener.adSlot = adSlot;
                    // The same object fills both listener arguments, since it implements both the
                    // click and close callbacks.
                    UBase.Instance.Ads.showAdByInterstitial (adSlot, null, listener, listener, false);
                }
            }
        }

        public static bool hasCache (int adSlot)
        {
            return UBase.Instance.Ads.HasCache (adSlot);
        }

        public static void loadAndShowInterstitialAd (int adSlot, CTInterstitialAdListener listener = null)
        {
            if (hasCache (adSlot))
            {

                if (listener == null)
                {
                    CTInterstitialAdListener CTListener = new CTInterstitialAdListener ();
                    CTListener.adSlot = adSlot;
                    showInterstitialAd (adSlot, CTListener);
                }
                else
                {
                    listener.adSlot = adSlot;
                    showInterstitialAd (adSlot, listener);
                }
            }
            else
            {
                if (listener == null)
                {
                    CTInterstitialAdListener CTListener = new CTInterstitialAdListener ();
                    CTListener.adSlot = adSlot;
                    loadInterstitialAd (adSlot, new InterstitialAdLoadListener(adSlot, CTListener));
                }
                else
                {
                    listener.adSlot = adSlot;
                    loadInterstitialAd (adSlot, new InterstitialAdLoadListener(adSlot, listener));
                }
            }
        }

    }

}
