/*
 * Client-side wrappers for the reward and withdrawal backend: each public method sends one request
 * through RequestUtils and reports back through onSuccess with the parsed result or onFail with an
 * integer code. Signed POSTs share one recipe: a nonce, a timestamp and the call's fields go into
 * a dictionary, CreateSignUtil.CreateSignV2 adds "_sign", and WithDrawRequestBodyV2 wraps the map.
 * Successful replies also write balances to PlayerPrefs, update the WithDrawManager and
 * UserInfoManager singletons and record usage events. A withdrawal runs WithDraw to choose a
 * payment route and WithDrawOld to place the order and start WithdrawUtil.withdraw; then a
 * 60-second timer or the payment callback picks the result dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Telnoza.Game;
using Telnoza.Game.SDK;
using Newtonsoft.Json;
using Proyecto26;
using UnityEngine;
using Torvator;
using uframework;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// Implements WithDrawAction with no instance fields of its own. Every call reads the
    /// WithDrawManager singleton for URLs and local state, so its apiUrl and info must be available
    /// before any method here runs.
    /// </summary>
    public class WithDrawActionImpl : WithDrawAction
    {
        /// <summary>
        /// Lifetime total of cashed-out value, kept in PlayerPrefs under "lifeRedCoinCashOut" so it
        /// survives restarts, and 0 when the key is absent. WithDrawOld adds amount / 100f after
        /// each confirmed payout, so an amount of 30 raises it by 0.3.
        /// </summary>
        public static float lifeRedCoinCashOut
        {
            get => PlayerPrefs.GetFloat("lifeRedCoinCashOut", 0);
            set => PlayerPrefs.SetFloat("lifeRedCoinCashOut", value);
        }

        /// <summary>
        /// Posts the sign-in call with the ad flag. An error in the reply becomes
        /// onFail(error_code), and a transport failure becomes onFail(999).
        /// </summary>
        public void Sign(int ad, onSuccess<SignResult> onSuccess, onFail onFail)
        {
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());
            jsonData.Add("ad", ad);
            // The signature is computed from the entries present at this point, so every field
            // meant for the server has to be added before this call. "_sign" itself goes in
            // afterwards and is not part of its own input.
            string sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);

            // The request uses a five-second timeout with up to five retries one second apart;
            // every signed POST in this class uses the same settings.
            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetSignUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<SignResult, SignResult>("sign", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    // The server's balances overwrite the cached coin and energy counts before
                    // onSuccess runs, so the callback already sees the new PlayerPrefs values.
                    PlayerPrefs.SetInt("userCoin", res.user_coin);
                    PlayerPrefs.SetInt("userEnergyCount", res.user_energy);
                    onSuccess(res);
                    // This triggers a coin-info refresh whose result is ignored here. Both
                    // callbacks are empty, so a failed refresh leaves no trace.
                    TSingleton<WithDrawManager>.Instance.info.QueryCoinInfo(Data =>
                    {

                    }, (error) =>
                    {

                    });
                    // The red-coin drop effect only plays for a positive reward. The usage record
                    // below is written whatever reward_num is, including zero.
                    if (res.reward_num > 0)
                    {
                        UserInfoManager.DropRedCoin(res.reward_num, true);
                    }
                    

                    // This usage event is shared by Sign, DoTask, DoTaskNew and OpenFudai. money
                    // is the reward, way names the source ("sign" here), and consume comes from
                    // the manager's GetRedCoinConsume.
                    Dictionary<string, object> resultMap = new Dictionary<string, object>();
                    resultMap.Add("money",res.reward_num);
                    resultMap.Add("way","sign");
                    resultMap.Add("consume", TSingleton<WithDrawManager>.Instance.info.GetRedCoinConsume());
                    Torvator.UBase.Instance.Usage.Record("v_redEnvelopeCurrency", resultMap);
                    
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                // A request that yields no parsed reply after its retries is reported as 999
                // instead of a server error code.
                onFail(999);
            });
        }

        /// <summary>
        /// 完成任务
        /// </summary>
        public void DoTask(int ad, string taskName, string taskKind, onSuccess<DoTaskResult> onSuccess, onFail onFail,bool anim = true)
        {
            // Completes a task; the signed body carries ad, task_name and task_kind. On success
            // the reply updates coin, energy and stageNum and the manager's task list before
            // onSuccess runs. With anim true a positive reward plays the coin drop; with anim
            // false it only dispatches UPDATE_REDPACKET_COIN, so counters refresh without the
            // effect.
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());
            jsonData.Add("ad", ad);
            jsonData.Add("task_name", taskName);
            jsonData.Add("task_kind", taskKind);
            string sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);

            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetDoTaskUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<DoTaskResult, DoTaskResult>("do_task", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    PlayerPrefs.SetInt("userCoin", res.user_coin);
                    PlayerPrefs.SetInt("userEnergyCount", res.user_energy);
                    PlayerPrefs.SetInt("stageNum", res.user_grade);
                    TSingleton<WithDrawManager>.Instance.info.UpdateTaskListState(res);
                    onSuccess(res);
                    // anim picks how a positive reward is shown. For example, reward_num 50 with
                    // anim false skips DropRedCoin and takes the event branch, while reward_num 0
                    // takes neither branch.
                    if (res.reward_num > 0 & anim)
                    {
                        UserInfoManager.DropRedCoin(res.reward_num, true);
                    }
                    else if (res.reward_num > 0)
                    {
                        TSingleton<EventManager>.Instance.DispatchEvent(EncourageEventDefine.UPDATE_REDPACKET_COIN);
                    }
                    
                    Dictionary<string, object> resultMap = new Dictionary<string, object>();
                    resultMap.Add("money",res.reward_num);
                    // way records the task name, so each task appears under its own value in the
                    // usage data.
                    resultMap.Add("way",taskName);
                    resultMap.Add("consume", TSingleton<WithDrawManager>.Instance.info.GetRedCoinConsume());
                    Torvator.UBase.Instance.Usage.Record("v_redEnvelopeCurrency", resultMap);
                    
                }
                else
                {
                    // For error 2207, the task names "star", "draw" and "active" return straight
                    // away, so neither the toast nor onFail is called for them. Other task names
                    // get the already-claimed toast and then onFail(2207).
                    if (res.error_code == 2207)
                    {
                        if (taskName.Equals("star")|| taskName.Equals("draw") || taskName.Equals("active"))
                        {
                            return;
                        }
                        else
                        {
                            ToastUtils.Instance.Show("该奖励已经领取过！");
                        }
                           
                    }

                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// v2版完成任务
        /// </summary>
        public void DoTaskNew(string taskName,
            onSuccess<DoTaskResult> onSuccess, onFail onFail, int ad, bool anim=true )
        {
            // Calls the newer task endpoint. It works like DoTask but sends no task_kind, and the
            // reply does not update stageNum. For error 2207 it always shows the already-claimed
            // toast before onFail, with no task-name exceptions.
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());
            jsonData.Add("ad", ad);
            jsonData.Add("task_name", taskName);
            string sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);

            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetDoTaskNewUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<DoTaskResult, DoTaskResult>("do_task_new", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    PlayerPrefs.SetInt("userCoin", res.user_coin);
                    PlayerPrefs.SetInt("userEnergyCount", res.user_energy);
                    TSingleton<WithDrawManager>.Instance.info.UpdateTaskListState(res);
                    onSuccess(res);
                    // The reward display rule matches DoTask: coin drop when anim is true,
                    // otherwise only the UPDATE_REDPACKET_COIN event, and nothing for a zero
                    // reward.
                    if (res.reward_num > 0 && anim)
                    {
                        UserInfoManager.DropRedCoin(res.reward_num,true);
                    }
                    else if (res.reward_num > 0)
                    {
                        TSingleton<EventManager>.Instance.DispatchEvent(EncourageEventDefine.UPDATE_REDPACKET_COIN);
                    }

                    Dictionary<string, object> resultMap = new Dictionary<string, object>();
                    resultMap.Add("money",res.reward_num);
                    resultMap.Add("way",taskName);
                    resultMap.Add("consume", TSingleton<WithDrawManager>.Instance.info.GetRedCoinConsume());
                    Torvator.UBase.Instance.Usage.Record("v_redEnvelopeCurrency", resultMap);
                    
                }
                else
                {
                    if (res.error_code == 2207)
                    {
                        ToastUtils.Instance.Show("该奖励已经领取过！");
                    }

                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// 查询任务完成状态  
        /// </summary>
        public void QueryTask(string taskName, onSuccess<QueryTaskResult> onSuccess, onFail onFail)
        {
            // Unsigned GET with task_name in the query string. taskName is appended as given and
            // also serves as the request label passed to RequestUtils.Get.
            var url = TSingleton<WithDrawManager>.Instance.apiUrl.GetQueryTaskUrl() + "?task_name=" + taskName;
            RequestUtils.Get<QueryTaskResult>(taskName, url, (res) =>
            {
                if (res.error_code == 0)
                {
                    onSuccess(res);
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// 查询关卡奖励
        /// </summary>
        public void QueryGradeReward(int grade, onSuccess<QueryGradeRewardResult> onSuccess, onFail onFail)
        {
            // Unsigned GET; GetQueryGradeRewardUrl places the grade in the URL. The reply is
            // passed through unchanged apart from the error_code split.
            RequestUtils.Get<QueryGradeRewardResult>("query_grade_reward", TSingleton<WithDrawManager>.Instance.apiUrl.GetQueryGradeRewardUrl(grade), (res) =>
            {
                if (res.error_code == 0)
                {
                    onSuccess(res);
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// 发起提现
        /// </summary>
        public void WithDraw(Goods goods, onSuccess<WithdrawInfo> onSuccess, onFail onFail, string source,
            bool isV3 = false,int goods_type = 0, long invitees_id = 0, int sortIndex = 0)
        {
            // Convenience overload that unpacks id, amount and onePremise from the Goods entry and
            // forwards every other argument unchanged.
            WithDraw(goods.id, goods.amount, goods.onePremise, onSuccess, onFail, source, isV3,goods_type,invitees_id,sortIndex);
        }

        /// <summary>
        /// Chooses a payment route for a withdrawal by fetching the platform list for this token
        /// and amount and caching it on the manager. With no channels, or with "wxpay" as the only
        /// channel, the order goes straight to WithDrawOld. Any other list opens the pay-way dialog
        /// with payInfo, and the flow continues from that dialog. This method itself never calls
        /// onSuccess or onFail.
        /// </summary>
        public void WithDraw(int goodsId,int amount, Premise onePremise, onSuccess<WithdrawInfo> onSuccess, onFail onFail, string source,
            bool isV3 = false, int goods_type = 0, long invitees_id = 0, int sortIndex = 0)
        {
            // payInfo is built before the request so the dialog receives every argument of this
            // call. The fallback paths do not use it.
            PayInfo payInfo = new PayInfo();
            payInfo.goodsId = goodsId;
            payInfo.amount = amount;
            payInfo.onSuccess = onSuccess;
            payInfo.onFail = onFail;
            payInfo.source = source;
            payInfo.isV3 = isV3;
            payInfo.invitees_id = invitees_id;
            payInfo.sortIndex = sortIndex;
            payInfo.good_type = goods_type;
            WithdrawNetHolder.FetchWithdrawPlatformList(Torvator.UBase.Instance.GetToken(), amount, (response) =>
            {
                TSingleton<WithDrawManager>.Instance.withDrawPlatform = response.response;
                List<WithdrawPlatform> channles = response.response.channels;
                if (channles == null || channles.Count == 0)
                {
                    WithDrawOld(goodsId, amount, onePremise, onSuccess, onFail, source, isV3, goods_type, invitees_id, sortIndex);
                    return;
                }

                // A single "wxpay" channel is handled like an empty list: there is nothing to
                // choose, so the dialog is skipped.
                if (channles.Count == 1 && channles[0].name == "wxpay")
                {
                    WithDrawOld(goodsId, amount, onePremise, onSuccess, onFail, source, isV3, goods_type, invitees_id, sortIndex);
                    return;
                }
                
                DialogStateManager.Instance.OpenDialog<DlgPayWayState>(payInfo);
            });

        }
        
        /// <summary>
        /// WithDrawOld starts this coroutine when an order is placed. After 60 seconds it looks up
        /// the order and shows its status dialog. WithDrawOld stops it as soon as the payment
        /// callback arrives, so the lookup only happens when that callback takes longer than 60
        /// seconds.
        /// </summary>
        public static IEnumerator IShowWithDrawOrderFailTips(string orderNo,bool autoOpen)
        {
            yield return new WaitForSeconds(60);
            ShowWithDrawOrderFailTips(orderNo,autoOpen);
        }

        /// <summary>
        /// Looks up orderNo in the withdrawal record and shows a dialog for its status. Only the
        /// first matching order is handled, because the loop breaks. A null record, null orders or
        /// no match shows nothing, and a failed lookup is ignored. autoOpen chooses AutoOpenDialog
        /// over OpenDialog in every branch.
        /// </summary>
        private static void ShowWithDrawOrderFailTips(string orderNo,bool autoOpen)
        {
            TSingleton<WithDrawManager>.Instance.info.GetWithDrawRecord((res) =>
            {
                if (res != null && res.orders != null)
                {
                    foreach (Orders order in res.orders)
                    {
                        if (order.order_no.Equals(orderNo))
                        {
                            // There are three outcomes by status text. The payment-failed status
                            // shows the refund message and logs type "neither". The success status
                            // shows the success dialog with the order amount. Any other status
                            // logs type "other" and shows the pending-review message.
                            if (order.status.Equals("支付失败"))
                            {
                                Dictionary<string, object> resultMap = new Dictionary<string, object>();
                                resultMap["type"] = "neither";
                                Torvator.UBase.Instance.Usage.Record(
                                    UsageConst.v_type_withdrawPaymentFailedPop, resultMap);

                                var tipsStr = "您最近的一笔提现订单，第三方支付平台审核不通过。 现已全额返还您的红包币与提现券。 " +
                                    "您可稍后再试。";
                                if (autoOpen)
                                {
                                    DialogStateManager.Instance.AutoOpenDialog<DlgWithDrawFailTipsState>(tipsStr);
                                }
                                else
                                {
                                    DialogStateManager.Instance.OpenDialog<DlgWithDrawFailTipsState>(tipsStr);
                                }
                            }
                            else if (order.status.Equals("提现成功"))
                            {
                                if (autoOpen)
                                {
                                    DialogStateManager.Instance.AutoOpenDialog<DlgWithDrawSuccessTipsNewState>(new WithDrawSuccessData(order.amount));
                                }
                                else
                                {
                                    DialogStateManager.Instance.OpenDialog<DlgWithDrawSuccessTipsNewState>(new WithDrawSuccessData(order.amount));
                                }
                            }
                            else
                            {
                                Dictionary<string, object> resultMap = new Dictionary<string, object>();
                                resultMap["type"] = "other";
                                Torvator.UBase.Instance.Usage.Record(
                                    UsageConst.v_type_withdrawPaymentFailedPop, resultMap);

                                
                                string tipsStr = "您最近的一笔提现订单已进入第三方支付平台审核流程，请耐心等待。若1个工作日后仍未通过第三方支付平台审核，我们将全额返还您的红包币与提现券。您可稍候再试。";
                                if (autoOpen)
                                {
                                    DialogStateManager.Instance.AutoOpenDialog<DlgWithDrawFailTipsState>(tipsStr);
                                }
                                else
                                {
                                    DialogStateManager.Instance.OpenDialog<DlgWithDrawFailTipsState>(tipsStr);
                                }
                            }

                            break;
                        }
                    }
                }
            }, (error) => {});
        }
        
        /// <summary>
        /// Maps a failed payment code to a dialog. Codes 1113 and 1112 each show a fixed message
        /// and log their own type ("ten" and "name"). Any other code falls back to looking up the
        /// order's status with autoOpen false, so the dialog opens directly.
        /// </summary>
        public static void ShowWithdrawFailTips(int errorCode, string orderNo)
        {
            if (errorCode == 1113)
            {
                Dictionary<string, object> resultMap = new Dictionary<string, object>();
                resultMap["type"] = "ten";
                Torvator.UBase.Instance.Usage.Record(
                    UsageConst.v_type_withdrawPaymentFailedPop, resultMap);

                var tipsStr =
                    "您今日已提现10次，达到第三方支付平台单日提现次数上限，现已全额返还您的红包币与提现券。您可明日再试。";
                DialogStateManager.Instance.OpenDialog<DlgWithDrawFailTipsState>(tipsStr);
            }
            else if (errorCode == 1112)
            {
                Dictionary<string, object> resultMap = new Dictionary<string, object>();
                resultMap["type"] = "name";
                Torvator.UBase.Instance.Usage.Record(
                    UsageConst.v_type_withdrawPaymentFailedPop, resultMap);

                var tipsStr =
                    "您在第三方支付平台还未实名认证，本次提现失败，现已全额返还您的红包币与提现券。您可在第三方支付平台实名认证后再试。";
                DialogStateManager.Instance.OpenDialog<DlgWithDrawFailTipsState>(tipsStr);
            }
            else
            {
                ShowWithDrawOrderFailTips(orderNo,false);
            }
        }

        /// <summary>
        /// Places a withdrawal order and drives payment to the end. The signed body sends goods_id
        /// and goods_type, plus invitees_id under the "ticket_id" key, and isV3 picks the V3 URL.
        /// After a successful order it starts the 60-second status coroutine, calls
        /// RefreshCostedOreCount, and calls WithdrawUtil.withdraw with the order's notify and
        /// verify URLs. A server error shows NetErrorUtils' dialog before onFail.
        /// </summary>
        public void WithDrawOld(int goodsId, int amount, Premise onePremise, onSuccess<WithdrawInfo> onSuccess, onFail onFail, string source,
            bool isV3 = false,int goods_type = 0, long invitees_id = 0, int sortIndex = 0)
        {
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());
            jsonData.Add("ticket_id", invitees_id);
            jsonData.Add("goods_id", goodsId);
            jsonData.Add("goods_type", goods_type);
            
            string sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);

            var putData = new RequestHelper
            {
                Uri = isV3 ? TSingleton<WithDrawManager>.Instance.apiUrl.GetWithDrawV3Url() : TSingleton<WithDrawManager>.Instance.apiUrl.GetWithDrawUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<WithdrawInfo, WithdrawInfo>("order", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    // The payment callback uses this handle to cancel the delayed status lookup.
                    // Without it, a dialog would pop up after 60 seconds even when the callback
                    // had already handled the result.
                    var noResponCoroutine = CoroutineHelper.Instance.StartCoroutine(
                        IShowWithDrawOrderFailTips(res.order_no,true));

                    TSingleton<WithDrawManager>.Instance.RefreshCostedOreCount();

                    WithdrawUtil.withdraw(amount, res.order_no, res.order_notify_url, res.order_verify_url,
                        (action) =>
                        {
                            CoroutineHelper.Instance.StopCoroutine(noResponCoroutine);
                            // "0000" is the only code treated as paid; every other code goes to
                            // the failure branch.
                            if (action.code == "0000")
                            {
                                TSingleton<WithDrawManager>.Instance.info.LocalAddWithDrawCount();
                                TSingleton<WithDrawManager>.Instance.info.AddTotalAmount(amount);
                                {
                                    // Daily counters are split by source. "normal" and "bringNew"
                                    // each have their own counter, and any other source, including
                                    // unknown strings, counts as a rank withdrawal. source must
                                    // not be null here, since Equals is called on it.
                                    if (source.Equals("normal"))
                                    {
                                        WithDrawManager.todayNormalWithDrawCount++;
                                    }
                                    else if (source.Equals("bringNew"))
                                    {
                                        WithDrawManager.todayBringNewWithDrawCount++;
                                    }
                                    else
                                    {
                                        WithDrawManager.todayRankWithDrawCount++;
                                    }
                                    
                                    // Marks every goods entry with this id as done. The counts
                                    // below read is_done, so this step must come before them.
                                    foreach (var good in TSingleton<WithDrawManager>.Instance.info.GetGoods())
                                    {
                                        if (good.id == goodsId)
                                        {
                                            good.is_done = true;
                                        }
                                    }

                                    // onSuccess runs before the lifetime total and the usage map
                                    // are updated, so the callback cannot rely on
                                    // lifeRedCoinCashOut already including this payout.
                                    onSuccess(res);
                                    if (isV3)
                                    {
                                        WithDrawManager.cashGameWithDrawCount++;
                                    }

                                    // amount is divided by 100 to get the recorded value. For
                                    // example, amount 150 adds 1.5 to the lifetime total and
                                    // records redCoinCashOut as 1.5.
                                    lifeRedCoinCashOut += amount / 100f;
                                    Dictionary<string, object> resultMap = new Dictionary<string, object>();
                                    resultMap["redCoinCashOut"] = amount / 100f;
                                    resultMap["lifeRedCoinCashOut"] = lifeRedCoinCashOut;
                                    resultMap["withdrawId"] = goodsId;

                                    List<Goods> goods = TSingleton<WithDrawManager>.Instance.info.GetGoods();
                                    // "number" is only recorded for an amount of exactly 30 when
                                    // IsWithDraw30ExpGroup() is true. It counts done goods with
                                    // amount exactly 30, including the entry just marked above.
                                    if (TSingleton<WithDrawManager>.Instance.info.IsWithDraw30ExpGroup() && amount == 30)
                                    {
                                        int totalCount = 0;
                                        foreach (Goods good in goods)
                                        {
                                            if (good.amount == 30 && good.is_done)
                                            {
                                                totalCount++;
                                            }
                                        }

                                        resultMap["number"] = totalCount;
                                    }

                                    // "time" counts done goods with amount above 30 and up to 200.
                                    // With done amounts 30, 50 and 200 the count is 2, because 30
                                    // is excluded and 200 is included.
                                    int totalTimeThirtyCount = 0;
                                    foreach (Goods good in goods)
                                    {
                                        if (good.amount > 30 && good.amount <= 200 && good.is_done)
                                        {
                                            totalTimeThirtyCount++;
                                        }
                                    }

                                    resultMap["time"] = totalTimeThirtyCount;

                                    // onePremise may be null, and then oreNumber is left out of
                                    // the record.
                                    if (onePremise != null)
                                    {
                                        resultMap["oreNumber"] = onePremise.guazi;
                                    }

                                    resultMap["where"] = source;

                                    resultMap["allCount"] = TSingleton<WithDrawManager>.Instance.info.GetWithDrawTimes();
                                    resultMap["normalCount"] = WithDrawManager.todayNormalWithDrawCount;
                                    resultMap["rankCount"] = WithDrawManager.todayRankWithDrawCount;
                                    resultMap["bringCount"] = WithDrawManager.todayBringNewWithDrawCount;
                                    // sort is only recorded for a positive sortIndex, so the
                                    // default 0 leaves it out.
                                    if (sortIndex > 0)
                                    {
                                        resultMap["sort"] = sortIndex;
                                    }
                                    
                                    resultMap["ecpm"] = TSingleton<UserInfoManager>.Instance.UserM3dVideoEcpm;
                                    Torvator.UBase.Instance.Usage.Record(
                                        UsageConst.v_redCoinbutton_redCoinCashOutClickSuccess, resultMap);
                                    
                                }
                            }
                            else
                            {
                                // action.code is parsed as an integer, and int.Parse throws
                                // FormatException for text that is not numeric. The parsed code
                                // goes to onFail first and then chooses the failure dialog.
                                var errorCode = int.Parse(action.code);
                                onFail(errorCode);
                                
                                ShowWithdrawFailTips(errorCode, res.order_no);
                            }
                        }
                    );
                }
                else
                {
                    NetErrorUtils.ShowDialog(res.error_code,res.message);
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// Places the same signed order as WithDrawOld, with the same body and URL choice, but
        /// stops at the order reply. onSuccess gets the order info, and no payment, counters,
        /// coroutine or usage record follow. Server errors still show NetErrorUtils' dialog before
        /// onFail.
        /// </summary>
        public void WithDrawSimple(int goodsId, int amount, Premise onePremise, onSuccess<WithdrawInfo> onSuccess, onFail onFail, string source,
            bool isV3 = false, int goods_type = 0, long invitees_id = 0, int sortIndex = 0)
        {
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());
            jsonData.Add("ticket_id", invitees_id);
            jsonData.Add("goods_id", goodsId);
            jsonData.Add("goods_type", goods_type);

            string sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);



            var putData = new RequestHelper
            {
                Uri = isV3 ? TSingleton<WithDrawManager>.Instance.apiUrl.GetWithDrawV3Url() : TSingleton<WithDrawManager>.Instance.apiUrl.GetWithDrawUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<WithdrawInfo, WithdrawInfo>("order", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    onSuccess(res);
                }
                else
                {
                    NetErrorUtils.ShowDialog(res.error_code, res.message);
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// 助力次数增加
        /// </summary>
        public void AddEnergy(onSuccess<AddEnergyResult> onSuccess, onFail onFail, string energyType, string adName,
            UserActionData userActionData, string userIDCard = null, string userName = null)
        {
            // Records the trigger on userActionData before it is added to the body as
            // "action_data_v2", so the request carries the updated data. id_card and name are only
            // sent when non-empty, and value is always 1.
            userActionData.Trigger(adName, energyType);
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());
            jsonData.Add("type", energyType);
            if (!string.IsNullOrEmpty(userIDCard))
            {
                jsonData.Add("id_card", userIDCard);
            }

            if (!string.IsNullOrEmpty(userName))
            {
                jsonData.Add("name", userName);
            }

            jsonData.Add("value", 1);

            jsonData.Add("action_data_v2", userActionData);
            string sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);

            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetAddEnergyUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<AddEnergyResult, AddEnergyResult>("add_energy", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    PlayerPrefs.SetInt("userEnergyCount", res.user_energy);
                    TSingleton<WithDrawManager>.Instance.info.UpdateDailyEnergy(res);
                    // Each limit flag is the negation of HasDailyEnergyReward for its type in the
                    // refreshed daily energy. All three flags are recomputed from the reply, not
                    // only the one for energyType.
                    TSingleton<UserInfoManager>.Instance.IsTodayVideoLimitOfBackend = !TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("ads_normal");
                    TSingleton<UserInfoManager>.Instance.IsCouponVideoLimitOfBackend = !TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("ads_ticket");
                    TSingleton<UserInfoManager>.Instance.IsCashGameVideoLimitOfBackend = !TSingleton<WithDrawManager>.Instance.info.HasDailyEnergyReward("ads_cashrace");
                    TSingleton<EventManager>.Instance.DispatchEvent(EncourageEventDefine.UPDATE_COUPON);
                    onSuccess(res);
                }
                else if (res.error_code == 2225)
                {
                    // For error 2225, only the flag matching energyType is set to true. An
                    // energyType outside the three listed values changes no flag, and onFail(2225)
                    // follows in every case.
                    if (energyType.Equals("ads_normal"))
                    {
                        TSingleton<UserInfoManager>.Instance.IsTodayVideoLimitOfBackend = true;
                    }
                    else if (energyType.Equals("ads_ticket"))
                    {
                        TSingleton<UserInfoManager>.Instance.IsCouponVideoLimitOfBackend = true;
                    }
                    else if (energyType.Equals("ads_cashrace"))
                    {
                        TSingleton<UserInfoManager>.Instance.IsCashGameVideoLimitOfBackend = true;
                    }

                    onFail(res.error_code);
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// 每日打卡
        /// </summary>
        public void ClockIn(onSuccess<ClockInResult> onSuccess, onFail onFail)
        {
            // Daily clock-in is a signed POST whose body holds only the nonce, timestamp and
            // signature. The reply is passed on without touching local state.
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());

            string sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);

            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetClockInUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<ClockInResult, ClockInResult>("clock_in", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    onSuccess(res);
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// 绑定邀请码
        /// </summary>
        public void BindInviteCode(string inviteCode, onSuccess<WResponseBase> onSuccess, onFail onFail)
        {
            // Unlike the other POSTs, this body is an unsigned InvitationBody and no timeout or
            // retries are set, so the request uses RequestHelper's defaults.
            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetInviteBindUrl(),
                Body = new InvitationBody() {invite_code = inviteCode},
            };

            RequestUtils.Post<WResponseBase, WResponseBase>("invite_bind", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    onSuccess(res);
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// 上传用户等级至服务器
        /// </summary>
        public void UpLoadUserGrade(int grade, onSuccess<WResponseBase> onSuccess, onFail onFail)
        {
            // Sends the grade in a signed body. The reply is read as QueryCoinResult, and its
            // user_grade is stored in stageNum rather than the grade that was sent.
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());
            jsonData.Add("grade", grade);
            var sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);

            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetSetGradeUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<QueryCoinResult, QueryCoinResult>("set_grade", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    PlayerPrefs.SetInt("stageNum", res.user_grade);
                    onSuccess(res);
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }

        /// <summary>
        /// 查询用户信息
        /// </summary>
        public void GetUserProfile(onSuccess<UserProfileResult> onSuccess, onFail onFail)
        {
            // GET with five retries one second apart and no explicit timeout. The reply is passed
            // on unchanged apart from the error_code split.
            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetUserProfile(),
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Get<UserProfileResult>("user_profile", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    onSuccess(res);
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }


        /// <summary>
        /// 开福袋
        /// </summary>
        public void OpenFudai(string type, int stage, onSuccess<RefineStarResult> onSuccess, onFail onFail)
        {
            // Posts the OpenFudai request; the signed body carries the stage as "grade" plus the
            // type, and the request label is "refine_star". On success it stores coin, grade,
            // user_pg_grade and the play count and updates the manager's bonus data before
            // onSuccess.
            Dictionary<string, object> jsonData = new Dictionary<string, object>();
            jsonData.Add("_nounce", WBodyBase.GetRandom());
            jsonData.Add("_timestamp", WithdrawUtil.GetTimeStamp());
            jsonData.Add("grade", stage);
            jsonData.Add("type", type);
            var sign = CreateSignUtil.CreateSignV2(jsonData);
            jsonData.Add("_sign", sign);

            var putData = new RequestHelper
            {
                Uri = TSingleton<WithDrawManager>.Instance.apiUrl.GetOpenFudaiUrl(),
                Body = new WithDrawRequestBodyV2(jsonData),
                Timeout = 5,
                Retries = 5,
                RetrySecondsDelay = 1.0f,
            };

            RequestUtils.Post<RefineStarResult, RefineStarResult>("refine_star", putData, (res) =>
            {
                if (res.error_code == 0)
                {
                    PlayerPrefs.SetInt("userCoin", res.user_coin);
                    PlayerPrefs.SetInt("stageNum", res.user_grade);
                    PlayerPrefs.SetInt("userPgGrade", res.user_pg_grade);
                    // The play count goes through PrefsUtils, while the other values use
                    // PlayerPrefs directly.
                    PrefsUtils.SetInt("luckbagCount", res.play_cnt);
                    TSingleton<WithDrawManager>.Instance.info.UpdateBonusData(res);
                    onSuccess(res);
                    // The coin drop and the "blessingbag" usage record only happen for a "coin"
                    // reward from a type other than "slot". The drop also needs a positive
                    // reward_num, while the record is written for any such reward.
                    if (res.reward_type.Equals("coin")&&!type.Equals("slot"))
                    {
                        if (res.reward_num > 0)
                        {
                            UserInfoManager.DropRedCoin(res.reward_num, true);
                        }

                        Dictionary<string, object> resultMap = new Dictionary<string, object>();
                        resultMap.Add("money",res.reward_num);
                        resultMap.Add("way","blessingbag");
                        resultMap.Add("consume", TSingleton<WithDrawManager>.Instance.info.GetRedCoinConsume());
                        Torvator.UBase.Instance.Usage.Record("v_redEnvelopeCurrency", resultMap);
                    }
                }
                else
                {
                    onFail(res.error_code);
                }
            }, (err) =>
            {
                onFail(999);
            });
        }
    }
}
