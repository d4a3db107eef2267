/*
 * Drives a sign-in red-packet dialog that offers a base reward or a larger one after a rewarded
 * video. The state passes a DlgData to SetData, which fills the texts, rebinds both buttons and
 * schedules the get button to appear three seconds later. Each closing path fires "DlgClose" to
 * the dialog state manager before calling the matching callback. A native ad is shown once the
 * enter animation finishes, and the show, click and ad-success events are recorded with the
 * sign-in day.
 */
using UnityEngine;
using UnityEngine.UI;
using uframework;
using System.Collections.Generic;
using Torvator;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class LandingRedPacketDlgController : BaseMistouchNativeAdDlgController<ScaleDialogAnimate>
    {
        /// <summary>
        /// Payload from the state: num is the base reward, moreNum the extra from the video, curNum
        /// the running balance shown with its money value, and signDays goes into recorded events.
        /// onGet is called on the get path and onReward on the video path.
        /// </summary>
        public class DlgData
        {
            public int num;
            public float curNum;
            public int moreNum;
            public CommonCallback onReward;
            public CommonCallback onGet;
            public int signDays;

            public DlgData(int num, float curNum, int moreNum, int signDays, CommonCallback onReward, CommonCallback onGet)
            {
                this.num = num;
                this.curNum = curNum;
                this.moreNum = moreNum;
                this.signDays = signDays;
                this.onReward = onReward;
                this.onGet = onGet;
            }
        }

        public Text TxtNum;
        public Text TxtTips;
        public Button BtnVideo;
        public Button BtnGet;
        public Text TxtVideo;
        public Text TxtRewardTips;

        DlgData Data;
        public override string[] actions
        {
            get
            {
                return new string[]
                {
                    "DlgClose"
                };
            }
        }

        /// <summary>
        /// The argument must be a DlgData; null or another type fails at the cast or at the first
        /// field read. Example: num 100 and moreNum 200 show "看视频+200" and a total of 300.
        /// </summary>
        public void SetData(object data = null)
        {
            DlgData dlgData = (DlgData)data;
            Data = dlgData;
            TxtNum.text = Data.num.ToString();
            TxtTips.text = string.Format("累计红包币{0} ≈ {1}元", Data.curNum, WithDrawManager.ConvertToMoney(Data.curNum));
            TxtVideo.text = string.Format("看视频+{0}", Data.moreNum);
            TxtRewardTips.text = string.Format("共可获得{0}红包币", Data.num + Data.moreNum);

            // Listeners are cleared first so that calling SetData again on the same dialog does
            // not stack handlers.
            BtnVideo.onClick.RemoveAllListeners();
            BtnVideo.onClick.AddListener(OnVideoClick);

            BtnGet.onClick.RemoveAllListeners();
            BtnGet.onClick.AddListener(OnGetClick);
            // Invoke looks the method up by name; SetData does not hide the button itself, so the
            // delay only matters if it starts hidden.
            Invoke("ShowBtnGet", 3f);

            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["day"] = Data.signDays;
            Torvator.UBase.Instance.Usage.Record(UsageConst.v_day_redCoinSignInShow, dic);
        }

        public void ShowBtnGet()
        {
            BtnGet.gameObject.SetActive(true);
        }

        public void OnCloseClick()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
        }

        /// <summary>
        /// The close action is fired before onGet runs, and the day is recorded after both.
        /// </summary>
        public void OnGetClick()
        {
            DialogStateManager.Instance.FireAction("DlgClose");
            if (null != Data && null != Data.onGet)
            {
                Data.onGet();
            }
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["day"] = Data.signDays;
            Torvator.UBase.Instance.Usage.Record(UsageConst.v_day_redCoinSignInGetClick, dic);
        }

        /// <summary>
        /// dic is captured by the success callback, so the click and success records carry the same
        /// day. The click is recorded right after the ad request, before the ad finishes; on
        /// success the dialog closes and onReward runs.
        /// </summary>
        public void OnVideoClick()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["day"] = Data.signDays;

            // 播放激励视频
            ShowRewardAd(TxtVideo, "AdContinueLandingRed", AdType.Redpacket, () =>
            {
                DialogStateManager.Instance.FireAction("DlgClose");
                if (null != Data && null != Data.onReward)
                {
                    Data.onReward();
                }
                Torvator.UBase.Instance.Usage.Record("v_day_redCoinSignInADSuccess", dic);
            }, null);
            Torvator.UBase.Instance.Usage.Record(UsageConst.v_day_redCoinSignInADClick, dic);
        }

        /// <summary>
        /// The native ad is requested only after the base class has finished the enter animation.
        /// </summary>
        protected override void OnEnterAnimComplete()
        {
            base.OnEnterAnimComplete();
            ShowNativeAd(true);
        }

        /// <summary>
        /// Ad name and vertical offset handed to the base class through these overrides.
        /// </summary>
        public override string GetNativeAdName()
        {
            return "AdLandingRedPacket";
        }

        public override float GetChangeY()
        {
            return 180;
        }
    }
}
