/*
 * Drives self-rendered native ads by slot, placed by left and top offsets with a size.
 * loadNativeAd always passes a listener with its adSlot set, creating a default one if none is
 * given. showNativeAd checks the cache and either reports the no-cache error or asks the native
 * side to draw the ad with the given style, position and size. loadAndShowNativeAd shows at once
 * when cached; otherwise it loads with a private adapter that remembers the layout and shows the
 * ad once loading succeeds.
 */
namespace Torvator
{

    public class NativeAd
    {
        /// <summary>
        /// Holds every show argument from loadAndShowNativeAd, so the deferred show uses the same
        /// style, position and size.
        /// </summary>
        private class NativeAdLoadListener : CTAdLoadListener
        {
            protected int adSlot;
            protected CTNativeAdListener listener;
            protected CTAdLoadListener loadListener;

            protected int style;
            protected CTSizeModel size;
            protected float left;
            protected float top;

            public NativeAdLoadListener(int adSlot, int style, float left, float top, CTSizeModel size, CTNativeAdListener listener, CTAdLoadListener loadListener)
            {
                this.adSlot = adSlot;
                this.listener = listener;
                this.style = style;
                this.size = size;
                this.left = left;
                this.top = top;
                this.loadListener = loadListener;
            }

            public override void onSuccess()
            {
                // The caller's optional load listener hears the outcome first, before the show
                // attempt or the failure report.
                if (this.loadListener != null)
                {
                    loadListener.onSuccess();
                }
                NativeAd.showNativeAd(adSlot, style, left, top, size, listener);
            }

            public override void onFailed()
            {
                if (this.loadListener != null)
                {
                    loadListener.onFailed();
                }
                // A failed load also reaches the show listener as the load-fail error, so a caller
                // watching only onShowFailed still sees it.
                listener.onShowFailed(CTAdError.CTAD_ERROR_LOAD_FAIL);
            }
        }

        /// <summary>
        /// 加载自渲染广告
        /// </summary>
        /// <param name="adSlot">广告位ID</param>
        /// <param name="listener">回调监听</param>
        public static void loadNativeAd (int adSlot, CTSizeModel size = null, CTAdLoadListener listener = null)
        {

            if (listener == null)
            {
                // The default listener gets the slot so its callbacks know which slot they belong
                // to.
                CTAdLoadListener CTListener = new CTAdLoadListener ();
                CTListener.adSlot = adSlot;
                UBase.Instance.Ads.requestAdsByNative (adSlot, size, CTListener);
            }
            else
            {
                listener.adSlot = adSlot;
                UBase.Instance.Ads.requestAdsByNative (adSlot, size, listener);
            }
        }

        public static void showNativeAd (int adSlot, int style, float left, float top, CTSizeModel size = null, CTNativeAdListener listener = null)
        {

            // If nothing is cached, the native draw is skipped and only onShowFailed fires, with
            // the no-cache error.
            if (!hasCache (adSlot))
            {
                if (listener == null)
                {
                    CTNativeAdListener CTListener = new CTNativeAdListener ();
                    CTListener.adSlot = adSlot;
                    CTListener.onShowFailed (CTAdError.CTAD_ERROR_NO_CACHE);
                }
                else
                {
                    // Overwrites the caller's adSlot so failure logs name this slot.
                    listener.adSlot = adSlot;
                    listener.onShowFailed (CTAdError.CTAD_ERROR_NO_CACHE);
                }
            }
            else
            {
                if (listener == null)
                {
                    CTNativeAdListener CTListener = new CTNativeAdListener ();
                    CTListener.adSlot = adSlot;
                    UBase.Instance.Ads.showAdsByNative (adSlot, style, left, top, size, null, CTListener);
                }
                else
                {
                    listener.adSlot = adSlot;
                    UBase.Instance.Ads.showAdsByNative (adSlot, style, left, top, size, null, listener);
                }
            }
        }

        public static bool hasCache (int adSlot)
        {
            return UBase.Instance.Ads.HasCache (adSlot);
        }

        public static void removeNativeAd ()
        {
            UBase.Instance.Ads.removeAdsByNative ();
        }

        public static void loadAndShowNativeAd (
            int adSlot,
            int style,
            float left,
            float top,
            CTSizeModel size = null,
            CTNativeAdListener listener = null,
            CTAdLoadListener loadListener = null)
        {
            // When the ad is already cached, loadListener is never called because no load takes
            // place; it only hears results of a load started here.
            if (hasCache (adSlot))
            {
                if (listener == null)
                {
                    CTNativeAdListener CTListener = new CTNativeAdListener ();
                    CTListener.adSlot = adSlot;
                    NativeAd.showNativeAd (adSlot, style, left, top, size, CTListener);
                }
                else
                {
                    listener.adSlot = adSlot;
                    NativeAd.showNativeAd (adSlot, style, left, top, size, listener);
                }
            }
            else
            {
                if (listener == null)
                {
                    CTNativeAdListener CTListener = new CTNativeAdListener ();
                    CTListener.adSlot = adSlot;
                    // size goes both to the load request and into the adapter, so the loaded ad
                    // and the later show use the same dimensions.
                    loadNativeAd (adSlot, size, new NativeAdLoadListener(adSlot, style, left, top, size, CTListener, loadListener));
                }
                else
                {
                    listener.adSlot = adSlot;
                    loadNativeAd (adSlot, size, new NativeAdLoadListener(adSlot, style, left, top, size, listener, loadListener));
                }

            }

        }
    }

}
