/*
 * Wraps an Android native business SDK for Unity, with UBase as a singleton built by its static
 * constructor. UBase holds the native core class and creates the Ads, Usage and ABTest facades,
 * whose constructors fetch native modules through UBase.getNativeCore. Ads posts load, show and
 * remove calls for interstitial, rewarded, banner, native and icon ads to the Android UI thread.
 * It passes AndroidJavaProxy listeners that forward native events to C# callback interfaces and
 * skip any callback left null. Usage forwards event records and ad-lifecycle counts to native
 * modules, converting dictionaries to Java maps. LogUtil formats tagged lines, prints them through
 * Unity, and can queue them for a thread that appends them to a daily file with size-based
 * backups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

namespace Torvator
{
    /// <summary>
    /// Holds Java handles resolved once in the constructor. Methods that start loads or touch views
    /// wrap their native call in runInUiThread. Getters such as HasCache and the icon-ad queries
    /// call the native side directly on the caller's thread and return its answer.
    /// </summary>
    public class Ads
    {
        /// <summary>
        /// Native module obtained through the core's modules accessor; in this class it is used
        /// only to set the template width before a native-ad request.
        /// </summary>
        private AndroidJavaObject mCarrack = null;
        private AndroidJavaClass mUnityPlayer = null;
        private AndroidJavaObject mActivity = null;
        /// <summary>
        /// Instance of the native helper; its banner and native show/remove methods are reached
        /// with CallStatic and receive the stored activity explicitly.
        /// </summary>
        private AndroidJavaObject mUnityAdHelper = null;
        /// <summary>
        /// Result of the ad manager class's getInstance, used for loading, cache checks and
        /// interstitial and rewarded display.
        /// </summary>
        private AndroidJavaObject mCTAdManager = null;
        /// <summary>
        /// Helper class used only by the two candidate-space ranking calls at the end of this
        /// class.
        /// </summary>
        private AndroidJavaClass mBBaseHelper = null;
        public Ads()
        {
            // Calling UBase.getNativeCore runs UBase's static initialization if it has not run
            // yet. When Ads is built from inside that initialization, the core field is already
            // set, because static field initializers run before the static constructor body.
            mCarrack = UBase.getNativeCore().CallStatic<AndroidJavaObject>("modules").CallStatic<AndroidJavaObject>("carrack");
            mUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // The activity is read once and reused for every UI-thread post and every helper call
            // that needs it; the field is never reassigned afterwards.
            mActivity = mUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            mUnityAdHelper = new AndroidJavaObject("com.cootek.business.func.carrack.UnityAdHelper");
            var mCTAdManagerClass = new AndroidJavaClass("com.cootek.business.ad.CTAdManager");
            mCTAdManager = mCTAdManagerClass.CallStatic<AndroidJavaObject>("getInstance");
            mBBaseHelper = new AndroidJavaClass("com.hanbridge.union.BBaseHelper");
        }

        /// <summary>
        /// Hands the delegate to the activity's runOnUiThread, so the work runs later on the
        /// Android UI thread and this method returns without waiting. Anything the delegate throws
        /// does not reach the caller of the public method that posted it.
        /// </summary>
        public void runInUiThread(AndroidJavaRunnable r)
        {
            mActivity.Call("runOnUiThread", r);
        }

        /// <summary>
        /// Both Request overloads load through Request_With_Callback with a null fetch callback, so
        /// the caller receives no success or failure signal.
        /// </summary>
        public void Request(int davinciId, int type)
        {
            Request_With_Callback(davinciId, null);
        }

        public void Request(int davinciId)
        {
            Request_With_Callback(davinciId, null);
        }

        /// <summary>
        /// 请求素材与广告位绑定
        /// </summary>
        /// <param name="davinciId"></param>
        public void Request_With_Callback(int davinciId, IOnFetchCallback onFetchCallback)
        {
            // The proxy is created on the caller's thread before posting and is captured by the
            // lambda. Its onSuccess and onFailed forward to onFetchCallback only when that
            // callback is not null.
            var loadListener = new CTAdLoadListener(onFetchCallback);

            runInUiThread(() => {
                mCTAdManager.Call("loadInterstitialAd", davinciId, loadListener);
            });
        }

        /// <summary>
        /// Queries the manager synchronously on the calling thread, writes the answer to Unity's
        /// Debug.Log, then returns it.
        /// </summary>
        public bool HasCache(int davinciId)
        {
            var hasCache = mCTAdManager.Call<bool>("hasCache", davinciId);
            Debug.Log("ad space has cache: " + hasCache);
            return hasCache;
        }

        /// <summary>
        /// 使用激励视频素材
        /// </summary>
        /// <param name="davinciId"></param>
        /// <param name="onFetchCallback"></param>
        public void showAdByReward(int davinciId, IOnFetchCallback onFetchCallback, IOnClickCallback onClickCallback, IOnCloseCallback onCloseCallback, IOnRewardCallback onRewardCallback, bool record)
        {
            // Listener for the rewarded-video interface, forwarding click, close and reward
            // events; the shown callback is null.
            var listener = new CTAdListener("com.cootek.business.ad.CTAdManager$CTRewardedVideoAdListener", null, onClickCallback, onCloseCallback, onRewardCallback);

            runInUiThread(() => {
                mCTAdManager.Call("showRewardedVideoAd", davinciId, listener);
            });
        }

        /// <summary>
        /// 显示插屏广告，素材使用素材管理id
        /// </summary>
        /// <param name="davinciId"></param>
        public void showAdByInterstitial(int davinciId, IOnFetchCallback onFetchCallback, IOnClickCallback onClickCallback, IOnCloseCallback onCloseCallback, bool record)
        {
            // Interstitial listener with click and close forwarding; the reward callback takes its
            // default of null.
            var listener = new CTAdListener("com.cootek.business.ad.CTAdManager$CTInterstitialAdListener", null, onClickCallback, onCloseCallback);

            runInUiThread(() =>
            {
                mCTAdManager.Call("showInterstitialAd", davinciId, listener);
            });
        }

        /// <summary>
        /// 请求banner素材，素材使用素材管理id
        /// </summary>
        /// <param name="davinci_id"></param>
        /// <param name="size"></param>
        public void requestAdsByBanner(int davinci_id, CTSizeModel size, IOnFetchCallback onFetchCallback)
        {
            // Goes through the same Request_With_Callback load path as an interstitial, so a
            // banner request issues the native loadInterstitialAd for davinci_id.
            Request_With_Callback(davinci_id, onFetchCallback);
        }

        /// <summary>
        /// 展示banner广告，素材使用素材管理id
        /// </summary>
        /// <param name="davinci_id"></param>
        /// <param name="size"></param>
        public void showAdsByBanner(int davinci_id, int type, CTSizeModel size, IOnShownCallback onShownCallback, IOnClickCallback onClickCallback)
        {
            // The banner listener forwards shown and click events only; its close callback is
            // null.
            var listener = new CTAdListener("com.cootek.business.ad.CTAdManager$CTBannerAdListener", onShownCallback, onClickCallback, null);
            runInUiThread(() =>
            {
                // Gravity is always 0 from this method, while davinci_id and type are passed
                // through unchanged.
                int gravity = 0;
                mUnityAdHelper.CallStatic("showBannerAd", davinci_id, mActivity, type, gravity, listener);
            });
        }

        /// <summary>
        /// Takes no id; the helper receives only the stored activity.
        /// </summary>
        public void removeAdsByBanner()
        {
            runInUiThread(() => {
                mUnityAdHelper.CallStatic("removeBannerAd", mActivity);
            });
        }

        /// <summary>
        /// Width defaults to 960 when size is null; otherwise size.width is used as is, even when
        /// zero or negative. showAdsByNative, by contrast, keeps its defaults for non-positive
        /// dimensions. setTemplateSize runs synchronously here, so it has been issued before the
        /// load call is posted to the UI thread.
        /// </summary>
        public void requestAdsByNative(int davinci_id, CTSizeModel size, IOnFetchCallback onFetchCallback)
        {
            float width = 960;
            if(size != null)
            {
                width = size.width;
            }
            mCarrack.Call("setTemplateSize", davinci_id, width);
            Request_With_Callback(davinci_id, onFetchCallback);
        }

        /// <summary>
        /// 展示原生广告，素材使用素材管理id
        /// </summary>
        /// <param name="davinci_id">adspace id</param>
        /// <param name="style">模板样式</param>
        /// <param name="left">渲染模板左上角横坐标</param>
        /// <param name="top">渲染模板左上角纵坐标</param>
        /// <param name="size">渲染模板尺寸</param>
        public void showAdsByNative(int davinci_id, int style, float left, float top, CTSizeModel size, IOnShownCallback onShownCallback, IOnClickCallback onClickCallback)
        {
            var nativeAdListener = new CTAdListener("com.cootek.business.ad.CTAdManager$CTNativeAdListener", onShownCallback, onClickCallback, null);
            runInUiThread(() => {
                string styleStr = "default";
                // Maps style 0 to 4 to native template names; any other value, e.g. 7 or -1, falls
                // back to "default".
                switch (style)
                {
                    case 0:
                        styleStr = "default";
                        break;

                    case 1:
                        styleStr = "full_v2";
                        break;

                    case 2:
                        styleStr = "feeds_banner";
                        break;

                    case 3:
                        styleStr = "full_v6";
                        break;

                    case 4:
                        styleStr = "full_bottom";
                        break;

                    default:
                        styleStr = "default";
                        break;
                }

                // These defaults are sent unless size supplies a positive value, and each
                // dimension is replaced independently. For example, a size of 320.7 by 0 sends
                // width 320 (the cast truncates) and height -2.
                int width = -1;
                int height = -2;
                if (size != null)
                {
                    if (size.width > 0)
                    {
                        width = (int)size.width;
                    }

                    if (size.height > 0)
                    {
                        height = (int)size.height;
                    }
                }

                // left and top are truncated toward zero by the int casts, so 10.9 becomes 10 and
                // -0.5 becomes 0.
                mUnityAdHelper.CallStatic("showNativeAd", davinci_id, mActivity, (int)left, (int)top, width, height, styleStr, nativeAdListener);
            });
        }

        /// <summary>
        /// Like removeAdsByBanner, passes only the stored activity, posted to the UI thread.
        /// </summary>
        public void removeAdsByNative()
        {
            runInUiThread(() => {
                mUnityAdHelper.CallStatic("removeNativeAd", mActivity);
            });
        }

        /// <summary>
        /// Creates a new Java helper object on each call and invokes a static method through it
        /// with the activity. The string is returned synchronously on the calling thread.
        /// </summary>
        public string getAppNativeVersion()
        {
            var mAppUtilClass = new AndroidJavaObject("com.hanbridge.util.AndroidUtil");
            return mAppUtilClass.CallStatic<string>("getAppNativeVersion", mActivity);
        }

        /// <summary>
        /// Each icon-ad getter constructs a new native helper object and queries it synchronously
        /// on the calling thread. This class keeps no helper between calls, so any per-id state
        /// lives on the native side.
        /// </summary>
        public string getIconAdGifUrl(int davinciId)
        {
            AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
            return  mNativeAdsHelperClass.Call<string>("getIconAdGifUrl", davinciId);
        }

        public int getIconAdMediaType(int davinciId)
        {
            AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
            return mNativeAdsHelperClass.Call<int>("getIconAdMediaType", davinciId);
        }

        public string getIconAdPackageName(int davinciId)
        {
            AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
            return mNativeAdsHelperClass.Call<string>("getIconAdPackageName", davinciId);
        }

        public string getIconAdTitle(int davinciId)
        {
            AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
            return mNativeAdsHelperClass.Call<string>("getIconAdTitle", davinciId);
        }

        public string getIconAdIconUrl(int davinciId)
        {
            AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
            return mNativeAdsHelperClass.Call<string>("getIconAdIconUrl", davinciId);
        }


        /// <summary>
        /// Click, impression and destroy actions are posted to the UI thread, each with its own new
        /// helper instance; only the click passes the activity.
        /// </summary>
        public void clickIconAd(int davinciId)
        {
            runInUiThread(() => {
                AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
                mNativeAdsHelperClass.Call("clickIconAd", davinciId, mActivity);
            });
        }

        public void recordIconAdImpression(int davinciId)
        {
            runInUiThread(() => {
                AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
                mNativeAdsHelperClass.Call("recordIconAdImpression", davinciId);
            });
        }

        public void destroyIconAd(int davinciId)
        {
            runInUiThread(() => {
                AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
                mNativeAdsHelperClass.Call("destroyIconAd", davinciId);
            });
        }

        /// <summary>
        /// This method, fetchIconAdByNetNoImpression and requestIconAdList all wrap onFetchCallback
        /// in the embedded-material fetch proxy. That proxy's onSuccess drops the native ad object
        /// and calls the parameterless onSuccess.
        /// </summary>
        public void fetchIconAdByNet(int davinciId, IOnFetchCallback onFetchCallback)
        {
            OnNativeAdFetchCallback cb = new OnNativeAdFetchCallback(onFetchCallback);

            runInUiThread(() => {
                AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
                mNativeAdsHelperClass.Call("fetchIconAdByNet", davinciId, cb);
            });
        }

        public void fetchIconAdByNetNoImpression(int davinciId, IOnFetchCallback onFetchCallback)
        {
            OnNativeAdFetchCallback cb = new OnNativeAdFetchCallback(onFetchCallback);

            runInUiThread(() => {
                AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
                mNativeAdsHelperClass.Call("fetchIconAdByNetNoImpression", davinciId, cb);
            });
        }

        /// <summary>
        /// Synchronous query on the calling thread; nothing is posted to the UI thread.
        /// </summary>
        public bool IsAppInstalled(string pkgName)
        {
            AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
            return mNativeAdsHelperClass.Call<bool>("isAppInstalled", pkgName);
        }

        public void requestIconAdList(int davinciId, IOnFetchCallback onFetchCallback)
        {
            OnNativeAdFetchCallback cb = new OnNativeAdFetchCallback(onFetchCallback);

            runInUiThread(() => {
                AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
                mNativeAdsHelperClass.Call("requestIconAdList", davinciId, cb);
            });
        }


        /// <summary>
        /// Returns the native string synchronously, unlike requestIconAdList, which posts its
        /// request and reports through callbacks.
        /// </summary>
        public string fetchIconAdList(int davinciId)
        {
            AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
            return mNativeAdsHelperClass.Call<string>("fetchIconAdList", davinciId);
        }

        /// <summary>
        /// Runs on the calling thread rather than being posted, unlike the item click and
        /// impression calls below.
        /// </summary>
        public void destroyIconAdList()
        {
            AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
            mNativeAdsHelperClass.Call("destroyIconAdList");
        }

        /// <summary>
        /// List items are addressed by ad space plus item id. The click passes the activity; the
        /// impression call does not.
        /// </summary>
        public void clickIconAdListItemById(int adSpace, int id)
        {
            runInUiThread(() => {
                AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
                mNativeAdsHelperClass.Call("clickIconAdListItemById", adSpace, id, mActivity);
            });
        }

        public void recordIconAdListItemImpression(int adSpace, int id)
        {
            runInUiThread(() => {
                AndroidJavaObject mNativeAdsHelperClass = new AndroidJavaObject("com.hanbridge.ads.NativeAdsHelper");
                mNativeAdsHelperClass.Call("recordIconAdListItemImpression", adSpace, id);
            });
        }


        /// <summary>
        /// Callback interfaces for callers to implement. Every proxy below checks its wrapped
        /// callback for null before forwarding, so passing null for one of them just drops that
        /// event.
        /// </summary>
        public interface IOnFetchCallback
        {
            void onSuccess();

            void onFailed();
        }

        public interface IOnShownCallback
        {
            void onShown();
        }

        public interface IOnClickCallback
        {
            void onClick();
        }

        public interface IOnCloseCallback
        {
            void onClose();
        }

        public interface IOnRewardCallback
        {
            /// <summary>
            /// Only CTAdListener.onReward calls this, and it always supplies fixed values rather
            /// than data from the native event.
            /// </summary>
            void onReward(float amount, string currency);
        }

        /// <summary>
        /// Implements the native embedded-material fetch callback interface. Unity routes incoming
        /// Java calls to these public methods by name and arguments. AndroidJavaProxy methods
        /// execute on the Java thread that invokes them, which need not be Unity's main thread.
        /// </summary>
        private class OnNativeAdFetchCallback : AndroidJavaProxy
        {
            private IOnFetchCallback mCallback;

            public OnNativeAdFetchCallback(IOnFetchCallback cb) : base("com.cootek.business.func.carrack.CarrackManager$OnEmbeddedMaterialFetchCallback")
            {
                mCallback = cb;
            }

            public void onFailed()
            {
                if (mCallback != null)
                {
                    mCallback.onFailed();
                }
            }

            /// <summary>
            /// Success carries no data to the C# callback.
            /// </summary>
            public void onSuccess(AndroidJavaObject ad)
            {
                if (mCallback != null)
                {
                    mCallback.onSuccess();
                }
            }
        }

        /// <summary>
        /// Implements the manager's load-listener interface for Request_With_Callback; native
        /// success and failure map one to one onto IOnFetchCallback.
        /// </summary>
        private class CTAdLoadListener : AndroidJavaProxy
        {
            private IOnFetchCallback mFetchCallback = null;
            public CTAdLoadListener(IOnFetchCallback fetchCallback) : base("com.cootek.business.ad.CTAdManager$CTAdLoadListener")
            {
                mFetchCallback = fetchCallback;
            }

            public void onSuccess()
            {
                if(mFetchCallback != null)
                {
                    mFetchCallback.onSuccess();
                }
            }

            public void onFailed()
            {
                if (mFetchCallback != null)
                {
                    mFetchCallback.onFailed();
                }
            }
        }

        /// <summary>
        /// One proxy class serves the rewarded, interstitial, banner and native listener
        /// interfaces; the Java interface name comes in as listenerName. Each event method forwards
        /// only when the matching callback was supplied.
        /// </summary>
        private class CTAdListener : AndroidJavaProxy
        {
            private IOnClickCallback mClickCallback = null;
            private IOnCloseCallback mCloseCallback = null;
            private IOnShownCallback mShownCallback = null;
            private IOnRewardCallback mRewardCallback = null;


            public CTAdListener(string listenerName, IOnShownCallback shown, IOnClickCallback click, IOnCloseCallback close, IOnRewardCallback reward = null) : base(listenerName)
            {
                mShownCallback = shown;
                mClickCallback = click;
                mCloseCallback = close;
                mRewardCallback = reward;
            }

            public void onShown()
            {
                if (mShownCallback != null)
                {
                    mShownCallback.onShown();
                }
            }

            public void onClick()
            {
                if (mClickCallback != null)
                {
                    mClickCallback.onClick();
                }
            }

            public void onClose()
            {
                if (mCloseCallback != null)
                {
                    mCloseCallback.onClose();
                }
            }

            static public void onShowFailed(int error_code)
            {
            }

            /// <summary>
            /// The native call delivers no arguments here, so the C# callback always receives an
            /// amount of 0 and an empty currency string.
            /// </summary>
            public void onReward()
            {
                if (mRewardCallback != null)
                {
                    mRewardCallback.onReward(0, "");
                }
            }
            
        }

        


        /// <summary>
        /// Converts the candidate ids to a Java list with Utility.ToJavaList. Returns the single id
        /// the helper picks by priority, computed natively and synchronously.
        /// </summary>
        public int GetHighestPriorityMaterialSpace(int[] candidateTu)
        {
            return mBBaseHelper.CallStatic<int>("getHighestPriorityMaterialSpace", Utility.ToJavaList(candidateTu));
        }

        /// <summary>
        /// Same conversion and synchronous call as GetHighestPriorityMaterialSpace, using the
        /// eCPM-based native selection instead.
        /// </summary>
        public int GetHighestEcpmMaterialSpace(int[] candidateTu)
        {
            return mBBaseHelper.CallStatic<int>("getHighestEcpmMaterialSpace", Utility.ToJavaList(candidateTu));
        }
    }
}

namespace Torvator
{
    /// <summary>
    /// Each method makes one synchronous native call on the calling thread. Most go to the usage
    /// module; the SSP methods go to the carrack module.
    /// </summary>
    public class Usage
    {
        private AndroidJavaObject mUsageManager;
        private AndroidJavaObject mCarrackManager;

        public Usage()
        {
            // Both modules come from the native core through UBase.getNativeCore, so constructing
            // Usage runs UBase's static field initializers first if they have not run.
            mUsageManager = UBase.getNativeCore().CallStatic<AndroidJavaObject>("modules").CallStatic<AndroidJavaObject>("usage");
            mCarrackManager = UBase.getNativeCore().CallStatic<AndroidJavaObject>("modules").CallStatic<AndroidJavaObject>("carrack");
        }

        /// <summary>
        /// 记录事件和事件持续时间
        /// </summary>
        /// <param name="path"></param>
        public void Record(string path)
        {
            // Path-only record; the overloads below add a map or a string value, and Java resolves
            // them by argument types.
            mUsageManager.Call("record", path);
        }

        /// <summary>
        /// 带key-value的记录方式
        /// </summary>
        /// <param name="path"></param>
        public void Record(string path, System.Collections.IDictionary value)
        {
            // Dictionary2Map converts the C# dictionary to a Java map before the call.
            mUsageManager.Call("record", path, Utility.Dictionary2Map(value));
        }

        /// <summary>
        /// 带string类型value的记录方式
        /// </summary>
        /// <param name="path"></param>
        public void Record(string path, string value)
        {
            mUsageManager.Call("record", path, value);
        }

        /// <summary>
        /// 添加事件类型的记录方式
        /// </summary>
        /// <param name="type"></param>
        /// <param name="path"></param>
        /// <param name="value"></param>
        public void RecordByType(string type, string path, System.Collections.IDictionary value)
        {
            // Same as Record with a map, plus a leading type argument sent to the separate
            // recordByType native method.
            mUsageManager.Call("recordByType", type, path, Utility.Dictionary2Map(value));
        }

        /// <summary>
        /// 带string类型value的记录方式
        /// </summary>
        /// <param name="path"></param>
        public void RecordByType(string type, string path, string value)
        {
            mUsageManager.Call("recordByType", type, path, value);
        }

        /// <summary>
        /// Also converts the dictionary with Dictionary2Map before the call.
        /// </summary>
        public void RecordForRainbow(string path, System.Collections.IDictionary value)
        {
            mUsageManager.Call("recordForRainbow", path, Utility.Dictionary2Map(value));
        }

        /// <summary>
        /// Sends only the ad space id; the overload below adds converted values.
        /// </summary>
        public void RecordADFeaturePv(int adSpace)
        {
            mUsageManager.Call("recordADFeaturePv", adSpace);
        }

        public void RecordADFeaturePv(int adSpace, System.Collections.IDictionary values)
        {
            mUsageManager.Call("recordADFeaturePv", adSpace, Utility.Dictionary2Map(values));
        }

        /// <summary>
        /// When eventId is omitted, the literal string "eventId" is sent; the shown, close and
        /// click methods likewise send "placementId" for an omitted placementId. Callers that need
        /// real ids must pass them.
        /// </summary>
        public void RecordADShouldShow(int adSpace, string eventId = "eventId")
        {
            mUsageManager.Call("recordADShouldShow", adSpace, eventId);
        }

        public void RecordADShouldShow(int adSpace, System.Collections.IDictionary values, string eventId = "eventId")
        {
            mUsageManager.Call("recordADShouldShow", adSpace, Utility.Dictionary2Map(values), eventId);
        }

        /// <summary>
        /// Unique variants call their own native methods; any deduplication happens on the native
        /// side.
        /// </summary>
        public void RecordADShouldShowUnique(int adSpace, string eventId = "eventId")
        {
            mUsageManager.Call("recordADShouldShowUnique", adSpace, eventId);
        }

        public void RecordADShouldShowUnique(int adSpace, System.Collections.IDictionary values, string eventId = "eventId")
        {
            mUsageManager.Call("recordADShouldShowUnique", adSpace, Utility.Dictionary2Map(values), eventId);
        }

        public void RecordADShown(int adSpace, string eventId = "eventId", string placementId = "placementId")
        {
            mUsageManager.Call("recordADShown", adSpace, eventId, placementId);
        }

        public void RecordADShown(int adSpace, System.Collections.IDictionary values, string eventId = "eventId", string placementId = "placementId")
        {
            mUsageManager.Call("recordADShown", adSpace, Utility.Dictionary2Map(values), eventId, placementId);
        }

        public void RecordADShownUnique(int adSpace, string eventId = "eventId", string placementId = "placementId")
        {
            mUsageManager.Call("recordADShownUnique", adSpace, eventId, placementId);
        }

        public void RecordADShownUnique(int adSpace, System.Collections.IDictionary values, string eventId = "eventId", string placementId = "placementId")
        {
            mUsageManager.Call("recordADShownUnique", adSpace, Utility.Dictionary2Map(values), eventId, placementId);
        }

        public void RecordADLoadFail(int adSpace, string eventId = "eventId")
        {
            mUsageManager.Call("recordADLoadFail", adSpace, eventId);
        }

        public void RecordADLoadFail(int adSpace, System.Collections.IDictionary values, string eventId = "eventId")
        {
            mUsageManager.Call("recordADLoadFail", adSpace, Utility.Dictionary2Map(values), eventId);
        }

        public void RecordADClose(int adSpace, string eventId = "eventId", string placementId = "placementId")
        {
            mUsageManager.Call("recordADClose", adSpace, eventId, placementId);
        }

        public void RecordADClose(int adSpace, System.Collections.IDictionary values, string eventId = "eventId", string placementId = "placementId")
        {
            mUsageManager.Call("recordADClose", adSpace, Utility.Dictionary2Map(values), eventId, placementId);
        }

        public void RecordADClick(int adSpace, string eventId = "eventId", string placementId = "placementId")
        {
            mUsageManager.Call("recordADClick", adSpace, eventId, placementId);
        }

        public void RecordADClick(int adSpace, System.Collections.IDictionary values, string eventId = "eventId", string placementId = "placementId")
        {
            mUsageManager.Call("recordADClick", adSpace, Utility.Dictionary2Map(values), eventId, placementId);
        }


        /// <summary>
        /// 发送给服务器
        /// </summary>
        public void Send()
        {
            mUsageManager.Call("send");
        }

        /// <summary>
        /// Dispatches by send_type: 3 goes to SendSSPEd and 4 to SendSSPClick. Any other value,
        /// such as 0 or 5, does nothing.
        /// </summary>
        public void SendSSP(int ad_space, int send_type, int ssp_id, string placement_id)
        {
            switch (send_type)
            {
                case 3:
                    SendSSPEd(ad_space, ssp_id, placement_id);
                    break;

                case 4:
                    SendSSPClick(ad_space, ssp_id, placement_id);
                    break;
            }
        }


        /// <summary>
        ///  有填充 展示 ssp展示成功
        /// </summary>
        /// <param name="ad_space"></param>
        /// <param name="ssp_id"></param>
        /// <param name="placement_id"></param>
        public void SendSSPEd(int ad_space, int ssp_id, string placement_id)
        {
            // The native method takes ssp_id before ad_space, the reverse of this method's
            // parameter order; SendSSPClick does the same.
            mCarrackManager.Call("sendSSPEd", ssp_id, ad_space, placement_id);
        }

        /// <summary>
        ///  有填充 点击 客户端点击ssp广告
        /// </summary>
        /// <param name="ad_space"></param>
        /// <param name="ssp_id"></param>
        /// <param name="placement_id"></param>
        public void SendSSPClick(int ad_space, int ssp_id, string placement_id)
        {
            mCarrackManager.Call("sendSSPClick", ssp_id, ad_space, placement_id);
        }
    }
}

namespace Torvator
{
    /// <summary>
    /// 日志工具
    /// </summary>
    public class LogUtil
    {

        /// <summary>
        /// 日志打印格式
        /// </summary>
        private static string logFormat = "{0} {1}/{2}: {3}";
        /// <summary>
        /// Timestamp pattern applied to DateTime.Now for each line. With logFormat, a line reads as
        /// timestamp, space, level letter, slash, tag, colon, message, e.g. "&lt;time&gt; I/Net:
        /// connected".
        /// </summary>
        static private string dateFormat = "yyyy-MM-dd HH:mm:sss";

        /// <summary>
        /// 单文件最大kb
        /// </summary>
        static int MAXSIZE = 1024 * 5;
        /// <summary>
        /// The single writer thread, started by the static constructor and never restarted; it
        /// blocks on aEvent when idle.
        /// </summary>
        static Thread writeThread;
        /// <summary>
        /// Shared by logging callers and the writer thread; each Enqueue and Dequeue happens inside
        /// Monitor.Enter/Exit on the queue itself.
        /// </summary>
        static readonly Queue<string> msgQueue;
        static readonly string filePath;
        /// <summary>
        /// Auto-reset signal: each Set wakes the writer once, and several Sets before it waits
        /// again collapse into one wake-up. That is enough because the writer drains the whole
        /// queue on each wake.
        /// </summary>
        static AutoResetEvent aEvent = new AutoResetEvent(false);
        /// <summary>
        /// Cleared by ExitThread to end the writer loop.
        /// </summary>
        static bool isWriterRunning = true;
        /// <summary>
        /// Off by default, so log calls only print until EnableLogWriter(true); while it is off,
        /// the writer thread just waits.
        /// </summary>
        static bool enableLog2File = false;
        static bool enableLog = true;

        /// <summary>
        /// Runs once, before first use of LogUtil. The queue is assigned before writeThread.Start,
        /// so the writer never sees it null. filePath gets a trailing slash so file names can be
        /// appended directly.
        /// </summary>
        static LogUtil()
        {
            filePath = GetFilePath() + "/";
            PrintLog(filePath);
            writeThread = new Thread(WriteMsg);
            msgQueue = new Queue<string>();
            writeThread.Start();
        }

        /// <summary>
        /// Takes effect on the next log call. Messages logged while file logging is off are never
        /// queued, so they are not written later.
        /// </summary>
        public static void EnableLogWriter(bool enable)
        {
            enableLog2File = enable;
        }

        /// <summary>
        /// Affects only Unity console output in PrintLog; file writing is controlled separately by
        /// enableLog2File.
        /// </summary>
        public static void EnableLog(bool enable)
        {
            enableLog = enable;
        }

        /// <summary>
        /// Exit thread
        /// </summary>
        public static void ExitThread()
        {
            // Clearing the flag before signalling lets a writer blocked in WaitOne wake, re-check
            // the loop condition and return. Messages queued after its last drain stay in the
            // queue.
            isWriterRunning = false;
            aEvent.Set();
        }

        /// <summary>
        /// Queues the line and signals the writer only when file logging is enabled, then prints it
        /// either way. LogWarn and LogError differ only in the level letter, W or E.
        /// </summary>
        public static void LogInfo(string tag, string msg)
        {
            string log = string.Format(logFormat, System.DateTime.Now.ToString(dateFormat), "I", tag, msg);
            if (enableLog2File)
            {
                Monitor.Enter(msgQueue);
                msgQueue.Enqueue(log);
                Monitor.Exit(msgQueue);
                aEvent.Set();
            }
            
            PrintLog(log);
        }

        public static void LogWarn(string tag, string msg)
        {
            string log = string.Format(logFormat, System.DateTime.Now.ToString(dateFormat), "W", tag, msg);
            if (enableLog2File)
            {
                Monitor.Enter(msgQueue);
                msgQueue.Enqueue(log);
                Monitor.Exit(msgQueue);
                aEvent.Set();
            }

            PrintLog(log);
        }

        public static void LogError(string tag, string msg)
        {
            string log = string.Format(logFormat, System.DateTime.Now.ToString(dateFormat), "E", tag, msg);
            if (enableLog2File)
            {
                Monitor.Enter(msgQueue);
                msgQueue.Enqueue(log);
                Monitor.Exit(msgQueue);
                aEvent.Set();
            }
            
            PrintLog(log);
        }

        /// <summary>
        /// write log
        /// </summary>
        private static void WriteMsg()    
        {
            

            // Each pass either drains the queue into the file or only waits, depending on
            // enableLog2File at the moment the pass starts.
            while (isWriterRunning)
            {
                if (enableLog2File) //open writer
                {
                    // Checked on every wake, so a deleted log folder is recreated.
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }

                    // The name comes from the current day as year-month-day followed by
                    // -unity.log. It is rebuilt on each wake, so lines drained after midnight go
                    // to the new day's file.
                    string sPath = filePath + DateTime.Now.ToString("yyyy-MM-dd") + "-unity.log";
                    StreamWriter sw = new StreamWriter(sPath, true);
                    // Drains until empty, taking the lock only around each Dequeue; messages
                    // enqueued during the drain are written in the same pass.
                    while (msgQueue.Count > 0)
                    {
                        Monitor.Enter(msgQueue);
                        string msg = msgQueue.Dequeue();
                        Monitor.Exit(msgQueue);
                        sw.WriteLine(msg);
                        // GetFileSize returns whole kilobytes, so with MAXSIZE 5120 rotation
                        // starts once the file on disk exceeds 5120 KB; e.g. 5,243,904 bytes gives
                        // 5121.
                        if (GetFileSize(sPath) > MAXSIZE)
                        {
                            // Rotation order: flush and close so the copy sees every written line,
                            // copy to the next free backup name, truncate by reopening with append
                            // false, then reopen for appending.
                            sw.Flush();
                            sw.Close();
                            CopyToBak(sPath);
                            sw = new StreamWriter(sPath, false);
                            sw.Write("");
                            sw.Flush();
                            sw.Close();
                            sw = new StreamWriter(sPath, true);
                        }
                    }

                    // Closing after each drain releases the file between wakes; the thread then
                    // blocks until the next Set.
                    sw.Flush();
                    sw.Close();
                    aEvent.WaitOne();
                }
                else
                {
                    // While file logging is off the writer only waits; it is woken by ExitThread
                    // or by a log call made after logging is enabled.
                    aEvent.WaitOne();
                }

            }
        }

        /// <summary>
        /// get file size
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private static long GetFileSize(string fileName)
        {
            // Returns 0 when the file does not exist. Otherwise it returns the length in bytes
            // divided by 1024 with integer truncation, e.g. 2047 bytes gives 1.
            long result = 0;
            if (File.Exists(fileName))
            {
                result = new FileInfo(fileName).Length / 1024;
                Console.WriteLine(result);
            }

            return result;
        }

        /// <summary>
        /// Copy to bak
        /// </summary>
        /// <param name="sFileName"></param>
        private static void CopyToBak(string sFileName)
        {
            // Searches upward from 1 for an unused suffix. With x.log.1.BAK and x.log.2.BAK
            // present, the copy goes to x.log.3.BAK, so existing backups are never overwritten.
            int n = 0;
            string sBakName = "";
            do
            {
                n += 1;
                sBakName = sFileName + "." + n + ".BAK";
            }
            while (File.Exists(sBakName));
            File.Copy(sFileName, sBakName);
        }

        /// <summary>
        /// get file path
        /// </summary>
        /// <returns></returns>
        private static string GetFilePath()
        {
            string filePath;
            // Android uses the persistent data path; platforms other than Android and iOS use the
            // data path.
            if (Application.platform == RuntimePlatform.Android)
            {
                filePath = Application.persistentDataPath;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Drops the last five characters of the data path, cuts at the last slash and
                // appends /Documents. E.g. "/p/q/r/stuv" becomes "/p/q/r", then "/p/q", then
                // "/p/q/Documents".
                string path = Application.dataPath;
                string sub = path.Substring(0, path.Length - 5);
                filePath = sub.Substring(0, sub.LastIndexOf('/')) + "/Documents";
            }
            else
            {
                filePath = Application.dataPath;
            }

            PrintLog("FilePath: " + filePath);
            return filePath;
        }

        /// <summary>
        /// Print log
        /// </summary>
        /// <param name="log"></param>
        private static void PrintLog(string log)
        {
            // Gated only by enableLog. It also works when called from the static constructor,
            // because enableLog's field initializer runs before that constructor body.
            if (enableLog)
                Debug.Log(log);
        }
    }
}

namespace Torvator
{
    /// <summary>
    /// Singleton created eagerly in the static constructor. The first use of any static member,
    /// including getNativeCore from Ads or Usage, creates the Java class handles and then the
    /// instance.
    /// </summary>
    public class UBase
    {
        /// <summary>
        /// Readonly, and assigned only by the static constructor.
        /// </summary>
        private static readonly UBase instance = null;

        private static readonly AndroidJavaClass bbase = new AndroidJavaClass("com.cootek.business.BBaseCore");
        private static readonly AndroidJavaClass bbaseHelper = new AndroidJavaClass("com.hanbridge.union.BBaseHelper");
        private static readonly AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        /// <summary>
        /// Activity read once during type initialization and used for e-mail feedback and
        /// permission requests.
        /// </summary>
        private static readonly AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        public static string TestToken = "YOUR_TEST_TOKEN";

        ~UBase()
        {
        }

        /// <summary>
        /// The field initializers above run first, so bbase, bbaseHelper and activity already exist
        /// when the instance constructor builds Usage, Ads and ABTest, which call back into
        /// getNativeCore.
        /// </summary>
        static UBase()
        {
           instance = new UBase();
        }
        /// <summary>
        /// Returns the core class handle typed as AndroidJavaObject; callers reach native modules
        /// with CallStatic on it.
        /// </summary>
        public static AndroidJavaObject getNativeCore()
        {
            return bbase;
        }

        private UBase()
        {
            // Usage and Ads resolve their native modules in their constructors, so a failure there
            // surfaces as a type initialization error the first time UBase is used.
            usage = new Usage();
            ads = new Ads();
            abtest = new ABTest();
        }

        private Usage usage;
        private Ads ads;
        private ABTest abtest;

        public static UBase Instance
        {
            get
            {
                return instance;
            }
        }

        public Usage Usage
        {
            get
            {
                return usage;
            }
        }

        public Ads Ads
        {
            get
            {
                return ads;
            }
        }

        public ABTest ABTest
        {
            get
            {
                return abtest;
            }
        }

        /// <summary>
        /// Token get and set are static calls on the core class, made synchronously on the calling
        /// thread.
        /// </summary>
        public string GetToken()
        {
            return bbase.CallStatic<string>("getToken");
        }

        public void SetToken(string token)
        {
            bbase.CallStatic("setToken", token);
        }

        public string GetChannelCode()
        {
            return bbase.CallStatic<string>("getChannelCode");
        }

        public bool IsDebug()
        {
            return bbase.CallStatic<bool>("isDebug");
        }

        /// <summary>
        /// Debug is set through the helper class but read back from the core class in IsDebug.
        /// </summary>
        public void SetDebug(bool debug)
        {
            bbaseHelper.CallStatic("setDebug", debug);
        }

        public void AcceptGDPR()
        {
            bbaseHelper.CallStatic("acceptGdpr");
        }

        /// <summary>
        /// Kept in Unity's PlayerPrefs under its own key, returning 0 when never set; AcceptGDPR
        /// neither reads nor writes it.
        /// </summary>
        public static int IsGdprAccepted
        {
            get
            {
                return PlayerPrefs.GetInt("GDPR_ACCEPTED", 0);
            }

            set
            {
                PlayerPrefs.SetInt("GDPR_ACCEPTED", value);
            }
        }

        /// <summary>
        /// The two overloads reach the native overloads by argument count: app name only, or an
        /// explicit subject and body.
        /// </summary>
        public void EmailFeedBack(string email, string appName)
        {
            bbaseHelper.CallStatic("emailFeedBack", activity, email, appName);
        }

        public void EmailFeedBack(string email, string subject, string body)
        {
            bbaseHelper.CallStatic("emailFeedBack", activity, email, subject, body);
        }


        public void EnableSplash(bool enable)
        {
            bbaseHelper.CallStatic("enableSplash", enable);
        }

        /// <summary>
        /// Adapts IPermissionCallback to the native permission callback. The native side pulls the
        /// wanted permissions through permissions() and reports results as Java lists, which are
        /// converted to List&lt;string&gt; before forwarding. It has no null check, relying on
        /// RequestPermissions building it only for a non-null callback.
        /// </summary>
        private sealed class PermissionCallback : AndroidJavaProxy
        {
            private IPermissionCallback _permissionCallback;

            public PermissionCallback(IPermissionCallback callback) : base("com.hanbridge.union.callback.PermissionRequestCallback")
            {
                _permissionCallback = callback;
            }

            /// <summary>
            /// Converts the caller's permission list to a Java list each time the native side asks
            /// for it.
            /// </summary>
            public AndroidJavaObject permissions()
            {
                return Utility.ToJavaList(_permissionCallback.permissions());
            }

            public void onGranted(AndroidJavaObject permissions)
            {
                List<string> cs_permissions = Utility.ToCSharpList(permissions);
                _permissionCallback.onGranted(cs_permissions);
            }

            public void onDenied(AndroidJavaObject permissions)
            {
                List<string> cs_permissions = Utility.ToCSharpList(permissions);
                _permissionCallback.onDenied(cs_permissions);
            }
        }

        /// <summary>
        /// With a null callback the native request is still made, with null in place of the proxy.
        /// </summary>
        public void RequestPermissions(IPermissionCallback callback)
        {
            if (callback != null)
            {
                PermissionCallback proxy = new PermissionCallback(callback);
                bbaseHelper.CallStatic("requestPermission", activity, proxy);
            }
            else
            {
                bbaseHelper.CallStatic("requestPermission", activity, null);
            }
        }

    }
}
