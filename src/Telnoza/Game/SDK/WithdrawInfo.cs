using UnityEngine;
using System;

namespace Telnoza.Game.SDK
{
    [Serializable]
    public class WithdrawInfo : WResponseBase
    {
        /// <summary>
        /// 订单号
        /// </summary>
        public string order_no;
        /// <summary>
        /// 支付状态推送URL
        /// </summary>
        public  string order_verify_url;
        /// <summary>
        /// 支付结果通知URL
        /// </summary>
        public string order_notify_url;
    }

}
