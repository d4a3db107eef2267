/*
 * Drives the withdraw dialog view: the top bar with red coins, ore and their cash value, one daily
 * goods item, and a scrollable list of common goods. RefreshGoods marks the first goods not yet
 * done as current, scrolls to it, and sends one unlock event for each new goods id. A
 * last-recorded id in prefs keeps that event from repeating. Resuming the app and login success
 * fire WithDrawInfoChange, which the dialog state handles by fetching the data again and calling
 * back into UpdateTopData and RefreshGoods. Button handlers open other dialogs, open rule pages or
 * send usage events.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using uframework;
using Unity.Notifications.Android;
using UnityEngine;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    [RequireComponent(typeof(ScaleDialogAnimate))]
    public class DlgWithDrawNewUIController : AnimateDialogController<ScaleDialogAnimate>
    {
        private static int maxZeroFiveCount = 100;
        /// <summary>
        /// Kept in prefs, so it survives restarts. -1 means nothing has been recorded. Only the
        /// latest id is kept, so an id is recorded again if another id was recorded after it.
        /// </summary>
        public int lastRecordGoodsId
        {
            get
            {
                return PrefsUtils.GetInt("lastRecordGoodsId", -1);
            }
            set
            {
                PrefsUtils.SetInt("lastRecordGoodsId", value);
            }
        }
        /// <summary>
        /// Kept in prefs under its own key and false by default.
        /// </summary>
        public bool hasRecordLimit
        {
            get
            {
                return PrefsUtils.GetBool("hasRecordLimit", false);
            }
            set
            {
                PrefsUtils.SetBool("hasRecordLimit", value);
            }
        }
        public override string[] actions => new string[] {
            "DlgClose",
            "WithDrawInfoChange",
            "ClickQuickWithDrawTip",
            "ClickShopEntrance",
        };
        public Text redpacketCoin;
        public Text oreCount;
        public Text coinValue;
        public RectTransform oreRect;
        public RectTransform goodParent;
        public GameObject goodItemPrefab;
        public GoodItem dailyGoodItem;
        public RectTransform goodListRect;
        public GameObject sevenDay;
        public GameObject bonus;
        public Text txtBonusLv;
        public Text txtBonusTips;
        public ScrollViewNevigation nevigation;
        RectTransform targetRect;
        public GameObject btnQuickWithDrawTips;
        public GameObject banner;
        public GameObject shopEntrance;

        private List<GoodsItemData> goodsItemDatas;
        public GoodsList goodsList;
        int currentIndex = -1;
        /// <summary>
        /// The cash label divides coins by 10000, so 25000 coins shows as 约2.5元. The ore layout is
        /// rebuilt so its container fits the new text.
        /// </summary>
        public void UpdateTopData()
        {
            this.redpacketCoin.text = TSingleton<WithDrawManager>.Instance.info.GetUserCoin().ToString();
            this.oreCount.text = TSingleton<WithDrawManager>.Instance.info.GetEnergyCount().ToString();
            this.coinValue.text = string.Format("约{0}元", TSingleton<WithDrawManager>.Instance.info.GetUserCoin() / 10000f);
            LayoutRebuilder.ForceRebuildLayoutImmediate(this.oreRect);
            bonus.SetActive(false);
            sevenDay.SetActive(false);
        }
        /// <summary>
        /// Rebuilds all item data on each call, so it can run again after any refresh.
        /// </summary>
        public void RefreshGoods(GoodsResult goodsResult, Goods dailyGoods, List<Goods> commonGoods,bool isDailyAllFinish)
        {

            if (dailyGoods == null || isDailyAllFinish)
            {
                this.dailyGoodItem.gameObject.SetActive(false);
            }
            else
            {
                this.dailyGoodItem.gameObject.SetActive(true);
                this.dailyGoodItem.SetData(new GoodsItemData(dailyGoods,0,true,null));
            }
            shopEntrance.SetActive(false);
            // The tip shows when the first goods not yet done sits at or past
            // dynamic_initial_count. With initial 3 and the first open goods at index 4, it shows.
            // When every goods is done, FindIndex gives -1, which hides the tip for any initial
            // count of zero or more.
            btnQuickWithDrawTips.SetActive(commonGoods.FindIndex(g => g.is_done == false) >= goodsResult.dynamic_initial_count);
            // The banner is rebuilt first so the height read on the next line is current. A banner
            // 200 high puts the top of the list at -250.
            UnityEngine.UI.LayoutRebuilder.ForceRebuildLayoutImmediate(banner.GetComponent<RectTransform>());
            int toAdd = 0;
            goodListRect.offsetMax = new Vector2(goodListRect.offsetMax.x, -50 - banner.GetComponent<RectTransform>().sizeDelta.y + toAdd);
            if (this.goodsItemDatas == null)
            {
                this.goodsItemDatas = new List<GoodsItemData>();
            }
            this.goodsItemDatas.Clear();
            this.currentIndex = -1;
            int withDrawCount = 0;
            for (int i = 0; i < commonGoods.Count; i++)
            {
                var goods = commonGoods[i];
                if (goods.good_type == (int)GoodsType.WithdrawRedpacket)
                {
                    withDrawCount++;
                }
                // Only the first goods not yet done becomes current. It is also the one passed to
                // RecordGoods.
                if (this.currentIndex == -1 && goods.is_done == false)
                {
                    this.currentIndex = i;
                    // The count sent is current_dynamic_count when it is above the initial count.
                    // Otherwise it is the number of redpacket goods seen so far, including this
                    // one. The index is 1-based.
                    RecordGoods(goods, goodsResult.current_dynamic_count > goodsResult.dynamic_initial_count ? goodsResult.current_dynamic_count: withDrawCount, i+1);
                }
                // Each item gets its 1-based position, the goods before it (null for the first),
                // the inverse of is_dynamic, and whether it is the current one.
                var data = new GoodsItemData(goods, i + 1, false, i > 0 ? commonGoods[i - 1]: null, !goodsResult.is_dynamic, currentIndex == i, 0);
                this.goodsItemDatas.Add(data);
            }
            this.goodsList.UpdateList(this.goodsItemDatas);
            if (this.currentIndex >= 0)
            {
                this.goodsList.ScrollToItem(this.currentIndex);

            }
        }


        /// <summary>
        /// Sends the unlock event only for redpacket goods whose id differs from lastRecordGoodsId,
        /// then stores that id. Amounts are divided by 100 for the event, so 30 is sent as 0.3.
        /// </summary>
        public void RecordGoods(Goods goods,int count,int index)
        {
            if (goods == null || goods.good_type != (int)GoodsType.WithdrawRedpacket)
            {
                return;
            }
            if (lastRecordGoodsId != goods.id)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                param.Add("redCoinCashOut", goods.amount / 100f);
                param.Add("lifeRedCoinCashOut", TSingleton<WithDrawManager>.Instance.info.GetWithDrawTotalAmount() / 100f);
                param.Add("withdrawId", goods.id);
                param.Add("allCount", TSingleton<WithDrawManager>.Instance.info.GetWithDrawTimes());
                param.Add("normalCount", WithDrawManager.todayNormalWithDrawCount);
                param.Add("oreNumber", goods.onePremise.guazi);
                param.Add("ecpm", TSingleton<UserInfoManager>.Instance.UserM3dVideoEcpm);
                param.Add("time", count);
                param.Add("sort", index);
                Torvator.UBase.Instance.Usage.Record("v_redCoinCashOut_newWithdrawUnlock", param);
                lastRecordGoodsId = goods.id;
            }

        }
        /// <summary>
        /// The quick withdraw tip is hidden here until RefreshGoods decides whether to show it.
        /// </summary>
        public void InitUI()
        {
            nevigation.Init();
            btnQuickWithDrawTips.SetActive(false);
            this.goodsList.Init();
        }

        public void OnRuleClick()
        {
            TSingleton<RouterMangager>.Instance.OpenURL(TSingleton<WithDrawManager>.Instance.apiUrl.GetRulesUrl());
        }

        public void OnQaClick()
        {
            TSingleton<RouterMangager>.Instance.OpenURL(TSingleton<WithDrawManager>.Instance.apiUrl.GetQandAUrl());
        }

        /// <summary>
        /// Without login, the bind prompt opens instead of the record dialog.
        /// </summary>
        public void OnWithDrawRecordClick()
        {
            if (LoginHelper.AlreadyLogin())
            {
                DialogStateManager.Instance.OpenDialog<OrderRecordDlgState>();
            }
            else
            {
                DialogStateManager.Instance.OpenDialog<DlgBindWechatTipsState>("需<color=#f84600>绑定微信</color>获取【提现记录】");
            }
        }

        /// <summary>
        /// When the app resumes, the refresh is queued on the main thread and handled by the dialog
        /// state's WithDrawInfoChange action.
        /// </summary>
        private void OnApplicationPause(bool pause)
        {
            if (!pause)
            {
                UnitThreadUtil.QueueOnMainThread(()=> {
                    DialogStateManager.Instance.FireAction("WithDrawInfoChange", null);
                }, 0);

            }
        }

        /// <summary>
        /// This listener is removed in OnDestroy. Both must stay paired so a destroyed dialog gets
        /// no login events.
        /// </summary>
        protected override void Start()
        {
            TSingleton<EventManager>.Instance.AddEventListener(EventDefine.LOGIN_SUCCESS, OnLoginSuccess);
        }

        private void OnLoginSuccess(object sender, EventArgs e)
        {
            UnitThreadUtil.QueueOnMainThread(() =>
            {
                DialogStateManager.Instance.FireAction("WithDrawInfoChange", null);
            }, 0);
        }
        protected override void OnDestroy()
        {
            TSingleton<EventManager>.Instance.RemoveEventListener(EventDefine.LOGIN_SUCCESS, OnLoginSuccess);
        }
        /// <summary>
        /// Routed through the dialog state, which opens the feedback mail.
        /// </summary>
        public void OnFeedBackClick()
        {
            DialogStateManager.Instance.FireAction("FeedBackClick", null);
        }

        public void OnMoreRedCoinClick()
        {
            DialogStateManager.Instance.OpenDialog<DlgMoreRedCoinState>();
        }

        public void OnMoreOreClick()
        {
            DialogStateManager.Instance.OpenDialog<DlgCouponCenterState>(new CouponCenterData("more", null));
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("way", "more");
            Torvator.UBase.Instance.Usage.Record("v_way_getOreEverydayPopShow", param);

        }

        public void OnFiveYuanClick()
        {
            Torvator.UBase.Instance.Usage.Record(UsageConst.pv_withdrawNewcomerRedEnvelopeClick);
            
        }

        public void OnBonusClick()
        {
            Torvator.UBase.Instance.Usage.Record("pv_withdrawShareOutBonusClick");
        }
    }
}
