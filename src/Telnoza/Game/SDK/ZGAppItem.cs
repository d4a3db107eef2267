/*
 * One cell in a scrolling list of icon ads that reward energy. UpdateUI sets the icon, title and
 * button from the entry's mediaType, shows the daily reward for install or activate, and binds one
 * click handler chosen by that type. The install and open handlers first check that the daily
 * reward is still available. They then dispatch a click event carrying the entry, report the click
 * to the ad service under the space chosen by originMediaType, and record an event whose name and
 * fields depend on this item's type.
 */
using System.Collections.Generic;
using Torvator;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    public class ZGAppItem : ScrollGridCell
    {
        /// <summary>
        /// Chooses which usage event clicks record: the two append types record where, appName and
        /// the action, and others record a separate event with appName only.
        /// </summary>
        public ZGAppItemType type;
        public Image imgIcon;
        public Text txtTitle;
        public Text txtGet;
        public Text txtNum;
        public Button btnGet;
        public GameObject goTips;
        public Sprite[] btnSprites;

        IconAdInfo info;
        public void UpdateUI(IconAdInfo data)
        {
            info = data;

            // The icon loads asynchronously and only when a URL exists; otherwise the image keeps
            // whatever sprite it had.
            if (!string.IsNullOrEmpty(data.iconUrl))
                AsyncImageDownload.Instance.SetAsyncImage(data.iconUrl, imgIcon);

            txtTitle.text = data.title;
            txtGet.text = data.mediaType == (int)ZGMediaType.Install ? "安装并体验" : "打开体验";
            goTips.SetActive(data.mediaType != (int)ZGMediaType.Install);
            // The reward is looked up as "zhuiguang_install" for install entries and
            // "zhuiguang_activate" for all others, Done included.
            int num = TSingleton<WithDrawManager>.Instance.info.GetDailyEnergyReward(data.mediaType == (int)ZGMediaType.Install ? "zhuiguang_install" : "zhuiguang_activate");
            txtNum.text = string.Format("x{0}", num);

            // Listeners are cleared so that binding new data leaves only one handler. Done entries
            // get sprite index 1 and all others index 0.
            btnGet.onClick.RemoveAllListeners();
            btnGet.GetComponent<Image>().sprite = data.mediaType == (int)ZGMediaType.Done ? btnSprites[1] : btnSprites[0];
            // Install binds OnInstallClick, Open or UnStable binds OnOpenClick, and any other
            // value, Done included, binds OnDoneClick.
            if (data.mediaType == (int)ZGMediaType.Install)
                btnGet.onClick.AddListener(OnInstallClick);
            else if (data.mediaType == (int)ZGMediaType.Open || data.mediaType == (int)ZGMediaType.UnStable)
                btnGet.onClick.AddListener(OnOpenClick);
            else
                btnGet.onClick.AddListener(OnDoneClick);
        }

        private void OnInstallClick()
        {
            // When the daily install reward is used up, a toast shows and nothing is dispatched,
            // reported or recorded.
            if (!TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("zhuiguang_install"))
            {
                MonoSingletonBase<ToastUtils>.Instance.Show("今日奖励已领完，明日再来");
                return;
            }

            ObjArgs objArgs = new ObjArgs();
            objArgs.data = info;
            TSingleton<EventManager>.Instance.DispatchEvent(EventDefine.ADZhuiguangClicked, null, objArgs);

            // The space follows originMediaType rather than the current mediaType, so an entry
            // that began as Install reports to the install space whichever handler it goes
            // through.
            int adSpaceId = info.originMediaType == (int)ZGMediaType.Install ? AdZhuiguangHelper.Instance.adSpaceInstall : AdZhuiguangHelper.Instance.adSpaceOpen;
            UBase.Instance.Ads.clickIconAdListItemById(adSpaceId, info.id);
            if (type == ZGAppItemType.ZGAppendSuccess || type == ZGAppItemType.ZGAppendUnlimited)
            {
                string clickType = type == ZGAppItemType.ZGAppendSuccess ? "success" : "unlimited";
                var dic = new Dictionary<string, object>();
                dic.Add("where", clickType);
                dic.Add("appName", info.packageName);
                dic.Add("iora", "install");
                Torvator.UBase.Instance.Usage.Record(UsageConst.v_where_underZGClick, dic);
            }
            else
            {
                var dic = new Dictionary<string, object>();
                dic.Add("appName", info.packageName);
                Torvator.UBase.Instance.Usage.Record("v_appName_surprisedGiftInstallClick", dic);
            }
        }

        /// <summary>
        /// Same steps as the install path, but it checks "zhuiguang_activate" and records "active"
        /// or the experience event.
        /// </summary>
        private void OnOpenClick()
        {
            if (!TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("zhuiguang_activate"))
            {
                MonoSingletonBase<ToastUtils>.Instance.Show("今日奖励已领完，明日再来");
                return;
            }

            ObjArgs objArgs = new ObjArgs();
            objArgs.data = info;
            TSingleton<EventManager>.Instance.DispatchEvent(EventDefine.ADZhuiguangClicked, null, objArgs);

            int adSpaceId = info.originMediaType == (int)ZGMediaType.Install ? AdZhuiguangHelper.Instance.adSpaceInstall : AdZhuiguangHelper.Instance.adSpaceOpen;
            UBase.Instance.Ads.clickIconAdListItemById(adSpaceId, info.id);
            if (type == ZGAppItemType.ZGAppendSuccess || type == ZGAppItemType.ZGAppendUnlimited)
            {
                string clickType = type == ZGAppItemType.ZGAppendSuccess ? "success" : "unlimited";
                var dic = new Dictionary<string, object>();
                dic.Add("where", clickType);
                dic.Add("appName", info.packageName);
                dic.Add("iora", "active");
                Torvator.UBase.Instance.Usage.Record(UsageConst.v_where_underZGClick, dic);
            }
            else
            {
                var dic = new Dictionary<string, object>();
                dic.Add("appName", info.packageName);
                Torvator.UBase.Instance.Usage.Record("v_appName_surprisedGiftExperienceClick", dic);
            }
        }

        /// <summary>
        /// Done entries only show a toast.
        /// </summary>
        private void OnDoneClick()
        {
            MonoSingletonBase<ToastUtils>.Instance.Show("奖励已领取");
        }
    }
}
