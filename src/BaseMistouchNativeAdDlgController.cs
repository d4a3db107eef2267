/*
 * Shows a native ad inside a dialog. It picks an ad space by cycling through the configured list,
 * hides the ad panel and asks the ad manager to load and show the ad into the NativeAdArea
 * rectangle. On load success it slides ContentPanel to GetChangeY and reveals AdPanel. Update, the
 * listener callbacks and the coroutines share requeseAdTime, isRequestAd, hasShownAd and
 * hasRecordTimeOut, and use them to log how long the ad took, a six-second timeout, or that no ad
 * was shown. OnPreDestroy removes the ad and preloads the same space for the next dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using uframework;
using Torvator;
using UnityEngine;
using Telnoza.Game.SDK;

public abstract class BaseMistouchNativeAdDlgController<A> : AdButtonDlgController<A> where A : DialogUIAnimateBase
{
    #region UI

    /// <summary>
    /// Seconds since the load-and-show request. Update adds to it only while isRequestAd is true;
    /// it is logged as the load time, and ShowAdPanel uses it to pad the reveal delay.
    /// </summary>
    protected float requeseAdTime = 0;
    /// <summary>
    /// True from the request until either listener fires; Update uses it to decide whether the
    /// timer runs.
    /// </summary>
    protected bool isRequestAd = false;

    /// <summary>
    /// Set once AdPanel has been revealed; it suppresses the timeout record in Update and the
    /// "none" record in OnPreDestroy.
    /// </summary>
    private bool hasShownAd = false;
    /// <summary>
    /// Ensures the timeout event is logged at most once per dialog instance.
    /// </summary>
    private bool hasRecordTimeOut = false;
    /// <summary>
    /// Space chosen by ShowNativeAd; OnPreDestroy and the hidden-dialog branch reload this same
    /// space.
    /// </summary>
    private int adSpace;

    /// <summary>
    /// Round-robin cursor into the config list. Because it is a static field in a generic class,
    /// each closed type (each A) keeps its own cursor, shared by all dialogs of that type.
    /// </summary>
    private static int curIndex = 0;

    protected RectTransform contentTransform;
    protected GameObject adPanel;

    /// <summary>
    /// Starts hidden and is revealed by ShowCloseButton, ShowAdPanel, the six-second
    /// AutoShowCloseButton or the show-failed callback, whichever comes first; a null reference is
    /// skipped everywhere.
    /// </summary>
    public GameObject btnClose;

    /// <summary>
    /// Value logged as ad_name in the inventory event each time ShowNativeAd runs with canShow
    /// true.
    /// </summary>
    public abstract string GetNativeAdName();
    /// <summary>
    /// Local Y that ContentPanel is moved to when the ad panel appears.
    /// </summary>
    public abstract float GetChangeY();

    #endregion

    #region 原生多位置相关

    /// <summary>
    /// Returns the next space id and advances the cursor, wrapping at the end: with list {3, 7} and
    /// cursor 0, successive calls return 3, 7, 3. A null or empty list yields 0 and leaves the
    /// cursor alone. Taking the cursor modulo the length keeps the index valid if the list got
    /// shorter since the last call.
    /// </summary>
    private static int GetNextAdSpace()
    {
        var space = Encourage.Instance.Config.nativeTu;
        if (space == null || space.Length < 1)
            return 0;
        var result = space[curIndex % space.Length];
        curIndex = (curIndex + 1) % space.Length;
        Debug.Log("==> ad native : " + result);
        return result;
    }

    /// <summary>
    /// 轮询加载广告位置，已经缓存的广告位置，直接展示
    /// </summary>
    private int GetNativeAdSpace()
    {
        // If the first space has no cached ad, a load is started for it and the next space is
        // tried. That one is loaded too if uncached, and it is returned whether or not its ad is
        // ready, so one call can advance the cursor by two.
        var result = GetNextAdSpace();
        if (CTAdManager.Instance.HasCache(result) == false)
        {
            CTAdManager.Instance.LoadNativeAd(result, null, null);
            result = GetNextAdSpace();
            if (CTAdManager.Instance.HasCache(result) == false)
            {
                CTAdManager.Instance.LoadNativeAd(result, null);
            }
        }
        return result;
    }
    #endregion

    #region UI

    /// <summary>
    /// Runs each frame: adds to the request time, and once six seconds pass without the panel
    /// shown, logs a single timeout event.
    /// </summary>
    public void Update()
    {
        if (isRequestAd == true)
            requeseAdTime += Time.deltaTime;
        if (requeseAdTime >= 6 && isRequestAd == true && hasShownAd == false && hasRecordTimeOut == false)
        {
            hasRecordTimeOut = true;
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["timedifference"] = "timeout";
            UBase.Instance.Usage.Record(UsageConst.v_timedifference_nativeTimeRecord, dic);
        }
    }

    /// <summary>
    /// With canShow false no ad is requested and only the close button appears after 0.2 s.
    /// Otherwise the dialog needs children named ContentPanel, AdPanel and AdPanel/NativeAdArea,
    /// because Transform.Find returns null for a missing child and the chained calls then throw.
    /// </summary>
    public void ShowNativeAd(bool canShow = true)
    {
        if (canShow == false)
        {
            StartCoroutine(ShowCloseButton());
            return;
        }
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("ad_name", GetNativeAdName());
        UBase.Instance.Usage.Record(UsageConst.CUSTOM_AD_INVENTORY, dic);
        // Chosen before the request so OnPreDestroy can later preload the same space.
        adSpace = GetNativeAdSpace();

        contentTransform = transform.Find("ContentPanel").GetComponent<RectTransform>();
        adPanel = transform.Find("AdPanel").gameObject;

        var vec = contentTransform.localPosition;
        contentTransform.localPosition = new Vector3(vec.x, vec.y, vec.z);
        // The panel stays hidden until the ad has loaded, so the empty ad area is never shown.
        adPanel.SetActive(false);

        var rect = adPanel.transform.Find("NativeAdArea").GetComponent<RectTransform>();
        // The screen corners of NativeAdArea tell the ad manager where to place the native view.
        var corners = CTAdManager.Instance.GetCorners(rect);

        // Fallback so the close button appears after six seconds even if no listener ever fires.
        StartCoroutine(AutoShowCloseButton());

        // In the editor no ad is requested; the panel is shown after 0.5 s as if a load had
        // succeeded.
        if (Platform.Editor == true)
        {
            StartCoroutine(AfterRewardAdShown());
            return;
        }
        // The timer restarts here, and Update counts it up until a listener clears isRequestAd.
        requeseAdTime = 0f;
        isRequestAd = true;

        // The first listener handles a failed show by revealing the close button at once; the
        // second handles a successful load.
        CTAdManager.Instance.LoadAndShowNativeAd(adSpace, 0, corners, new NativeAdListener(() =>
        {
            if (btnClose != null)
                btnClose.SetActive(true);
            isRequestAd = false;
        }), new NativeLoadListener(() =>
        {
            isRequestAd = false;
            if (gameObject.activeInHierarchy) //异步请求 如果当前物体是激活的
            {
                // StartCoroutine needs an active object, which is why an inactive dialog takes the
                // else branch instead; the elapsed time is logged only when the panel is actually
                // shown.
                StartCoroutine(ShowAdPanel());
                Dictionary<string, object> d = new Dictionary<string, object>();
                d["timedifference"] = requeseAdTime;
                UBase.Instance.Usage.Record(UsageConst.v_timedifference_nativeTimeRecord, d);
            }
            else //请求广告回来之后不再进行物体的激活处理
            {
                // The loaded ad is discarded and the same space reloaded so it stays cached.
                CloseAndPerLoadNative();
            }

        }));
    }


    /// <summary>
    /// Adapts the SDK show listener to a plain callback run after the base handling when showing
    /// fails; a null action is ignored.
    /// </summary>
    private class NativeAdListener : CTNativeAdListener
    {
        private Action failAction = null;
        public NativeAdListener(Action fail)
        {
            failAction = fail;
        }

        public override void onShowFailed(CTAdError error)
        {
            base.onShowFailed(error);
            if (failAction != null)
                failAction();
        }
    }

    /// <summary>
    /// Adapts the SDK load listener to a plain callback run after the base handling on load
    /// success.
    /// </summary>
    private class NativeLoadListener : CTAdLoadListener
    {
        private Action successAction = null;
        public NativeLoadListener(Action success)
        {
            successAction = success;
        }
        public override void onSuccess()
        {
            base.onSuccess();
            if (successAction != null)
                successAction();
        }
    }

    /// <summary>
    /// Editor-only path: after 0.5 s it moves ContentPanel to GetChangeY, shows AdPanel and marks
    /// the ad shown, then starts the 0.2 s close-button reveal. It looks the children up again
    /// instead of using the fields.
    /// </summary>
    private IEnumerator AfterRewardAdShown()
    {
        yield return new WaitForSeconds(0.5f);
        var _contentTransform = transform.Find("ContentPanel").GetComponent<RectTransform>();
        var vec = _contentTransform.localPosition;
        _contentTransform.localPosition = new Vector3(vec.x, GetChangeY(), vec.z);
        transform.Find("AdPanel").gameObject.SetActive(true);

        hasShownAd = true;

        StartCoroutine(ShowCloseButton());

    }

    private IEnumerator ShowCloseButton()
    {
        yield return new WaitForSeconds(0.2f);
        if (btnClose != null)
            btnClose.SetActive(true);
    }

    /// <summary>
    /// Waits until at least 0.5 s have passed since the request: a load taking 0.2 s waits 0.3 s
    /// more, one taking 0.8 s waits 0. It then moves ContentPanel, shows AdPanel, marks it shown
    /// and reveals the close button 0.2 s later.
    /// </summary>
    IEnumerator ShowAdPanel()
    {
        yield return new WaitForSeconds(requeseAdTime > 0.5f ? 0f : (0.5f - requeseAdTime));
        var vec = contentTransform.localPosition;
        contentTransform.localPosition = new Vector3(vec.x, GetChangeY(), vec.z);
        adPanel.SetActive(true);
        hasShownAd = true;
        yield return new WaitForSeconds(0.2f);
        if (btnClose != null)
            btnClose.SetActive(true);

    }

    /// <summary>
    /// Started for every real or editor show; activating an already active button changes nothing.
    /// </summary>
    IEnumerator AutoShowCloseButton()
    {
        yield return new WaitForSeconds(6f);
        if (btnClose != null)
            btnClose.SetActive(true);
    }

    /// <summary>
    /// Base teardown runs first. Then "none" is logged if the panel never appeared, and the ad is
    /// removed and the same space preloaded.
    /// </summary>
    protected override void OnPreDestroy()
    {
        base.OnPreDestroy();
        if (hasShownAd == false)
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["timedifference"] = "none";
            UBase.Instance.Usage.Record(UsageConst.v_timedifference_nativeTimeRecord, dic);
        }
        CloseAndPerLoadNative();
    }

    /// <summary>
    /// Removes the current native ad view and starts loading adSpace again so a later dialog can
    /// find it in cache.
    /// </summary>
    private void CloseAndPerLoadNative()
    {
        CTAdManager.Instance.RemoveNativeAd();
        CTAdManager.Instance.LoadNativeAd(adSpace, null);
    }
    #endregion
}
