/*
 * Holds the details of a withdrawal until an auth code arrives. The constructor stores platform,
 * amount, order number, notify and verify URLs, name, idcard, phone and a result callback. onAuth
 * then passes them, together with the received code and the current UBase token, to
 * WithdrawByCloudPay. The callback receives the WithdrawResponse<OrderInfo>.
 */
using System;
using Telnoza.Game.SDK;
using Torvator;

public class WXCloudAuthCodeCallback : IWXAuthCodeCallback
{
    private string platform;
    private int amount;
    private string orderNo;
    private string notifyUrl;
    private string verifyUrl;
    private string name;
    private string idcard;
    private string phone;
    private System.Action<WithdrawResponse<OrderInfo>> action;

    public WXCloudAuthCodeCallback(string platform,
                            int amount,
                            string orderNo,
                            string notifyUrl,
                            string verifyUrl,
                            string name,
                            string idcard,
                            string phone,
                            System.Action<WithdrawResponse<OrderInfo>> action)
    {
        this.platform = platform;
        this.amount = amount;
        this.orderNo = orderNo;
        this.notifyUrl = notifyUrl;
        this.verifyUrl = verifyUrl;
        this.name = name;
        this.idcard = idcard;
        this.action = action;
        this.phone = phone;
    }

    public void onAuth(string code)
    {
        // The token is read when the code arrives, not when this callback is built, so it reflects
        // the login state at that moment.
        WithdrawNetHolder.WithdrawByCloudPay(UBase.Instance.GetToken(),
            platform,
            amount,
            orderNo,
            code,
            notifyUrl,
            verifyUrl,
            null,
            name,
            idcard,
            phone,
            action);
    }
}
