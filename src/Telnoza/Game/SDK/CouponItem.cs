/*
 * Drives one entry in a coupon list, with its behaviour chosen by the string `type`. "video"
 * entries show a rewarded-ad button with a 180-second cooldown. "lihe1"/"lihe2" entries show a red
 * dot and a "more info" app panel whenever AdZhuiguangHelper reports a shown icon. Entries filled
 * by SetData run a caller-supplied click action. Start wires the buttons and does the first
 * refresh of title, tips and button, and Update repeats the button refresh about once a second.
 * OnGetClick dispatches on `type`, records usage events, and for video goes through ShowRewardAd,
 * which hands the request to the AdRetryHelper created in Start. The cooldown timestamp lives in
 * prefs behind a static property, so every instance and later session sees the same value.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using uframework;
using System;
using System.Collections.Generic;

namespace Telnoza.Game.SDK
{
    public class CouponItem : MonoBehaviour
    {
        /// <summary>
        /// Selects the branch taken by UpdateTitle, UpdateTips, UpdateBtn, OnUnGetClick and
        /// OnGetClick; a value none of them matches makes this item inert.
        /// </summary>
        public string type;
        public Button btn;
        public Button btnGray;
        public Text txtVideo;
        public Text txtTitle;
        public Text txtDesc;
        public Text txtMoreInfoRewardTotal;
        public Text txtTips;
        public GameObject goRedDot;
        public GameObject goMoreInfo;
        public GameObject goAppIcon1;
        public GameObject goAppIcon2;
        public GameObject goAppIcon3;
        public Image[] imgAppIcon1;
        public Image[] imgAppIcon2;
        public Image[] imgAppIcon3;
        public Button btnMoreInfo;
        public Image imgIcon;

        private bool hasClickTaskWall = false;
        /// <summary>
        /// Created in Start, so ShowRewardAd must not be reached before Start has run.
        /// </summary>
        private AdRetryHelper retryHelper;

        /// <summary>
        /// Seconds accumulated since the last periodic refresh in Update.
        /// </summary>
        private float TimeTick = 0;
        /// <summary>
        /// Unix time in seconds before which the video button stays gray. It defaults to 0, meaning
        /// available at once, and is shared by every instance through prefs.
        /// </summary>
        private static long CouponVideoNextEnableTS { get { return PrefsUtils.GetLong("CouponVideoNextEnableTS", 0); } set { PrefsUtils.SetLong("CouponVideoNextEnableTS", value); } }

        private CouponVideoData videoData;

        private UserActionData userActionData;

        void Start()
        {
            retryHelper = new AdRetryHelper(this);

            // Clearing before adding keeps a repeated Start or inspector-assigned handlers from
            // firing the click twice.
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(OnGetClick);
            btnGray.onClick.RemoveAllListeners();
            btnGray.onClick.AddListener(OnUnGetClick);

            // Both start hidden; only UpdateBtn turns them on, and only for the lihe types.
            goRedDot.SetActive(false);
            goMoreInfo.SetActive(false);

            UpdateTitle();
            UpdateTips();
            UpdateBtn();

            // Built after the first refresh; it is handed to every ad request made through
            // ShowRewardAd.
            userActionData = new UserActionData("DlgCouponCenter");
        }

        void Update()
        {
            // Refreshes once the accumulator passes one second and then resets it. At 60 fps that
            // is roughly every 61 frames, enough to tick the cooldown label.
            if (TimeTick > 1f)
            {
                TimeTick = 0f;
                UpdateBtn();
            }
            TimeTick += Time.deltaTime;
        }

        public void SetData(CouponVideoData data)
        {
            videoData = data;

            // Forcing this type routes clicks to videoData.clickAction and makes the title, tips
            // and button branches skip this item.
            type = "see_video_list";

            // Shows e.g. "5+" for a limit of 5; a limit of 0 or less hides the tip.
            txtTips.text = data.limit + "+";
            txtTips.gameObject.SetActive(data.limit > 0);
            txtTitle.text = data.title;
            txtDesc.text = data.desc;
            imgIcon.sprite = data.icon;
        }

        private void UpdateTitle()
        {
            if (type.Equals("video"))
            {
                // Total is daily_limit_count times reward_num, so 10 views at 5 each gives
                // "(watched/50)". Without a task config the total stays 0.
                int toomCount = 0;
                var info = TSingleton<WithDrawManager>.Instance.info.GetDailyEnegyTask(AdMonoHelper.GetEnergyType(EnergyType.ads_ticket));
                if (info != null)
                {
                    toomCount = info.daily_limit_count * info.reward_num;
                }
                txtTitle.text = string.Format("看视频<size=26>({0}/{1})</size>", TSingleton<UserInfoManager>.Instance.UserCouponVideoCount, toomCount);
            }
        }


        private void UpdateTips()
        {
            if (type.Equals("video"))
            {
                int toomCount = 0;
                var info = TSingleton<WithDrawManager>.Instance.info.GetDailyEnegyTask(AdMonoHelper.GetEnergyType(EnergyType.ads_ticket));
                if (info != null)
                {
                    toomCount = info.daily_limit_count * info.reward_num;
                }
                txtTips.text = toomCount + "+";
            }
            else if (type.Equals("lihe1"))
            {
                int toomCount = 0;
                var info1 = TSingleton<WithDrawManager>.Instance.info.GetDailyEnegyTask("zhuiguang_install");
                if (info1 != null)
                {
                    toomCount += info1.daily_limit_count * info1.reward_num;
                }

                var info2 = TSingleton<WithDrawManager>.Instance.info.GetDailyEnegyTask("zhuiguang_activate");
                if (info2 != null)
                {
                    toomCount += info2.daily_limit_count * info2.reward_num;
                }

                // When both tasks exist and share the same positive daily_limit_num, that value
                // replaces the summed total. For example, 3×10 + 3×20 = 90 would otherwise show,
                // but a shared 500 shows "500+".
                if (info1 != null && info2 != null && info1.daily_limit_num > 0 && info1.daily_limit_num == info2.daily_limit_num)
                {
                    toomCount = info1.daily_limit_num;
                }

                txtTips.text = toomCount + "+";

            }
        }

        private void UpdateBtn()
        {
            if (type.Equals("lihe1") || type.Equals("lihe2"))
            {
                bool visible = AdZhuiguangHelper.Instance.HasShowedIcon();
                goRedDot.SetActive(visible);

                // Acting only when visibility changes means the once-a-second poll does not reload
                // app icons or refire the action on every tick.
                if (goMoreInfo.activeSelf != visible)
                {
                    goMoreInfo.SetActive(visible);
                    if (goMoreInfo.activeSelf)
                    {
                        UpdateMoreInfo();
                    }

                    // Tells other dialogs the more-info state flipped, passing the new visibility.
                    DialogStateManager.Instance.FireAction("UPDATE_ZG_MORE_INFO", visible);
                }
            }


            if (type.Equals("video"))
            {
                // Seconds left until the ad may be watched again. For example, 60 s after a watch
                // the stored timestamp is 120 s ahead, so the gray button shows 120 formatted.
                long leftTime = CouponVideoNextEnableTS - TimeUtils.GetTimeStampInSeconds();
                btn.gameObject.SetActive(leftTime <= 0);
                btnGray.gameObject.SetActive(leftTime > 0);
                if (btnGray.gameObject.activeSelf)
                {
                    // The countdown label is looked up as the gray button's child named "Text".
                    btnGray.transform.Find("Text").GetComponent<Text>().text = TimeUtils.FormatTwoWithoutUnit((int)leftTime);
                }
            }
        }

        private void UpdateMoreInfo()
        {
            var apps = AdZhuiguangHelper.Instance.GetValidAppsList();
            Image[] imgs;
            // Chooses the layout with as many icon slots as apps; zero apps or more than three
            // fall back to the one-slot layout.
            if (apps.Count == 1)
            {
                goAppIcon1.SetActive(true);
                goAppIcon2.SetActive(false);
                goAppIcon3.SetActive(false);
                imgs = imgAppIcon1;
            }
            else if (apps.Count == 2)
            {
                goAppIcon1.SetActive(false);
                goAppIcon2.SetActive(true);
                goAppIcon3.SetActive(false);
                imgs = imgAppIcon2;
            }
            else if (apps.Count == 3)
            {
                goAppIcon1.SetActive(false);
                goAppIcon2.SetActive(false);
                goAppIcon3.SetActive(true);
                imgs = imgAppIcon3;
            }
            else
            {
                goAppIcon1.SetActive(true);
                goAppIcon2.SetActive(false);
                goAppIcon3.SetActive(false);
                imgs = imgAppIcon1;
            }

            int total = 0;
            // Bounded by the chosen layout's slots. With five apps only the first slot is filled
            // and only the first app's reward is counted.
            for (int i = 0; i < imgs.Length; i++)
            {
                if (apps.Count > i)
                {
                    if (!string.IsNullOrEmpty(apps[i].iconUrl))
                    {
                        AsyncImageDownload.Instance.SetAsyncImage(apps[i].iconUrl, imgs[i]);
                    }

                    // mediaType 0 uses the install task's reward and anything else the activate
                    // task's. Apps of types 0 and 1 with rewards 10 and 20 give "x30".
                    total += TSingleton<WithDrawManager>.Instance.info.GetDailyEnergyReward(apps[i].mediaType == 0 ? "zhuiguang_install" : "zhuiguang_activate");
                }
            }

            txtMoreInfoRewardTotal.text = string.Format("x{0}", total);

            btnMoreInfo.onClick.RemoveAllListeners();
            // The more-info button behaves exactly like the main button.
            btnMoreInfo.onClick.AddListener(OnGetClick);
        }

        /// <summary>
        /// Handler of the gray button. Video entries get a countdown toast; every other type gets
        /// the already-claimed toast.
        /// </summary>
        void OnUnGetClick()
        {
            if (type.Equals("video"))
            {
                ToastUtils.Instance.Show("视频倒计时中");
            }
            else
            {
                ToastUtils.Instance.Show("奖励已领取");
            }
        }

        void OnGetClick()
        {
            var usageData = new Dictionary<string, object>();

            switch (type)
            {
                case "lihe1":
                case "lihe2":
                    {
                        if (AdZhuiguangHelper.Instance.HasShowedIcon())
                        {
                            // With an icon shown, the click is forwarded to the ad helper tagged
                            // "oreCenter"; otherwise the gift description dialog opens instead.
                            AdZhuiguangHelper.Instance.OnIconClick("oreCenter", false);
                        }
                        else
                        {
                            DialogStateManager.Instance.OpenDialog<DlgZgAdGiftDescState>();
                        }

                        usageData.Clear();
                        // "pop" is "1" for lihe1 and "0" for lihe2.
                        usageData.Add("pop", type.Equals("lihe1") ? "1" : "0");
                        Torvator.UBase.Instance.Usage.Record(UsageConst.v_pop_oreCenterGiftClick, usageData);
                    }
                    break;
                case "video":
                    {
                        // The backend daily limit is checked before any ad is requested.
                        if (TSingleton<UserInfoManager>.Instance.IsCouponVideoLimitOfBackend)
                        {
                            ToastUtils.Instance.Show("今日视频次数已用完，去其他地方还可以领提现券哦");
                        }
                        else
                        {
                            ShowRewardAd(txtVideo, "AdCouponCenter", AdType.Earn, () =>
                            {
                                // Runs only after a reward. It bumps the shown count and restarts
                                // the 180-second cooldown. It also refreshes at once, so the gray
                                // button appears without waiting for the next Update tick.
                                TSingleton<UserInfoManager>.Instance.UserCouponVideoCount++;
                                CouponVideoNextEnableTS = TimeUtils.GetTimeStampInSeconds() + 180;
                                UpdateTitle();
                                UpdateBtn();
                            }, energyType: EnergyType.ads_ticket);
                        }
                        // Recorded on every video click, whether the ad was requested or the limit
                        // toast shown.
                        Torvator.UBase.Instance.Usage.Record(UsageConst.pv_oreCenterAdClick);
                    }
                    break;
                case "cashGame":
                    {
                        // These branches only record a usage event with a "where" value; no
                        // navigation happens here.
                        usageData.Clear();
                        usageData.Add("where", "attackUnlimit");
                        Torvator.UBase.Instance.Usage.Record(UsageConst.pv_oreCenterSkipClick, usageData);
                    }
                    break;
                case "task":
                    {
                        usageData.Clear();
                        usageData.Add("where", type);
                        Torvator.UBase.Instance.Usage.Record(UsageConst.pv_oreCenterSkipClick, usageData);
                    }
                    break;
                case "shareOutBonus":
                    {
                        usageData.Clear();
                        usageData.Add("where", "shareOut");
                        Torvator.UBase.Instance.Usage.Record(UsageConst.pv_oreCenterSkipClick, usageData);
                    }
                    break;
                case "freeTurntable":
                    {
                        usageData.Clear();
                        usageData.Add("where", "turntable");
                        Torvator.UBase.Instance.Usage.Record(UsageConst.pv_oreCenterSkipClick, usageData);
                    }
                    break;
                case "verify":
                    break;
                case "taskwall":
                    {
                        hasClickTaskWall = true;
                    }
                    break;
                case "see_video_list":
                    {
                        // Items filled by SetData do nothing on click if the data or its action is
                        // null.
                        if (videoData != null && videoData.clickAction != null)
                        {
                            videoData.clickAction();
                        }
                    }
                    break;
            }

        }

        /// <summary>
        /// The `type` parameter is the ad type and hides the string field of the same name inside
        /// this method.
        /// </summary>
        public void ShowRewardAd(Text btnText, string adName, AdType type, CommonCallback onReward, CommonCallback onFailed = null, bool hasFailNoticeUI = true, CommonCallback onFailedAll = null, int retry = 2
            , EnergyType energyType = EnergyType.ads_normal)
        {
            // Adds this item's userActionData to the request and leaves showing, retrying and
            // failure handling to the helper.
            retryHelper.ShowRewardAd(btnText, adName, type, userActionData, onReward, onFailed, hasFailNoticeUI, onFailedAll, retry, energyType: energyType);
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// Null or empty arguments leave the current title or icon untouched, so either can be
        /// updated alone.
        /// </summary>
        public void UpdateUI(string title, string iconUrl)
        {
            if (!string.IsNullOrEmpty(title))
            {
                txtTitle.text = title;
            }
            if (!string.IsNullOrEmpty(iconUrl))
            {
                AsyncImageDownload.Instance.SetAsyncImage(iconUrl, imgIcon);
            }
        }
    }
}
