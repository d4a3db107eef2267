/*
 * Static entry point for game code: Init takes a config built with TelnozaGameConfig.Builder and
 * wires up the shared UBase, Encourage, Account and PolicyManager singletons. The consent flag
 * UBase.IsGdprAccepted decides when authenticated setup runs: at Init when it is already 1,
 * otherwise on the first AcceptPrivacyPolicy call. Each path that first uses or changes the token
 * refreshes the auth_token cookie in RestClient's default headers, so later REST calls carry it.
 * The remaining methods forward to account, routing, permission and anti-addiction helpers.
 */
namespace Telnoza.Game.SDK
{
    using System;
    using Proyecto26;
    using Torvator;
    using UnityEngine;

    public sealed class TelnozaGameConfig
    {
        public bool debug;
        public bool delayInit;
        public string privacyPolicyUrl;
        public string userAgreementUrl;
        public AccountConfig accountConfig;
        public IAccountListener accountListener;
        public EncourageConfig encourageConfig;
        public string testToken;

        public sealed class Builder
        {
            /// <summary>
            /// Created once per Builder; every setter writes into this same object.
            /// </summary>
            private TelnozaGameConfig config;

            public Builder()
            {
                config = new TelnozaGameConfig();
            }

            /// <summary>
            /// 是否为debug模式，打印日志
            /// </summary>
            public Builder SetDebug(bool debug)
            {
                config.debug = debug;
                return this;
            }

            /// <summary>
            /// 延时初始化：默认为false，即不延时初始化。若有需要在用户同意隐私协议后初始化，用户尚未同意时设为true，然后调用 TelnozaGameSDK.AcceptPrivacyPolicy 初始化；若无需延时初始化，请忽略此配置、不要调用 TelnozaGameSDK.AcceptPrivacyPolicy
            /// </summary>
            public Builder SetDelayInit(bool delay)
            {
                config.delayInit = delay;
                return this;
            }

            /// <summary>
            /// 微信账户同步的基础信息
            /// </summary>
            public Builder SetAccountConfig(AccountConfig accountConfig)
            {
                config.accountConfig = accountConfig;
                return this;
            }

            /// <summary>
            /// 微信账户登录的回调
            /// </summary>
            public Builder SetAccountListener(IAccountListener accountListener)
            {
                config.accountListener = accountListener;
                return this;
            }

            /// <summary>
            /// 现金游戏基础信息
            /// </summary>
            public Builder SetEncourageConfig(EncourageConfig encourageConfig)
            {
                config.encourageConfig = encourageConfig;
                return this;
            }

            /// <summary>
            /// 设置隐私策略的URL
            /// </summary>
            public Builder SetPrivacyPolicyUrl(string url)
            {
                config.privacyPolicyUrl = url;
                return this;
            }

            /// <summary>
            /// 设置用户协议的URL
            /// </summary>
            public Builder SetUserAgreementUrl(string url)
            {
                config.userAgreementUrl = url;
                return this;
            }

            /// <summary>
            /// 测试token，设置后将优先使用该token，后续需要使用 TelnozaGameSDK.SetToken 更改
            /// </summary>
            public Builder SetTestToken(string token)
            {
                config.testToken = token;
                return this;
            }

            public TelnozaGameConfig Build()
            {
                // Returns that same instance rather than a copy, so setter calls made after Build
                // still change the returned config.
                return config;
            }
        }
    }

    public class TelnozaGameSDK
    {
        public static bool IsDebug;

        /// <summary>
        /// Order matters here: the test token is applied before anything reads the token, and the
        /// Encourage config is set before Encourage.Instance.Init can run below.
        /// </summary>
        public static void Init(TelnozaGameConfig config = null)
        {
            if (config == null)
                throw new ArgumentNullException("data", "config cannot be null.");

            if (!string.IsNullOrEmpty(config.testToken))
                UBase.TestToken = config.testToken;
            Encourage.Instance.SetConfig(config.encourageConfig);
            // With delayInit left false, consent is accepted immediately; with it true, acceptance
            // waits for AcceptPrivacyPolicy.
            if (!config.delayInit)
                UBase.Instance.AcceptGDPR();
            IsDebug = config.debug;
            UBase.Instance.SetDebug(config.debug);
            if (config.accountConfig != null)
                Account.Instance.Init(config.accountConfig.wxAppId, config.accountConfig.appName,
                    config.accountConfig.appGroup, config.accountListener ?? new OnAccountListener());

            // Runs only when consent is already recorded as 1; otherwise the same two steps happen
            // later in AcceptPrivacyPolicy.
            if (UBase.IsGdprAccepted == 1)
            {
                UpdateRestClientCookie();
                Encourage.Instance.Init();
            }

            // Set last, and only for non-empty values, so an empty config entry keeps whatever URL
            // PolicyManager already held.
            if (!string.IsNullOrEmpty(config.privacyPolicyUrl))
                PolicyManager.URL_Privacy_Policy = config.privacyPolicyUrl;
            if (!string.IsNullOrEmpty(config.userAgreementUrl))
                PolicyManager.URL_User_Agreement = config.userAgreementUrl;
        }

        public static string GetToken()
        {
            return UBase.Instance.GetToken();
        }

        /// <summary>
        /// The cookie is rebuilt from GetToken right after the token is stored, so REST requests
        /// made afterwards use the new token.
        /// </summary>
        public static void SetToken(string token)
        {
            UBase.Instance.SetToken(token);
            UpdateRestClientCookie();
        }

        private static void UpdateRestClientCookie()
        {
            // Replaces any previous Cookie default header with a single auth_token pair; for
            // example, token abc gives auth_token=abc.
            RestClient.DefaultRequestHeaders["Cookie"] = "auth_token=" + GetToken();
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="from">来源</param>
        public static void Login(string from = null)
        {
            // A null source is sent as an empty string.
            Account.Instance.LoginByWeixin(GetToken(), from != null ? from : "");
        }

        /// <summary>
        /// 注销
        /// </summary>
        public static void Logout()
        {
            Account.Instance.LogoutByWeixin(false);
        }

        /// <summary>
        /// 重新登陆
        /// </summary>
        /// <param name="from">来源</param>
        public static void ReLogin(string from = null)
        {
            Account.Instance.ReLoginByWeixin(GetToken(), from != null ? from : "");
        }

        /// <summary>
        /// 邮件形式反馈
        /// </summary>
        public static void EmailFeedBack()
        {
            RouterMangager.Instance.JumpToMail(TextConst.FEED_BACK_EMAIL, TextConst.GetFeedbackSubject(),
                TextConst.GetFeedBackBody());
        }

        /// <summary>
        /// 接受隐私政策
        /// </summary>
        public static void AcceptPrivacyPolicy()
        {
            // First-acceptance work runs only while the flag is 0: it records consent, sets the
            // cookie, starts Encourage and fetches both policy documents. Later calls skip this
            // block and only repeat AcceptGDPR.
            if (UBase.IsGdprAccepted == 0)
            {
                UBase.IsGdprAccepted = 1;
                UpdateRestClientCookie();
                Encourage.Instance.Init();
                PolicyManager.Instance.DownloadPrivacyPolicyAndUserAgreement();
            }

            UBase.Instance.AcceptGDPR();
        }

        /// <summary>
        /// 控制是否显示启动页
        /// </summary>
        public static void EnableSplash(bool enable)
        {
            UBase.Instance.EnableSplash(enable);
        }

        /// <summary>
        /// 请求权限
        /// </summary>
        /// <param name="callback">请求结果回调</param>
        public static void RequestPermissions(IPermissionCallback callback = null)
        {
            UBase.Instance.RequestPermissions(callback);
        }

        /// <summary>
        /// 防沉迷
        /// </summary>
        public static AntiAddictionHandler AntiAddiction()
        {
            return AntiAddictionHandler.Instance;
        }

        /// <summary>
        /// Both accessors hand out the objects held by UBase.Instance, not new ones.
        /// </summary>
        public static ABTest ABTest()
        {
            return UBase.Instance.ABTest;
        }

        public static Usage Usage()
        {
            return UBase.Instance.Usage;
        }

        /// <summary>
        /// 在外部浏览器打开url
        /// </summary>
        public static void OpenUrl(string url)
        {
            RouterMangager.Instance.OpenURL(url);
        }
    }
}
