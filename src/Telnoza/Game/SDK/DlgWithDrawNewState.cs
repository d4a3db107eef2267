/*
 * Builds the main withdraw dialog and records when withdraw requirements are newly met. On entry
 * it queries the coin info and then the goods list, refreshing the top bar and the goods list
 * through the UI controller. HandleResult splits the goods into one daily item and a list of
 * common items sorted by id. Actions fired by the controller, such as pressing close, resuming the
 * app or logging in, arrive in OnAction. The two static methods compare current counters and a
 * stored countdown value with each goods premise and send a usage event for each requirement that
 * has just been crossed.
 */
using System;
using System.Collections.Generic;
using uframework;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Telnoza.Game.SDK
{
    public class DlgWithDrawNewState : DialogStateBase<DlgWithDrawNewUIController>
    {
        public override string PrefabPath => "Prefabs/Dialogs/DlgWithDrawNew";

        /// <summary>
        /// The coin query and the goods fetch are chained, so the top bar is filled before the
        /// goods list is built. The loading overlay shown here is hidden only inside the goods
        /// callbacks, whichever way they end.
        /// </summary>
        public override void OnEnter(object data = null)
        {
            base.OnEnter(data);
            this.DialogController.InitUI();
            LoadingUtil.Instance.Show();
            TSingleton<WithDrawManager>.Instance.info.QueryCoinInfo(new onSuccess<QueryCoinResult>(delegate(QueryCoinResult coinResult)
            {
                this.DialogController.UpdateTopData();
                TSingleton<WithDrawManager>.Instance.info.GetGoods(new onSuccess<GoodsResult>(delegate(GoodsResult result)
                {
                    this.HandleResult(result,result.daily_cash_total_finish);
                    LoadingUtil.Instance.Hide();
                }), new onFail(delegate(int errorcode)
                {
                    LoadingUtil.Instance.Hide();
                }));
            }), new onFail(delegate(int errorCode)
            {
                // The coin query failed. The top bar is still refreshed from what the info object
                // already holds, and the goods are fetched the same way, so the list still
                // appears.
                this.DialogController.UpdateTopData();
                TSingleton<WithDrawManager>.Instance.info.GetGoods(new onSuccess<GoodsResult>(delegate (GoodsResult res)
                {
                    this.HandleResult(res, res.daily_cash_total_finish);
                    LoadingUtil.Instance.Hide();
                }), new onFail(delegate (int errorcode)
                {
                    LoadingUtil.Instance.Hide();
                }));
            }));
            // This flag is cleared as soon as the requests are issued, not inside their callbacks.
            WithDrawManager.unlockGood = false;
        }

        /// <summary>
        /// Sorts the goods into the single daily slot and the common list, then passes both to the
        /// controller. The daily30AllFinish flag is passed through unchanged; the controller hides
        /// the daily item when it is true.
        /// </summary>
        public void HandleResult(GoodsResult result,bool daily30AllFinish)
        {
            Goods daily30Good = null;
            List<Goods> goods = new List<Goods>();
            foreach(var item in result.goods)
            {
                // The daily branch applies only in the 30 experiment group. Outside that group,
                // daily goods fall into the else branch and are listed like any other goods that
                // are not hidden.
                if (item.IsDailyGood()&& TSingleton<WithDrawManager>.Instance.info.IsWithDraw30ExpGroup())
                {
                    if (item.is_show && !item.is_done)
                    {
                        // If several daily goods are shown and not done, each one overwrites the
                        // last, so the last match in result.goods wins.
                        daily30Good = item;
                    }
                }
                else
                {
                    if (!item.hide)
                    {
                        goods.Add(item);
                    }
                }
            }
            if (goods.Count>1)
            {
                // The list is ordered by ascending id, whatever order the server sent. For
                // example, ids 9, 2, 5 become 2, 5, 9.
                goods.Sort((Goods l, Goods r) => l.id.CompareTo(r.id));
            }
            this.DialogController.RefreshGoods(result,daily30Good,goods, daily30AllFinish);
        }

        public override void OnExit()
        {
            base.OnExit();
        }
        public override void OnResume(object data = null)
        {
        }

        public override void OnUpdate()
        {
        }

        /// <summary>
        /// Returns true for each handled action. Unknown actions log a warning and return false.
        /// </summary>
        public override bool OnAction(string action, object data = null)
        {
            switch (action)
            {
                case "DlgClose":
                    ChangeState(null, null, false, false);
                    break;
                // Sent by the controller when the app resumes or login succeeds. It repeats the
                // OnEnter chain without the loading overlay, and both failure callbacks do
                // nothing, so the old data stays on screen.
                case "WithDrawInfoChange":
                    TSingleton<WithDrawManager>.Instance.info.QueryCoinInfo(new onSuccess<QueryCoinResult>(delegate (QueryCoinResult result)
                    {
                        this.DialogController.UpdateTopData();
                        TSingleton<WithDrawManager>.Instance.info.GetGoods(new onSuccess<GoodsResult>(delegate (GoodsResult res)
                        {
                            this.HandleResult(res, res.daily_cash_total_finish);
                        }), new onFail(delegate (int errorcode)
                        {
                        }));
                    }), new onFail(delegate (int errorcode)
                    {
                    }));
                    break;
                case "FeedBackClick":
                    TSingleton<RouterMangager>.Instance.JumpToMail(TextConst.FEED_BACK_EMAIL, TextConst.GetFeedbackSubject(), TextConst.GetFeedBackBody());
                    break;
                case "ClickQuickWithDrawTip":
                    DialogStateManager.Instance.OpenDialog<DlgQuickWithDrawTipsState>();
                    break;
                case "ClickShopEntrance":
                    Torvator.UBase.Instance.Usage.Record("pv_ecommerceClick");
                    break;
                default:
                    Debug.LogWarning("==> " + action + "  not exist in current dialog");
                    return false;

            }
            return true;
        }

        /// <summary>
        /// Detects the moment the 30 withdraw countdown runs out, using the last value stored in
        /// prefs. Prefs are written only on a transition, so repeated calls while the time stays
        /// positive leave the stored value unchanged.
        /// </summary>
        public static void TryRecord30RemainTick()
        {
            if (!TSingleton<WithDrawManager>.Instance.info.IsWithDraw30ExpGroup())
            {
                return;
            }
            float remainSecond = TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime();
            // With nothing stored the default is 0. An expiry is therefore only detected after a
            // positive time has been stored once.
            float preRemainSecond = PrefsUtils.GetFloat("Last30WithdrawRemainSecond", 0);
            // A positive stored value with no time left now means the countdown has just ended.
            // For example, stored 120 and now 0: the call records once and stores 0, so the next
            // call with 0 does nothing.
            if (preRemainSecond>0 && remainSecond<=0)
            {
                PrefsUtils.SetFloat("Last30WithdrawRemainSecond",TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime());
                DlgWithDrawNewState.TryRecordLimitAchieve(RecordWithdrawLimitType.countDown, 1);
            }
            // A new countdown has started, so the positive value is stored and its later expiry
            // can be detected.
            if (preRemainSecond <= 0 && remainSecond > 0)
            {
                PrefsUtils.SetFloat("Last30WithdrawRemainSecond", TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime());
            }
        }

        /// <summary>
        /// Reports each goods that is not done and whose requirement of the given type was just
        /// crossed by adding addCount. Call it after the counter has been updated, because the
        /// check works back from the current value.
        /// </summary>
        public static void TryRecordLimitAchieve(RecordWithdrawLimitType type,int addCount)
        {
            if (addCount == 0)
            {
                return;
            }
            List<WithdrawAchieve> achieves = new List<WithdrawAchieve>();
            List<Goods> goods = TSingleton<WithDrawManager>.Instance.info.GetGoods();
            // Starts at 1 and adds one for each done goods with amount 30, so two done gives 3.
            // This is reported as "number".
            int withdrawCount = 1;
            foreach(var item in goods)
            {
                if (item.amount == 30 && item.is_done)
                {
                    withdrawCount++;
                }
            }
            int userCoin = TSingleton<WithDrawManager>.Instance.info.GetUserCoin();
            ClockInInfo clockInInfo = TSingleton<WithDrawManager>.Instance.info.GetClockInInfo();
            int guaZi = TSingleton<WithDrawManager>.Instance.info.GetEnergyCount();
            int stageNumber = TSingleton<WithDrawManager>.Instance.info.GetUserStageNum();
            for (int i=0;i < goods.Count; i++)
            {
                var premise = goods[i].onePremise;
                if (!goods[i].is_done)
                {
                    switch (type)
                    {
                        case RecordWithdrawLimitType.redCoin:
                            // The requirement counts as crossed only if the current value meets it
                            // and the value before the addition did not. For example, need 1000,
                            // userCoin 1050: with addCount 100, 950 < 1000, so it is recorded;
                            // with addCount 30, 1020 is not below 1000, so it is not.
                            if (premise.coins>0 && userCoin >= premise.coins && userCoin-addCount < premise.coins)
                            {
                                achieves.Add(new WithdrawAchieve(type, goods[i],i));
                            }
                            break;
                        case RecordWithdrawLimitType.ore:
                            if (premise.guazi > 0 && guaZi >= premise.guazi && guaZi - addCount < premise.guazi)
                            {
                                achieves.Add(new WithdrawAchieve(type, goods[i],i));
                            }
                            break;
                        case RecordWithdrawLimitType.day:
                            if (premise.sign > 0 && clockInInfo.clock_in_days >= premise.sign && clockInInfo.clock_in_days - addCount < premise.sign)
                            {
                                achieves.Add(new WithdrawAchieve(type, goods[i], i));
                            }
                            break;
                        case RecordWithdrawLimitType.level:
                            if (premise.grade > 0 && stageNumber >= premise.grade && stageNumber - addCount < premise.grade)
                            {
                                achieves.Add(new WithdrawAchieve(type, goods[i], i));
                            }
                            break;
                        case RecordWithdrawLimitType.countDown:
                            // The countdown type ignores addCount. It matches any shown goods with
                            // amount 30 that is not done, in the experiment group, once no time is
                            // left.
                            if (goods[i].amount==30 && TSingleton<WithDrawManager>.Instance.info.IsWithDraw30ExpGroup() && goods[i].is_show && TSingleton<WithDrawManager>.Instance.info.GetWithDraw30LeftTime() <= 0)
                            {
                                achieves.Add(new WithdrawAchieve(type, goods[i], i));
                            }
                            break;
                    }
                }
            }
            // Each event carries 0/1 judge flags for all requirement types, not only the one that
            // was crossed.
            foreach(var achieve in achieves)
            {
                Dictionary<string, object> param = new Dictionary<string, object>();
                var premise = achieve.goods.onePremise;
                param["redCoinCashOut"] = achieve.goods.amount;
                param["requirement"] = achieve.type.ToString();
                param["redCoinJudge"] = premise.coins > 0 && userCoin >= premise.coins ? 1 : 0;
                param["oreJudge"] = premise.guazi > 0 && guaZi >= premise.guazi ? 1 : 0;
                param["levelJudge"] = premise.grade > 0 && stageNumber >= premise.grade ? 1 : 0;
                param["dayJudge"] = premise.sign > 0 && clockInInfo.clock_in_days >= premise.sign ? 1 : 0;
                param["countDownJudge"] = achieve.goods.amount == 30 && TSingleton<WithDrawManager>.Instance.info.IsWithDraw30ExpGroup() ? 1 : 0;
                if (goods[achieve.sortIndex].amount == 30 && TSingleton<WithDrawManager>.Instance.info.IsWithDraw30ExpGroup())
                {
                    param["number"] = withdrawCount;
                }
                param["withdrawId"] = achieve.goods.id;
                // sortIndex is the position in the list returned by GetGoods(); it is reported
                // 1-based.
                param["sort"] = achieve.sortIndex + 1;
                Torvator.UBase.Instance.Usage.Record(UsageConst.v_withdrawRequirementComplete, param);
            }
        }
    }
    /// <summary>
    /// Pairs a crossed requirement type with its goods and that goods position in the list it came
    /// from.
    /// </summary>
    public class WithdrawAchieve
    {
        public RecordWithdrawLimitType type;
        public Goods goods;
        public int sortIndex;
        public WithdrawAchieve(RecordWithdrawLimitType type, Goods goods, int sortIndex)
        {
            this.type = type;
            this.goods = goods;
            this.sortIndex = sortIndex;
        }
    }
}
