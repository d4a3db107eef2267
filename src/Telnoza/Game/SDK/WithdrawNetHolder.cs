/*
 * Builds the parameter sets for the withdrawal endpoints and signs them before handing them to
 * WithdrawNetCore. Each method starts with a fresh _nonce and a seconds timestamp, adds its own
 * fields, computes the signature over all of them and only then adds _sign. The two order-creating
 * methods also store the token, amount and order number in RecordHolder, so later usage events
 * carry them.
 */
using System;
using System.Collections.Generic;
using Torvator;

namespace Telnoza.Game.SDK
{
    public class WithdrawNetHolder
    {

        public static void FetchWithdrawPlatformList(string token, int amount, Action<WithdrawResponse<WithdrawPlatformResponse>> action)
        {
            var body = new Dictionary<string, object>
            {
                {"_nonce", WithdrawUtil.GetRandomStr()},
                {"_timestamp", WithdrawUtil.GetTimeStamp()},
                {"amount", amount}
            };
            var sign = WithdrawUtil.CreateSign(body);
            body.Add("_sign", sign);
            // Queries go as GET, so only the data member of RequestBody is passed, as a query
            // parameter.
            var data = new RequestBody(body).data;
            WithdrawNetCore.Get(WithdrawService.path_channel, token, data, action);
        }

        /// <summary>
        /// pay_channel is fixed to wxpay and the order goes to path_order.
        /// </summary>
        public static void Withdraw(string token, string wxCode, int amount, string orderNo, string notifyUrl, string verifyUrl, Action<WithdrawResponse<OrderInfo>> action)
        {
            var body = new Dictionary<string, object>
            {
                {"_nonce", WithdrawUtil.GetRandomStr()},
                {"_timestamp", WithdrawUtil.GetTimeStamp()},
                {"wx_auth_code", wxCode},
                {"amount", amount},
                {"order_no", orderNo},
                {"order_notify_url", notifyUrl},
                {"order_verify_url", verifyUrl},
                {"pay_channel", "wxpay"},
            };
            var sign = WithdrawUtil.CreateSign(body);
            body.Add("_sign", sign);
            RecordHolder.Save(token, amount, orderNo);
            var requestBody = new RequestBody(body);
            WithdrawNetCore.Post(WithdrawService.path_order, token, requestBody, action);
        }

        /// <summary>
        /// Posts to the v2 order path with the caller's platform as pay_channel. Fields a channel
        /// does not use may be null, such as wxCode for yun_alipay. They stay in the body and in
        /// the signature, where a null value appends as nothing, giving wx_auth_code= in the signed
        /// text.
        /// </summary>
        public static void WithdrawByCloudPay(string token, string platform, int amount, string orderNo, string wxCode, string notifyUrl, string verifyUrl,string alipayAccount,string name,string idCard,string phone,Action<WithdrawResponse<OrderInfo>> action)
        {
            var body = new Dictionary<string, object>
            {
                {"_nonce", WithdrawUtil.GetRandomStr()},
                {"_timestamp", WithdrawUtil.GetTimeStamp()},
                {"wx_auth_code", wxCode},
                {"amount", amount},
                {"order_no", orderNo},
                {"order_notify_url", notifyUrl},
                {"order_verify_url", verifyUrl},
                {"pay_channel", platform},
                {"alipay_account",alipayAccount},
                {"phone",phone},
                {"name",name},
                {"id_card",idCard},
            };
            var sign = WithdrawUtil.CreateSign(body);
            body.Add("_sign", sign);
            RecordHolder.Save(token, amount, orderNo);
            var requestBody = new RequestBody(body);
            WithdrawNetCore.Post(WithdrawService.path_order_v2, token, requestBody, action);
        }


        /// <summary>
        /// Shares path_order with Withdraw but uses GET, with the order number as the only business
        /// field.
        /// </summary>
        public static void QueryOrderStatus(string token, string orderNo, Action<WithdrawResponse<OrderStatus>> action)
        {
            var body = new Dictionary<string, object>
            {
                {"_nonce", WithdrawUtil.GetRandomStr()},
                {"_timestamp", WithdrawUtil.GetTimeStamp()},
                {"order_no", orderNo},
            };
            var sign = WithdrawUtil.CreateSign(body);
            body.Add("_sign", sign);
            var data = new RequestBody(body).data;
            WithdrawNetCore.Get(WithdrawService.path_order, token, data, action);
        }
    }
}
