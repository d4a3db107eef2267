/*
 * Collects and checks the payout identity for the cloud WeChat and Alipay channels and places
 * their orders. The static CreateOrder logs the attempt and validates the identity. It then asks
 * WithDrawManager for an order and passes the returned order details to
 * WithdrawUtil.withdrawByCloudPay. The form path goes ShowView, then user input, then the instance
 * CreateOrder, which copies the fields into the shared UserInfo and calls the static path. On a
 * "0000" response it updates the local withdrawal counters, marks the goods item done, calls
 * onSuccess and sends a usage record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uframework;

namespace Telnoza.Game.SDK
{
    public class UserVerify : MonoBehaviour
    {
        public InputField NameInput;
        public InputField PhoneInput;
        public InputField IDCardInput;
        public InputField ZFBInput;
        public Text TipText;

        private WithdrawPlatform platform;
        private PayInfo payInfo;
        private UserInfo userInfo;

        private Action<WithdrawResponse<OrderInfo>> action;

        /// <summary>
        /// Stored in PrefsUtils, so the flag survives restarts; it is set only after a successful
        /// "yun_wxpay" withdrawal.
        /// </summary>
        public static bool HasYunWxPaySuccess
        {
            get { return PrefsUtils.GetBool("has_yun_wxplay_success"); }
            set { PrefsUtils.SetBool("has_yun_wxplay_success", value); }
        }

        public static void CreateOrder(UserInfo userInfo, PayInfo payInfo, WithdrawPlatform platform)
        {
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"action", "create_order"},
                {"need_user_verify", platform.need_user_verify.ToString()},
                {"platform", platform.name}
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
            var name = userInfo.name;
            var phone = userInfo.phone;
            var idCard = userInfo.id_card;
            var ZFB = userInfo.ali_account;

            // Phone is read but never checked; see verifyParams for which fields each channel
            // needs.
            if (!verifyParams(platform, name, idCard, ZFB))
            {
                ToastUtils.Instance.Show("请完善您的支付信息");
                return;
            }

            // Only the two cloud channels place an order here; any other channel name logs the
            // event and does nothing more.
            switch (platform.name)
            {
                case "yun_alipay":
                case "yun_wxpay":
                    WithDrawManager.Instance.action.WithDrawSimple(payInfo.goodsId, payInfo.amount, payInfo.onePremise,
                        (res) =>
                        {
                            // The coroutine starts before the cloud-pay call and is stopped as
                            // soon as its callback runs, so it only keeps running while no
                            // response has come back.
                            var noResponCoroutine = CoroutineHelper.Instance.StartCoroutine(
                                WithDrawActionImpl.IShowWithDrawOrderFailTips(res.order_no, true));

                            WithdrawUtil.withdrawByCloudPay(platform.name, payInfo.amount, res.order_no,
                                res.order_notify_url, res.order_verify_url, ZFB, name, idCard, phone, (response) =>
                                {
                                    CoroutineHelper.Instance.StopCoroutine(noResponCoroutine);
                                    DialogStateManager.Instance.CloseDialog<DlgPayWayState>();
                                    // "0000" is the only success code; any other code is parsed as
                                    // an integer and passed to onFail and to the failure tips.
                                    if (response.code == "0000")
                                    {
                                        WithDrawManager.Instance.info.LocalAddWithDrawCount();
                                        WithDrawManager.Instance.info.AddTotalAmount(payInfo.amount);
                                        // Sources count separately: "normal" and "bringNew" have
                                        // their own daily counters, and every other source counts
                                        // as rank.
                                        if (payInfo.source.Equals("normal"))
                                        {
                                            WithDrawManager.todayNormalWithDrawCount++;
                                        }
                                        else if (payInfo.source.Equals("bringNew"))
                                        {
                                            WithDrawManager.todayBringNewWithDrawCount++;
                                        }
                                        else
                                        {
                                            WithDrawManager.todayRankWithDrawCount++;
                                        }

                                        // Marks the withdrawn goods item done locally, so Record
                                        // below already counts it in its tallies.
                                        foreach (var good in WithDrawManager.Instance.info.GetGoods())
                                        {
                                            if (good.id == payInfo.goodsId)
                                            {
                                                good.is_done = true;
                                            }
                                        }

                                        payInfo.onSuccess(res);
                                        Record(payInfo);

                                        if (platform.name == "yun_wxpay")
                                        {
                                            HasYunWxPaySuccess = true;
                                        }
                                    }
                                    else
                                    {
                                        int errorCode = int.Parse(response.code);
                                        payInfo.onFail(errorCode);
                                        WithDrawActionImpl.ShowWithdrawFailTips(errorCode, res.order_no);
                                    }
                                });
                        }, (errorCode) => { payInfo.onFail(errorCode); }, payInfo.source, payInfo.isV3,
                        payInfo.good_type, payInfo.invitees_id);
                    break;
            }
        }

        /// <summary>
        /// Writes the inputs into the same UserInfo object given to ShowView, which the pay-way
        /// dialog also holds, so later checks there see the entered values.
        /// </summary>
        public void CreateOrder()
        {
            userInfo.id_card = IDCardInput.text;
            userInfo.ali_account = ZFBInput.text;
            userInfo.phone = PhoneInput.text;
            userInfo.name = NameInput.text;

            CreateOrder(userInfo, payInfo, platform);
        }

        /// <summary>
        /// Alipay needs name, ID card and account; every other channel needs only name and ID card.
        /// An empty string fails the same way as null.
        /// </summary>
        private static bool verifyParams(WithdrawPlatform platform, string name, string idCard, string ZFB)
        {
            if (platform.name == "yun_alipay")
            {
                if (string.IsNullOrEmpty(name)
                    || string.IsNullOrEmpty(idCard)
                    || string.IsNullOrEmpty(ZFB))
                {
                    return false;
                }
            }
            else
            {
                if (string.IsNullOrEmpty(name)
                    || string.IsNullOrEmpty(idCard))
                {
                    return false;
                }
            }

            return true;
        }

        public void ShowView(WithdrawPlatform platform, PayInfo info, UserInfo userInfo,
            Action<WithdrawResponse<OrderInfo>> action)
        {
            this.platform = platform;
            payInfo = info;
            this.userInfo = userInfo;
            this.action = action;
            gameObject.SetActive(true);
            if (platform.name == "yun_wxpay")
            {
                TipText.text = "注意：填写的姓名、身份证号应与微信绑定的姓名、身份证号一致";
            }
            else if (platform.name == "yun_alipay")
            {
                TipText.text = "注意：填写的姓名、身份证号应与支付宝绑定的姓名、身份证号一致";
            }

            // The Alipay account row is shown only for "yun_alipay".
            ZFBInput.transform.parent.gameObject.SetActive(platform.name == "yun_alipay");
            SetUserInfo(userInfo);
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"action", "user_verify_show"}
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
        }

        public void CloseView()
        {
            gameObject.SetActive(false);
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                {"action", "user_verify_close"}
            };
            RecordHolder.Record(WithdrawUtil.Withdraw_CloudPay, data);
        }

        /// <summary>
        /// Only non-empty values overwrite the inputs, so an empty stored field leaves whatever
        /// text the input already has.
        /// </summary>
        public void SetUserInfo(UserInfo userInfo)
        {
            if (userInfo == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(userInfo.id_card))
            {
                IDCardInput.text = userInfo.id_card;
            }

            if (!string.IsNullOrEmpty(userInfo.phone))
            {
                PhoneInput.text = userInfo.phone;
            }

            if (!string.IsNullOrEmpty(userInfo.ali_account))
            {
                ZFBInput.text = userInfo.ali_account;
            }

            if (!string.IsNullOrEmpty(userInfo.name))
            {
                NameInput.text = userInfo.name;
            }
        }

        public static void Record(PayInfo payInfo)
        {
            if (payInfo == null)
            {
                return;
            }
            // V3 withdrawals also raise the cash-game counter.
            if (payInfo.isV3)
            {
                WithDrawManager.cashGameWithDrawCount++;
            }

            // Amounts are divided by 100 as floats, so an amount of 30 adds 0.3 to the lifetime
            // total.
            WithDrawActionImpl.lifeRedCoinCashOut += payInfo.amount / 100f;

            Dictionary<string, object> record = new Dictionary<string, object>();
            record["redCoinCashOut"] = payInfo.amount / 100f;
            record["lifeRedCoinCashOut"] = WithDrawActionImpl.lifeRedCoinCashOut;
            record["withdrawId"] = payInfo.goodsId;
            List<Goods> goods = WithDrawManager.Instance.info.GetGoods();
            int withdrawCount = 0;
            // The "number" field appears only for the 30 experiment group on a 30 withdrawal. It
            // counts done goods worth exactly 30.
            if (WithDrawManager.Instance.info.IsWithDraw30ExpGroup() && payInfo.amount == 30)
            {
                foreach (var good in goods)
                {
                    if (good.amount == 30 && good.is_done)
                    {
                        withdrawCount++;
                    }
                }

                record["number"] = withdrawCount;
            }

            withdrawCount = 0;
            // The "time" field counts done goods worth more than 30 and up to 200. For example,
            // done goods of 30, 50, 200 and 300 give 2.
            foreach (var item in goods)
            {
                if (item.amount > 30 && item.amount <= 200 && item.is_done)
                {
                    withdrawCount++;
                }
            }

            record["time"] = withdrawCount;

            if (payInfo.onePremise != null)
            {
                record["oreNumber"] = payInfo.onePremise.guazi;
            }

            record["where"] = payInfo.source;
            record["allCount"] = WithDrawManager.Instance.info.GetWithDrawTimes();
            record["normalCount"] = WithDrawManager.todayNormalWithDrawCount;
            record["rankCount"] = WithDrawManager.todayRankWithDrawCount;
            record["bringCount"] = WithDrawManager.todayBringNewWithDrawCount;
            // Sort order is reported only when positive.
            if (payInfo.sortIndex>0)
            {
                record["sort"] = payInfo.sortIndex;
            }
            record["ecpm"] = UserInfoManager.Instance.UserM3dVideoEcpm;
            Torvator.UBase.Instance.Usage.Record(UsageConst.v_redCoinbutton_redCoinCashOutClickSuccess, (System.Collections.IDictionary)record);
        }

        public void OnRuleClick()
        {
            DialogStateManager.Instance.OpenDialog<DlgSharingEconomyRuleState>();
        }
    }
}
