/*
 * Static banner-ad calls over UBase.Instance.Ads: load a slot, show it if cached, load and then
 * show, and remove the banner. loadAndShowBannerAd shows at once on a cache hit. Otherwise it
 * loads with an internal listener whose success calls showBannerAd and whose failure reports a
 * load error to the caller's listener.
 */
namespace Torvator
{
    // banner 广告接口
    public class BannerAd
    {
        /// <summary>
        /// Bridges a load into a show by keeping the show arguments until the load reports back.
        /// </summary>
        private class BannerAdLoadListener : CTAdLoadListener
        {
            protected int type;
            protected CTSizeModel size;
            protected CTBannerAdListener listener;
            public BannerAdLoadListener(int adSlot, int type, CTSizeModel size, CTBannerAdListener listener)
            {
                // adSlot is the base class field, so the load's log lines and the later show use
                // the same slot.
                this.adSlot = adSlot;
                this.type = type;
                this.size = size;
                this.listener = listener;
            }

            public override void onSuccess()
            {
                // showBannerAd checks the cache again, so a success with nothing cached still ends
                // in a no-cache failure.
                BannerAd.showBannerAd(adSlot, type, size, listener);
            }

            public override void onFailed()
            {
                listener.onShowFailed(CTAdError.CTAD_ERROR_LOAD_FAIL);
            }
        }

        public static void loadBannerAd (int adSlot, CTSizeModel size = null, CTAdLoadListener listener = null)
        {
            UBase.Instance.Ads.requestAdsByBanner (adSlot, size, listener);
        }

        public static void showBannerAd (int adSlot, int type, CTSizeModel size = null, CTBannerAdListener listener = null)
        {
            // A missing listener is replaced with a default one, so the failure has somewhere to
            // go; adSlot is set in both cases.
            CTBannerAdListener CTListener = listener ?? new CTBannerAdListener ();
            CTListener.adSlot = adSlot;
            if (!hasCache (adSlot))
            {
                CTListener.onShowFailed (CTAdError.CTAD_ERROR_NO_CACHE);
            }
            else
            {
                UBase.Instance.Ads.showAdsByBanner (adSlot, type, size, CTListener, CTListener);
            }
        }

        public static bool hasCache (int adSlot)
        {
            return UBase.Instance.Ads.HasCache (adSlot);
        }

        public static void loadAndShowBannerAd (int adSlot, int type, CTSizeModel size = null, CTBannerAdListener listener = null)
        {
            CTBannerAdListener CTListener = listener ?? new CTBannerAdListener ();
            CTListener.adSlot = adSlot;
            if (hasCache (adSlot))
            {
                showBannerAd (adSlot, type, size, CTListener);
            }
            else
            {
                loadBannerAd (adSlot, size, new BannerAdLoadListener (adSlot, type, size, CTListener));
            }
        }

        public static void removeBannerAd ()
        {
            UBase.Instance.Ads.removeAdsByBanner ();
        }
    }

}
