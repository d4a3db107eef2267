/*
 * Displays and drives withdrawal goods. GoodItem.SetData compares a good's premise (grade, voucher
 * count `guazi`, coins, sign-in days) against WithDrawManager info. From four "enough" flags it
 * sets the title, progress bars and button/mask/lock states. OnWithDrawClick checks login and
 * ordering, records a usage event, then tests cooldown, grade, vouchers and coins in turn,
 * stopping at the first failure with a toast or dialog; it calls WithDraw only when all pass.
 * Daily goods refresh a countdown in Update. GoodsItemData carries a good plus its predecessor and
 * display flags, and GoodsList feeds that list to a recycling ScrollGridVertical that calls
 * SetData on each visible cell.
 */
using DG.Tweening;
using uframework;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


namespace Telnoza.Game.SDK
{
    /// <summary>
    /// 商品，数据显示
    /// </summary>
    public class GoodItem : MonoBehaviour
    {
        public Text txtNum;
        public Text txtTitle;
        public Text txtQuanConsume;
        public Text txtCoinConsume;
        public Image quanProgress;
        public Image coinProgress;
        public Button btnWithDraw;
        public Text txtDailySecond;
        public GameObject withDrawGuide;
        public GameObject imgLock;
        public GameObject imgGot;
        public GameObject mask;

        /// <summary>
        /// True only when grade, sign-in, coins and vouchers are all sufficient; recomputed on each
        /// SetData.
        /// </summary>
        private bool canWithDraw;
        private bool isDailyGood; // 日常商品
        private bool gradeEnough;
        private bool signEnough;
        private bool coinEnough;
        private bool quanEnough;
        private Goods goods;
        private float TimeTick;
        private Goods lastGoods;
        /// <summary>
        /// True when there is no predecessor or the predecessor is done; non-daily goods stay
        /// locked until it holds.
        /// </summary>
        private bool lastGoodDone;

        public GameObject consume;
        public GameObject consumeNew;
        public Text txtOldQuanConsume;
        public Image imgOldQuanConsume;
        public GameObject imgRepeat;
        public GameObject moreTips;
        public Text txtMoreTips;

        private GoodsItemData data;

        public void SetData(GoodsItemData data)
        {
            // Null data or goods leaves the cell showing whatever it displayed before.
            if (data == null || data.goods == null)
            {
                return;
            }

            this.data = data;
            isDailyGood = data.isDailyGood;
            goods = data.goods;
            lastGoods = data.lastGoods;
            lastGoodDone = lastGoods == null || (lastGoods != null && lastGoods.is_done);

            txtNum.text = goods.name;
            gradeEnough = TSingleton<WithDrawManager>.Instance.info.GetUserStageNum() >= goods.onePremise.grade;
            quanEnough = TSingleton<WithDrawManager>.Instance.info.GetEnergyCount() >= goods.onePremise.guazi;
            coinEnough = TSingleton<WithDrawManager>.Instance.info.GetUserCoin() >= goods.onePremise.coins;
            // A missing clock-in record counts as not enough sign-in days.
            signEnough = TSingleton<WithDrawManager>.Instance.info.GetClockInInfo() != null && TSingleton<WithDrawManager>.Instance.info.GetClockInInfo().clock_in_days >= goods.onePremise.sign;

            bool replaceNew =
                (lastGoods != null && !lastGoods.IsBigGoods()) &&
                goods.IsBigGoods();

            // A good_type 4 good whose predecessor is undone; this outranks every other lock
            // reason below.
            bool justDoneLast = !lastGoodDone && goods.good_type == 4;

            // Title priority: predecessor, then grade, then sign-in, else unlocked.
            if (!isDailyGood)
            {
                if (justDoneLast)
                {
                    txtTitle.text = "提现上一个额度后解锁";
                }
                else if (!gradeEnough)
                {
                    txtTitle.text = string.Format("通过第{0}关可{1}", goods.onePremise.grade, goods.good_type == 4 ? "提现" : "解锁");
                }
                else if (!signEnough)
                {
                    // Days still needed = sign premise minus clock_in_days (0 if no record). A
                    // premise of 7 with 3 days shows 4.
                    txtTitle.text = string.Format("再登录{0}天可解锁", goods.onePremise.sign - (TSingleton<WithDrawManager>.Instance.info.GetClockInInfo() != null ? TSingleton<WithDrawManager>.Instance.info.GetClockInInfo().clock_in_days : 0));
                }
                else
                {
                    txtTitle.text = string.Format("{0}关红包已解锁", goods.onePremise.grade);
                }


                imgRepeat.SetActive(goods.amount == 20000);
            }

            consume.SetActive(true);
            consumeNew.SetActive(false);

            txtQuanConsume.text = string.Format("{0} / {1}", TSingleton<WithDrawManager>.Instance.info.GetEnergyCount(), goods.onePremise.guazi);
            txtCoinConsume.text = string.Format("{0} / {1}", TSingleton<WithDrawManager>.Instance.info.GetUserCoin(), goods.onePremise.coins);

            // A zero requirement counts as full, which also avoids dividing by zero. Otherwise 30
            // of 60 gives 0.5.
            if (goods.onePremise.guazi == 0)
            {
                quanProgress.fillAmount = 1f;
                imgOldQuanConsume.fillAmount = 1f;
            }
            else
            {
                quanProgress.fillAmount = (float)TSingleton<WithDrawManager>.Instance.info.GetEnergyCount() / (float)goods.onePremise.guazi;
                imgOldQuanConsume.fillAmount = (float)TSingleton<WithDrawManager>.Instance.info.GetEnergyCount() / (float)goods.onePremise.guazi;
            }

            // A good_type 4 good that is not the current one hides its requirement as "?" with an
            // empty bar.
            if (data.goods.good_type == 4 && !data.isCurrentGoods)
            {
                txtOldQuanConsume.text = string.Format("{0} / ?", TSingleton<WithDrawManager>.Instance.info.GetEnergyCount());
                imgOldQuanConsume.fillAmount = 0f;
            }
            else
            {
                // Count color depends on whether vouchers suffice and whether the good is daily.
                txtOldQuanConsume.text = string.Format(": <color={0}>{1}</color>/{2}", quanEnough ? (isDailyGood ? "#ffffff" : "#aa5e19") : (isDailyGood ? "#aa1c00" : "#be1600"), TSingleton<WithDrawManager>.Instance.info.GetEnergyCount(), goods.onePremise.guazi);
            }

            coinProgress.fillAmount = goods.onePremise.coins == 0 ? 1f : (float)TSingleton<WithDrawManager>.Instance.info.GetUserCoin() / (float)goods.onePremise.coins;

            canWithDraw = gradeEnough && signEnough && coinEnough && quanEnough;

            // A grade shortage locks only goods whose good_type is not 4. Type 4 goods keep their
            // button and report the grade on click.
            bool gradeLockForIsNew = !gradeEnough && !(data.goods.good_type == 4);

            if (!isDailyGood)
            {
                if (!goods.is_done)
                {
                    // The button and the mask/lock are exact opposites, driven by grade lock,
                    // sign-in and predecessor.
                    btnWithDraw.gameObject.SetActive(!gradeLockForIsNew && signEnough && !justDoneLast);
                    mask.SetActive(gradeLockForIsNew || !signEnough || justDoneLast);
                    imgLock.SetActive(gradeLockForIsNew || !signEnough || justDoneLast);
                    imgGot.SetActive(false);
                }
                else
                {
                    // Done goods show the claimed mark with both bars full and the voucher count
                    // shown as premise/premise.
                    btnWithDraw.gameObject.SetActive(false);
                    imgGot.SetActive(true);
                    imgLock.SetActive(false);
                    mask.SetActive(true);
                    coinProgress.fillAmount = 1;
                    imgOldQuanConsume.fillAmount = 1;

                    txtOldQuanConsume.text = string.Format(": <color=#aa5e19>{0}</color>/{0}", goods.onePremise.guazi);
                }
            }
            else
            {
                // Daily goods always show the button; their blocking happens in OnWithDrawClick.
                btnWithDraw.gameObject.SetActive(true);
            }





            if (isDailyGood)
            {
                // The daily hint is the cooldown first. The grade hint appears only when coins and
                // vouchers already suffice; otherwise the hint is blank.
                if (TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime() > 0f)
                {
                    txtDailySecond.text = TimeUtils.FormatTime((int)TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime());
                }
                else if (coinEnough && quanEnough && !gradeEnough)
                {

                    txtDailySecond.text = string.Format("通过第{0}关可提现", goods.onePremise.grade);
                }
                else
                {
                    txtDailySecond.text = "";
                }
            }

            btnWithDraw.onClick.RemoveAllListeners();
            btnWithDraw.onClick.AddListener(OnWithDrawClick);

            // Daily goods and amount 30 show the guide only when withdrawable, off cooldown and
            // not done. The early return keeps the SetActive(false) below from overriding that.
            if (isDailyGood || goods.amount == 30)
            {
                if (withDrawGuide != null)
                {
                    withDrawGuide.SetActive(canWithDraw && TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime() <= 0f && !goods.is_done);
                    return;
                }
            }
            withDrawGuide.SetActive(false);
        }

        public void OnWithDrawClick()
        {
            // Not being logged in opens the login dialog and stops before the click is recorded.
            if (!LoginHelper.AlreadyLogin())
            {
                DialogStateManager.Instance.OpenDialog<DlgWxLoginNewState>();
                Torvator.UBase.Instance.Usage.Record("pv_WithdrawPopLogInShow");
                return;
            }

            // Non-daily goods must be withdrawn in order.
            if (!isDailyGood && !lastGoodDone)
            {
                ToastUtils.Instance.Show("请先提现前面的金额");
                return;
            }

            Dictionary<string, object> usageData = new Dictionary<string, object>();

            // Amount divided by 100, so 30 is recorded as 0.3.
            usageData["redCoinCashOut"] = goods.amount / 100f;

            // Ordinal of this daily withdrawal: 1 plus the done goods of amount 30, so two done
            // gives 3.
            if (goods.IsDailyGood())
            {
                var goodsList = TSingleton<WithDrawManager>.Instance.info.GetGoods();

                int dailyCount = 1;

                foreach (var item in goodsList)
                {
                    if (item.amount == 30 && item.is_done)
                    {
                        dailyCount++;
                    }
                }
                usageData["number"] = dailyCount;
            }
            usageData["requirements"] = canWithDraw ? 1 : 0;
            usageData["withdrawId"] = goods.id;

            // Sort position is sent only when positive.
            if (data != null && data.sortIndex > 0)
            {
                usageData["sort"] = data.sortIndex;
            }

            // Recorded before the eligibility checks; "requirements" tells whether the click could
            // succeed.
            Torvator.UBase.Instance.Usage.Record(UsageConst.v_redCoinbutton_redCoinCashOutClick, usageData);

            if (isDailyGood && TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime() > 0f)
            {
                DialogStateManager.Instance.OpenDialog<DlgWithDrawLeftTimeTipsState>();
                return;
            }
            else
            {
                // Checks run in this order and the first failure returns, so a user lacking both
                // grade and vouchers sees only the grade message.
                if (!gradeEnough)
                {
                    if (isDailyGood)
                    {
                        ToastUtils.Instance.Show("关卡未达成，继续去闯关吧");
                    }
                    else
                    {
                        ToastUtils.Instance.Show(string.Format("通过第{0}关可提现", goods.onePremise.grade));
                    }
                    return;
                }

                if (!quanEnough)
                {
                    ToastUtils.Instance.Show("提现券不足，看视频获取提现券");
                    // Opens the coupon center in "passive" mode with this good, so the center
                    // knows what the vouchers are for.
                    DialogStateManager.Instance.OpenDialog<DlgCouponCenterState>(new CouponCenterData("passive", goods));
                    return;
                }

                if (!coinEnough)
                {
                    ToastUtils.Instance.Show("红包币不足，继续收集红包币吧");
                    DialogStateManager.Instance.OpenDialog<DlgMoreRedCoinState>(goods);
                    return;
                }

                if (canWithDraw && goods != null)
                {
                    // On success it fires WithDrawInfoChange so listeners can refresh, then shows
                    // the success dialog with the amount. The error callback does nothing here.
                    TSingleton<WithDrawManager>.Instance.action.WithDraw(goods.id, goods.amount, goods.onePremise, (WithdrawInfo data) =>
                    {
                        DialogStateManager.Instance.FireAction("WithDrawInfoChange", null);
                        DialogStateManager.Instance.OpenDialog<DlgWithDrawSuccessTipsNewState>(new WithDrawSuccessData(goods.amount));
                    }, (int errorCode) =>
                    {
                    }, "normal", false,0,0, data.sortIndex);
                }
            }
        }



        /// <summary>
        /// Only daily goods tick, once per second. Unlike SetData, the grade hint here does not
        /// also require coins and vouchers.
        /// </summary>
        public void Update()
        {
            if (isDailyGood)
            {
                if (TimeTick > 1f)
                {
                    if (TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime() > 0f)
                    {
                        txtDailySecond.text = TimeUtils.FormatTime((int)TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime());
                    }
                    else if(!gradeEnough)
                    {
                        txtDailySecond.text = string.Format("通过第{0}关可提现", goods.onePremise.grade);
                    }
                    else
                    {
                        txtDailySecond.text = "";
                    }
                    TimeTick = 0;
                }

                TimeTick += Time.deltaTime;
            }
        }
    }

    public class GoodsItemData
    {
        public Goods goods;
        public Goods lastGoods;
        public bool isDailyGood;
        public bool isLimit;
        public bool isCurrentGoods;
        public int remainZeroFiveCount;
        public int sortIndex;

        /// <summary>
        /// Only the good and sortIndex are required; every other field defaults to false, null or
        /// 0.
        /// </summary>
        public GoodsItemData(Goods goods, int sortIndex, bool isDailyGood = false, Goods lastGoods = null, bool isLimit = false, bool isCurrentGoods = false, int remainZeroFiveCount = 0)
        {
            this.goods = goods;
            this.lastGoods = lastGoods;
            this.isDailyGood = isDailyGood;
            this.isLimit = isLimit;
            this.isCurrentGoods = isCurrentGoods;
            this.remainZeroFiveCount = remainZeroFiveCount;
            this.sortIndex = sortIndex;    
        }
    }


    /// <summary>
    /// 商品组
    /// </summary>
    public class GoodsList : MonoBehaviour
    {
        public GameObject tempCell; // 模板cell
        public GameObject scrollbar; // 滚动条

        /// <summary>
        /// Added at runtime by Init; until then UpdateList only stores the list and ScrollToItem
        /// cannot be used.
        /// </summary>
        private ScrollGridVertical scrollGridVertical; // 瀑布流
        private List<GoodsItemData> list;

        public void Init()
        {
            // Margins, minimum row height and spacing are passed as fixed values; tempCell is the
            // prefab the grid clones and recycles.
            scrollGridVertical = gameObject.AddComponent<ScrollGridVertical>();
            scrollGridVertical.SetMargin(16f, 0f, 16f, 16f);
            scrollGridVertical.SetMinItemHeight(160f);
            scrollGridVertical.SetItemSpacing(10f);
            scrollGridVertical.tempCell = tempCell;
            scrollGridVertical.AddCellListener(OnCellUpdate);
            // Applies a list passed in before Init; the scrollbar is attached afterwards.
            UpdateList();

            // 添加滚动条
            scrollGridVertical.scrollbar = scrollbar;
        }

        /// <summary>
        /// Called for each visible cell. cell.index points into the list, whose Count was given to
        /// SetCellCount, so it stays in range while the list is unchanged.
        /// </summary>
        private void OnCellUpdate(ScrollGridCell cell)
        {
            GoodItem goodItem = cell.GetComponent<GoodItem>();
            goodItem.SetData(list[cell.index]);
        }

        public void UpdateList(List<GoodsItemData> list)
        {
            this.list = list;
            UpdateList();
        }

        /// <summary>
        /// Does nothing until both Init has run and a list has been given.
        /// </summary>
        public void UpdateList()
        {
            if (scrollGridVertical != null && list != null)
            {
                scrollGridVertical.SetCellCount(list.Count);
            }
        }

        public void ScrollToItem(int index)
        {
            scrollGridVertical.ScrollToIndext(index);
        }
    }
}
