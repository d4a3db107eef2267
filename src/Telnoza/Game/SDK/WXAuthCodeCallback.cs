/*
 * Holds the details of one withdrawal until an authorization code arrives through onAuth, then
 * submits the withdrawal with that code.
 */
namespace Telnoza.Game.SDK
{
    using System;
    using Torvator;

    public class WXAuthCodeCallback:IWXAuthCodeCallback
    {
        private int amount;
        private String orderNo;
        private String notifyUrl;
        private String verifyUrl;
        private Action<WithdrawResponse<OrderInfo>> action;

        public WXAuthCodeCallback(int amount, String orderNo, String notifyUrl, String verifyUrl,
            Action<WithdrawResponse<OrderInfo>> action)
        {
            this.amount = amount;
            this.orderNo = orderNo;
            this.notifyUrl = notifyUrl;
            this.verifyUrl = verifyUrl;
            this.action = action;
        }

        /// <summary>
        /// The token is read when the code arrives, not when the callback was built, and the stored
        /// action is passed on to WithdrawNetHolder.Withdraw unchanged.
        /// </summary>
        public void onAuth(string code)
        {
            WithdrawNetHolder.Withdraw(UBase.Instance.GetToken(),code, amount, orderNo, notifyUrl, verifyUrl, action);
        }
    }
}
