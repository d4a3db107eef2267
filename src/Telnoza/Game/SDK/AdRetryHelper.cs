/*
 * Shows a rewarded video from a button while enforcing a cooldown and retrying when no ad is
 * ready. ShowRewardAd checks the cooldown from the last reward's time, then tries once immediately. On
 * failure it starts CheckAndShowRewardAd on the owning MonoBehaviour, which relabels the button,
 * retries on a timer and makes a last attempt flagged as final. IsAdBtnLoading blocks new requests
 * until one of these attempts ends.
 */
using Torvator;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
/// <summary>
/// 请求按钮视频，自动实现重试，失败处理
/// </summary>
public class AdRetryHelper{
    MonoBehaviour monoBehaviour;
    /// <summary>
    /// Set when a request begins and cleared only when an attempt succeeds or the final attempt
    /// finishes, so taps during retries are dropped.
    /// </summary>
    bool IsAdBtnLoading; //是否获取视频请求按钮加载中状态 

    public AdRetryHelper(MonoBehaviour behaviour)
    {
        monoBehaviour = behaviour;
    }
    //广告按钮冷却处理
    public void ShowRewardAd(Text btnText, string adName, AdType type, UserActionData userActionData, CommonCallback onReward, CommonCallback onFailed = null, bool hasFailNoticeUI = true, CommonCallback onFailedAll = null, int retry = 2, bool addEnegy = true, int energyCount =1, EnergyType energyType = EnergyType.ads_normal)
    {

        //广告请求过热处理
        double lastTime = AdvertisementHelper.GetLastRewardAdTime();
        Debug.Log("cold time：" + lastTime + " need cold time: "+ AdvertisementHelper.AD_COLD_REWARD_TIME +" current time: "+ TimeUtils.GetSecondTimeStamp());
        // lastTime above 1 skips the check when no time was ever stored, since the default is 0.
        // Example: stored 1000, cooldown 30 and now 1012.4 leave ceil(17.6) = 18 seconds shown in
        // the toast.
        if (TimeUtils.GetSecondTimeStamp() < lastTime + AdvertisementHelper.AD_COLD_REWARD_TIME && lastTime > 1)
        {
            var res = Mathf.CeilToInt((float)(lastTime + AdvertisementHelper.AD_COLD_REWARD_TIME - TimeUtils.GetSecondTimeStamp()));
            ToastUtils.Instance.Show($"广告请求过于频繁，请在{res}秒后再试");
            return;
        }

        // Comes after the cooldown check, so a tap during retries still gets the cooldown toast
        // when that applies.
        if(IsAdBtnLoading)
        {
            return;
        }
        userActionData.ClickAd();

        int adSpace = AdvertisementHelper.GetRewardAdSpaceByType(type, adName);
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("ad_space", adSpace.ToString());
        dic.Add("ad_name", adName);
        UBase.Instance.Usage.Record(UsageConst.BTN_AD_SHOULD_SHOWN, dic);

        IsAdBtnLoading = true;
        if (AdvertisementHelper.ShowRewardAd(adName, type, userActionData, onReward, onFailed, hasFailNoticeUI, false, true, true, adSpace, addEnegy: addEnegy, energyCount:energyCount, energyType: energyType))
        {
            IsAdBtnLoading = false;
            // retry 0 marks a show on the first, immediate attempt; the coroutine logs its own
            // attempt number instead.
            dic.Add("retry", 0);
            UBase.Instance.Usage.Record(UsageConst.BTN_AD_SHOWN, dic);
            return;
        }
        monoBehaviour.StartCoroutine(CheckAndShowRewardAd(retry,btnText, adName, type, userActionData, onReward, onFailed, hasFailNoticeUI, onFailedAll, adSpace, addEnengy: addEnegy, energyCount:energyCount, energyType: energyType));
    }
    IEnumerator CheckAndShowRewardAd(int times, Text btnText, string adName, AdType type, UserActionData userActionData, CommonCallback onReward, CommonCallback onFailed = null, bool hasFailNoticeUI = true, CommonCallback onFailedAll = null, int preferAdSpace = 0, bool addEnengy =true, int energyCount =1, EnergyType energyType = EnergyType.ads_normal)
    {
        // Recomputes the ad space only when the caller passed none, meaning 0 or less.
        int adSpace = preferAdSpace > 0 ? preferAdSpace : AdvertisementHelper.GetRewardAdSpaceByType(type, adName);
        int time = 0;
        bool hasSuccess = false;
        // The label is saved so it can be restored on success or after the final attempt; a null
        // btnText simply skips all relabelling.
        var originText = btnText != null?btnText.text:"";
        if (btnText != null)
        {
            btnText.text = "加载中...";
        }

        Debug.Log("==> check reward ad 0");
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("ad_space", adSpace.ToString());
        dic.Add("ad_name", adName);
        while (time < times && !hasSuccess)
        {
            // Waits 3 seconds before each of the first two retries and 5 seconds before later
            // ones. With the default retry of 2, the tries come about 3 and 6 seconds after the
            // first failure, and the final try follows at about 9 seconds.
            yield return new WaitForSeconds(time < 2?3:5);
            time++;
            Debug.Log("==> check reward ad 1");
            if (AdvertisementHelper.ShowRewardAd(adName, type, userActionData, onReward, onFailed, hasFailNoticeUI, noCacheToast: false,  false, true, adSpace, addEnegy: addEnengy, energyCount:energyCount, energyType: energyType))
            {
                hasSuccess = true;
                if (btnText != null)
                {
                    btnText.text = originText;
                }
                IsAdBtnLoading = false;
                dic.Add("retry", time);
                Torvator.UBase.Instance.Usage.Record(UsageConst.BTN_AD_SHOWN, dic);
            }
        }
        // The final try runs even when times is 0, after 3 seconds. Only its failure reaches
        // onFailedAll, and its success logs retry as times plus one.
        if (!hasSuccess)
        {
            yield return new WaitForSeconds(3);
            Debug.Log("==> check reward ad 2");
            var isSucc = AdvertisementHelper.ShowRewardAd(adName, type, userActionData, onReward, onFailed, hasFailNoticeUI, noCacheToast: true, false, true, adSpace, addEnegy: addEnengy, energyCount:energyCount, energyType: energyType);

            if (btnText != null)
            {
                btnText.text = originText;
            }
            IsAdBtnLoading = false;

            if (!isSucc)
            {
                if (onFailedAll != null)
                {
                    onFailedAll.Invoke();
                }
            }else
            {
                dic.Add("retry", times+1);
                Torvator.UBase.Instance.Usage.Record(UsageConst.BTN_AD_SHOWN, dic);
            }
        }
    }
}
}
