/*
 * Shows rewarded video ads behind a shared cooldown and picks which ad space to use from config.
 * ShowRewardAd checks the cooldown, hands off to _ShowRewardAd, and stamps the cooldown time only
 * when that reports the ad was shown. A shown ad pays out through RewardAdListener's close
 * callback, followed by AdMonoHelper's after-reward step. When config says to skip ads, or in the
 * editor, a simulated dialog takes the real ad's place.
 */
using System;
using UnityEngine;
using Torvator;

namespace Telnoza.Game.SDK {
    public static class AdvertisementHelper
    {

        /// <summary>
        /// Cooldown in seconds between reward ads; SetColdRewardTime keeps the current value for
        /// zero or negative input.
        /// </summary>
        public static float AD_COLD_REWARD_TIME = 1;

        /// <summary>
        /// Stays 0 until an ad is shown in this session.
        /// </summary>
        private static double lastRewardAdTime = 0;

        // The last reward ad's time: this session's exact value, else the one saved as a float.
        public static double GetLastRewardAdTime()
        {
            return lastRewardAdTime > 0 ? lastRewardAdTime : PlayerPrefs.GetFloat("AD_COLD_REWARD_TIME", 0);
        }
        
        
        public static void SetColdRewardTime(float cd)
        {
            if (cd > 0)
            {
                AD_COLD_REWARD_TIME = cd;
            }
        }

        /// <summary>
        /// Reads the configured spaces and returns 0 when there are none. Otherwise it asks the SDK
        /// for its highest-priority space from the value Utility.GetRandomNum picks, and falls back
        /// to the first configured space when the SDK answers 0.
        /// </summary>
        public static int GetRewardAdSpaceByType(AdType type, string name)
        {
            int[] rewardTu = MonoSingletonBase<Encourage>.Instance.Config.rewardTu;
            if (rewardTu == null || rewardTu.Length < 1)
            {
                return 0;
            }
            int[] preferArr = rewardTu;
            int preferSpace = UBase.Instance.Ads.GetHighestPriorityMaterialSpace(Utility.GetRandomNum(preferArr));
            Debug.Log("==> ad highest priority : "+ preferSpace);
            if (preferSpace == 0)
            {
                return rewardTu[0];
            }
            return preferSpace;
        }

        /// <summary>
        /// Maps SDK callbacks to plain actions: closing the ad counts as success and a show failure
        /// as failure. The base handlers run first.
        /// </summary>
        private class RewardAdListener: CTRewardedVideoAdListener {
            private System.Action successAction;
            private System.Action failAction;
            public RewardAdListener(System.Action success, System.Action fail) {
                this.successAction = success;
                this.failAction = fail;
            }
            public override void onClose() {
                base.onClose();
                if (successAction != null) {
                    successAction();
                }
            }
            public override void onShowFailed(CTAdError error)
            {
                base.onShowFailed(error);
                if (failAction != null) {
                    failAction();
                }
            }
        }

        public static bool ShowRewardAd(
            String adName,
            AdType type,
            UserActionData userActionData,
            CommonCallback onReward,
            CommonCallback onFailed = null, bool hasFailNoticeUI = true, bool noCacheToast = true,
            bool recordShouldShow = true, bool skipColdTime = false, int preferAdSpace = 0, bool addEnegy = true,
            int energyCount = 1,EnergyType energyType=EnergyType.ads_normal)
        {
            double lastTimer = GetLastRewardAdTime();
            double nowTime = TimeUtils.GetSecondTimeStamp();
            Debug.Log("cold time：" + lastTimer + " need cold time: " + AD_COLD_REWARD_TIME + " current time: " + nowTime);
            // A stored time of 1 or less means no ad yet, so there is no cooldown. Example: last
            // ad at 1000, cooldown 5, now 1002 gives 1002 < 1005, so the toast reports Ceil(3) = 3
            // seconds and false is returned.
            if (!skipColdTime && nowTime < lastTimer + AD_COLD_REWARD_TIME && lastTimer>1) {
                int leftT = Mathf.CeilToInt((float)(lastTimer + AD_COLD_REWARD_TIME - nowTime));
                MonoSingletonBase<ToastUtils>.Instance.Show(string.Format("广告请求过于频繁，请在{0}秒后再试", leftT));
                return false;
            }

            // 0.5 seconds when energy is added and the backend's daily video limit for that energy
            // type has not been reached, else 0.
            float delay = GetDelayTime(energyType, addEnegy);
            bool result = _ShowRewardAd(adName, type, userActionData, onReward, onFailed, hasFailNoticeUI, noCacheToast, delay, recordShouldShow,preferAdSpace,addEnegy,energyCount,energyType);

            //如果成功弹出则更新最后弹出的时间
            if (result) {
                // Only a shown ad restarts the cooldown, both in memory and in prefs.
                lastRewardAdTime = TimeUtils.GetSecondTimeStamp();
                PlayerPrefs.SetFloat("AD_COLD_REWARD_TIME", (float)lastRewardAdTime);
                return result;
            }
            //失败情况隐藏界面
            MonoSingletonBase<AdLoadingUtil>.Instance.Hide();
            
            return result;
        }

        //energyType 1普通redemption额度，2 导致优惠券额度，3cashRace 额度
        private static bool _ShowRewardAd(String adName, AdType type, UserActionData userActionData, CommonCallback onReward, CommonCallback onFailed = null, bool hasFailNoticeUI = true, bool noCacheToast = true, float delay = 0, bool recordShouldShow = true, int preferAdSpace = 0, bool addEnegy = true,
            int energyCount = 1,EnergyType energyType = EnergyType.ads_normal) {
            // A positive preferAdSpace bypasses the config lookup.
            int adSpace = (preferAdSpace > 0)? preferAdSpace: GetRewardAdSpaceByType(type,adName);
            if (!MonoSingletonBase<Encourage>.Instance.Config.skipAd) {
                // Editor runs pay out through a simulated dialog and return true.
                if (Platform.Editor) {
                    PlayerPrefs.SetFloat("COLD_TIME",TimeUtils.GetSecondTimeStamp());
                    uframework.DialogStateManager.Instance.OpenDialog<DlgAdSimulateState>(new AdSimulateDlgData(string.Format("激励视频\n{0}",adName), onReward));
                    MonoSingletonBase<AdMonoHelper>.Instance.ActionAfterVideoReward(adName, adSpace, addEnegy,energyType, userActionData);
                    return true;
                }
                else if (Torvator.CTAdManager.Instance.HasCache(adSpace)) {
                    MonoSingletonBase<AdLoadingUtil>.Instance.Show(adSpace);
                    Torvator.CTAdManager.Instance.ShowRewardedVideoAd(adSpace, new RewardAdListener(()=> {
                        MonoSingletonBase<AdLoadingUtil>.Instance.Hide(true, energyCount);
                        PlayerPrefs.SetFloat("COLD_TIME",TimeUtils.GetSecondTimeStamp());
                        onReward();
                        MonoSingletonBase<AdMonoHelper>.Instance.ActionAfterVideoReward(adName, adSpace, addEnegy, energyType, userActionData);
                    }, ()=> {
                        // A failed show starts loading a new ad for the next try.
                        Torvator.CTAdManager.Instance.LoadRewardedVideoAd(adSpace, null);
                        MonoSingletonBase<AdLoadingUtil>.Instance.Hide();
                        if (hasFailNoticeUI) {
                            MonoSingletonBase<ToastUtils>.Instance.Show(TextConst.VIDEO_NOT_READY);
                        }
                        if (onFailed != null) {
                            onFailed();
                        }
                        }));
                    return true;
                }
                else {
                    // Without a cached ad, a load is started and false is returned, so the caller
                    // hides loading and leaves the cooldown untouched.
                    Torvator.CTAdManager.Instance.LoadRewardedVideoAd(adSpace, null);
                    return false;
                }
            }
            else {
                // With ad skipping on in config, a debug event is recorded and the reward is
                // simulated as in the editor.
                Torvator.UBase.Instance.Usage.Record("pv_DebugSeeAD");
                PlayerPrefs.SetFloat("COLD_TIME",TimeUtils.GetSecondTimeStamp());
                uframework.DialogStateManager.Instance.OpenDialog<DlgAdSimulateState>(new AdSimulateDlgData(string.Format("激励视频\n{0}",adName), onReward));
                MonoSingletonBase<AdMonoHelper>.Instance.ActionAfterVideoReward(adName, adSpace, addEnegy, energyType, userActionData);
            }

            return true;
        }

        /// <summary>
        /// Returns 0.5 only when addEnegy is true and the matching backend limit flag is false;
        /// energy types not listed get 0.
        /// </summary>
        private static float GetDelayTime(EnergyType energyType, bool addEnegy = true)
        {
            if (!addEnegy)
            {
                return 0;
            }
            if (energyType == EnergyType.ads_normal)
            {
                if (!TSingleton<UserInfoManager>.Instance.IsTodayVideoLimitOfBackend)
                {
                    return 0.5f;
                }
            }else if (energyType == EnergyType.ads_ticket)
            {
                if (!TSingleton<UserInfoManager>.Instance.IsCouponVideoLimitOfBackend)
                {
                    return 0.5f;
                }
            }else if (energyType == EnergyType.ads_cashrace)
            {
                if (!TSingleton<UserInfoManager>.Instance.IsCashGameVideoLimitOfBackend)
                {
                    return 0.5f;
                }
            }

            return 0;
        }
        
    }
}
