/*
 * Gives the game one shared entry point for its ad calls. Each rewarded, interstitial, banner,
 * native and icon method passes its slot and listener to the matching static helper class. That
 * helper checks the cache and chooses between loading, showing and reporting failure. The
 * native-ad overloads that take corner arrays turn a UI rectangle into a top-left position and a
 * size before passing it on, and GetCorners produces such an array from a RectTransform, so the
 * two are used in that order. Cache checks and the should-show record go straight to
 * UBase.Instance.
 */
using System.Collections.Generic;

using static Torvator.Ads;

using UnityEngine;

using Telnoza.Game.SDK;

namespace Torvator
{
    /// <summary>
    /// CTAdManager
    /// </summary>
    public class CTAdManager
    {
        /// <summary>
        /// Created when the type is first used; the empty static constructor below ties this
        /// initializer to first access of the class.
        /// </summary>
        private static readonly CTAdManager instance = new CTAdManager ();

        static CTAdManager ()
        {
        }

        /// <summary>
        /// Instance 
        /// </summary>
        public static CTAdManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// loadRewardedVideoAd 加载激励视频
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        public void LoadRewardedVideoAd (int adSlot, CTAdLoadListener listener = null)
        {
            // The listener is passed through unchanged, so a null reaches the request as is; the
            // show methods instead substitute a default logging listener.
            RewardAd.loadRewardedVideoAd (adSlot, listener);
        }

        /// <summary>
        /// showRewardedVideoAd 播放激励
        /// </summary>
        /// <param name="adSlot">广告位Id</param>

        public void ShowRewardedVideoAd (int adSlot, CTRewardedVideoAdListener listener = null)
        {
            RewardAd.showRewardedVideoAd (adSlot, listener);
        }

        /// <summary>
        /// loadAndShowRewardAd 加载并播放激励
        /// </summary>
        /// <param name="adSlot">广告位Id</param>

        public void LoadAndShowRewardAd (int adSlot, CTRewardedVideoAdListener listener = null)
        {
            // If the slot is already cached this shows at once; otherwise it loads first and shows
            // from the load callback, and a failed load is reported through listener.onShowFailed.
            RewardAd.loadAndShowRewardAd (adSlot, listener);
        }

        /// <summary>
        /// loadInterstitialAd 加载插屏广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        public void LoadInterstitialAd (int adSlot, CTAdLoadListener listener = null)
        {
            InterstitialAd.loadInterstitialAd (adSlot, listener);
        }

        /// <summary>
        /// showInterstitialAd 播放插屏广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        public void ShowInterstitialAd (int adSlot, CTInterstitialAdListener listener = null)
        {
            InterstitialAd.showInterstitialAd (adSlot, listener);
        }

        /// <summary>
        /// loadAndShowInterstitialAd 加载并播放插屏广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        public void LoadAndShowInterstitialAd (int adSlot, CTInterstitialAdListener listener = null)
        {
            InterstitialAd.loadAndShowInterstitialAd (adSlot, listener);
        }

        /// <summary>
        /// loadBannerAd 加载banner广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        /// <param name="size">横幅大小</param>
        public void LoadBannerAd (int adSlot, CTSizeModel size = null, CTAdLoadListener listener = null)
        {
            BannerAd.loadBannerAd (adSlot, size, listener);
        }

        /// <summary>
        /// showBannerAd 播放banner广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        /// <param name="type">位置</param>
        /// <param name="size">横幅大小</param>
        public void ShowBannerAd (int adSlot, BannerShowType type, CTSizeModel size = null, CTBannerAdListener listener = null)
        {
            // The position enum crosses to the helper as its underlying integer, so renumbering
            // BannerShowType changes what is sent.
            BannerAd.showBannerAd (adSlot, (int) type, size, listener);
        }

        /// <summary>
        /// loadAndShowBannerAd 加载并播放banner广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        /// <param name="type">位置</param>
        /// <param name="size">横幅大小</param>
        public void LoadAndShowBannerAd (int adSlot, BannerShowType type, CTSizeModel size = null, CTBannerAdListener listener = null)
        {
            BannerAd.loadAndShowBannerAd (adSlot, (int) type, size, listener);
        }

        /// <summary>
        /// removeBannerAd 销毁Banner
        /// </summary>
        public void RemoveBannerAd ()
        {
            BannerAd.removeBannerAd ();
        }

        /// <summary>
        /// loadNativeAd 加载自渲染广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        public void LoadNativeAd (int adSlot, CTSizeModel size = null, CTAdLoadListener listener = null)
        {
            NativeAd.loadNativeAd (adSlot, size, listener);
        }

        /// <summary>
        /// showNativeAd 播放原生广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        /// <param name="style">模板</param>
        /// <param name="left">距离屏幕左侧距离</param>
        /// <param name="top">距离屏幕上侧距离</param>
        public void ShowNativeAd (int adSlot, int style, float left, float top, CTSizeModel size = null, CTNativeAdListener listener = null)
        {
            NativeAd.showNativeAd (adSlot, style, left, top, size, listener);
        }

        /// <summary>
        /// showNativeAd 播放原生广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        /// <param name="style">样式</param>
        /// <param name="corners">RectTransform中的corners</param>
        public void ShowNativeAd (int adSlot, int style, Vector3[] corners, CTNativeAdListener listener = null)
        {
            // GetWorldCorners orders corners bottom-left, top-left, top-right, bottom-right, so
            // index 1 is top-left and index 3 bottom-right. Unity screen y grows upward, so
            // subtracting from Screen.height gives a top-down offset. Example: height 1920,
            // corners[1]=(100,1800), corners[3]=(500,1400) gives x=100, y=120, width=400,
            // height=520-120=400. The casts drop the fractional part.
            int x = (int) corners[1].x;
            int y = (int) (Screen.height - corners[1].y);

            int width = (int) corners[3].x - x;
            int height = (int) (Screen.height - corners[3].y) - y;

            CTSizeModel size = new CTSizeModel (width, height);

            // x and y widen back to float for the helper's left and top parameters.
            NativeAd.showNativeAd (adSlot, style, x, y, size, listener);

        }

        /// <summary>
        /// loadAndShowNativeAd 加载并播放原生广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        /// <param name="style">模板</param>
        /// <param name="left">距离屏幕左侧距离</param>
        /// <param name="top">距离屏幕上侧距离</param>

        public void LoadAndShowNativeAd (int adSlot, int style, float left, float top, CTSizeModel size = null, CTNativeAdListener listener = null)
        {
            NativeAd.loadAndShowNativeAd (adSlot, style, left, top, size, listener);
        }

        /// <summary>
        /// loadAndShowNativeAd 加载并播放原生广告
        /// </summary>
        /// <param name="adSlot">广告位Id</param>
        /// <param name="style">模板</param>
        /// <param name="corners">RectTransform中的corners</param>
        public void LoadAndShowNativeAd (int adSlot, int style, Vector3[] corners, CTNativeAdListener listener = null, CTAdLoadListener loadListener = null)
        {
            // Same conversion as the ShowNativeAd overload above; loadListener additionally hears
            // whether the load succeeded or failed before the show is tried.
            int x = (int) corners[1].x;
            int y = (int) (Screen.height - corners[1].y);

            int width = (int) corners[3].x - x;
            int height = (int) (Screen.height - corners[3].y) - y;

            CTSizeModel size = new CTSizeModel (width, height);

            NativeAd.loadAndShowNativeAd (adSlot, style, x, y, size, listener, loadListener);
        }

        /// <summary>
        /// removeNativeAd 销毁自渲染广告
        /// </summary>
        public void RemoveNativeAd ()
        {
            NativeAd.removeNativeAd ();
        }

        /// <summary>
        /// hasCache 是否已有缓存
        /// </summary>
        /// <param name="adSlot">广告位Id</param>

        public bool HasCache (int adSlot)
        {
            // This is the same query the format helpers run before showing, so true here means
            // their show paths would not report the no-cache error at this moment.
            return UBase.Instance.Ads.HasCache (adSlot);
        }

        public void RecordADShouldShow (int adSlot)
        {
            // The dictionary holds a single entry, sdk_id set to 1, sent along with the slot.
            Dictionary<string, int> properties = new Dictionary<string, int> { };
            properties.Add ("sdk_id", (int) 1);
            UBase.Instance.Usage.RecordADShouldShow (adSlot, properties, "eventId");
        }

        /// <summary>
        /// GetCorners
        /// </summary>
        /// <param name="rectTransform">UGUI布局</param>
        /// <param name="isScreenSpaceCamera">是否是ScreenSpaceCamera</param>
        public Vector3[] GetCorners (RectTransform rectTransform, bool isScreenSpaceCamera = true)
        {
            // GetWorldCorners fills exactly four entries, so the array needs length 4.
            Vector3[] corners = new Vector3[4];

            rectTransform.GetWorldCorners (corners);
            // For a screen-space-camera canvas the world corners are projected through Camera.main
            // into pixel coordinates; otherwise they are returned untouched and ShowNativeAd reads
            // them as pixels directly.
            if (isScreenSpaceCamera)
            {
                for (int i = 0; i <= 3; i++)
                {
                    corners[i] = Camera.main.WorldToScreenPoint (corners[i]);
                }
            }

            return corners;
        }

        /// <summary>
        /// 加载图标广告
        /// </summary>
        public void LoadIconAd (int adSlot, CTIconAdListener listener = null)
        {
            // IconAd.loadIconAd destroys the slot's current icon ad before requesting a new one.
            IconAd.loadIconAd (adSlot, listener);
        }

        /// <summary>
        /// 获取一个图标广告
        /// </summary>
        public CTIconAd FetchIconAd (int adSlot)
        {
            // Builds a new CTIconAd from the native getters on every call rather than returning a
            // cached object.
            return IconAd.fetchIconAd (adSlot);
        }

    }

}
