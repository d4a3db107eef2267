// Stand-in for the WeChat sign-in SDK client (Account, AccountConfig, IAccountListener, IWXAuthCodeCallback): "signs in" one local user (a fixed open id and nickname made here) and answers a moment later, through the listener or the auth-code callback, as the WeChat app would.
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

public class AccountConfig
{
    public string wxAppId;
    public string appName;
    public string appGroup;
    public AccountConfig() { }
    public AccountConfig(string wxAppId, string appName, string appGroup) { this.wxAppId = wxAppId; this.appName = appName; this.appGroup = appGroup; }
}

public interface IAccountListener
{
    void onTokenUpdate(string token);
    void onLoginVerifySuccess(string loginResponse);
    void onLoginVerifyFailed(int resultCode);
    void onLoginSuccess(string loginFrom);
    void onLoginExitByUser(string loginFrom, int resultCode);
    void onLogoutSuccess(bool isKickOff);
    void onLogoutFailed(bool isKickOff);
}

public interface IWXAuthCodeCallback
{
    void onAuth(string code);
}

// State is static: the game reaches this both as Account.Instance and as TSingleton<Account>.Instance (a second object).
public class Account
{
    static Account instance;
    static IAccountListener listener;
    static string appId = "", appName = "", appGroup = "";
    static Runner runner;

    public static float ReplyDelay = 0.5f;
    public static Account Instance => instance ??= new Account();
    public static bool IsLoggedIn { get; private set; }

    private Account() { }

    public static string OpenId
    {
        get
        {
            using var sha = SHA1.Create();
            var hash = sha.ComputeHash(Encoding.UTF8.GetBytes("local-wechat-user:" + appId));
            return "oLocal" + BitConverter.ToString(hash).Replace("-", "").Substring(0, 22);
        }
    }

    public static string NickName => "微信用户" + OpenId.Substring(OpenId.Length - 4);

    public void Init(string wxAppId, string appName, string appGroup, IAccountListener listener)
    {
        appId = wxAppId ?? ""; Account.appName = appName ?? ""; Account.appGroup = appGroup ?? "";
        Account.listener = listener;
    }

    public void LoginByWeixin(string token, string from) => Login(token, from);

    public void ReLoginByWeixin(string token, string from) => Login(token, from);

    public void LogoutByWeixin(bool b)
    {
        Later(() =>
        {
            IsLoggedIn = false;
            Debug.Log("[WeChat] signed out");
            listener?.onLogoutSuccess(b);
        });
    }

    public void ObtainWexinCode(IWXAuthCodeCallback cb)
    {
        var code = "wxcode_" + Guid.NewGuid().ToString("N").Substring(0, 24);
        Later(() => cb?.onAuth(code));
    }

    void Login(string token, string from)
    {
        if (listener == null) { Debug.LogWarning("[WeChat] Account.Init was not called; sign-in ignored"); return; }
        if (string.IsNullOrEmpty(token)) token = "wx_" + OpenId;
        Later(() =>
        {
            var ext = JsonConvert.SerializeObject(new { openid = OpenId, nickname = NickName, sex = 0, headimgurl = "", unionid = OpenId });
            var response = JsonConvert.SerializeObject(new { code = 0, openid = OpenId, app_id = appId, app_name = appName, app_group = appGroup, weixin_ext = ext });
            IsLoggedIn = true;
            Debug.Log("[WeChat] signed in as " + NickName + " (" + OpenId + ")");
            listener.onTokenUpdate(token);
            listener.onLoginVerifySuccess(response);
            listener.onLoginSuccess(from ?? "");
        });
    }

    static void Later(Action action)
    {
        if (runner == null)
        {
            var go = new GameObject("WeChatAccount");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<Runner>();
        }
        runner.StartCoroutine(After(action));
    }

    static IEnumerator After(Action action)
    {
        yield return new WaitForSecondsRealtime(ReplyDelay);
        action();
    }

    class Runner : MonoBehaviour { }
}
