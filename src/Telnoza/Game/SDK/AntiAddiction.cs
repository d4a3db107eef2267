/*
 * Wraps a native Android anti-addiction service: every method forwards to a static method of one
 * Java class through JNI and returns its result directly. Authentication is the only asynchronous
 * call. It passes a proxy that implements the service's Java callback interface, and the proxy
 * relays the result to an AuthCallback. The constructor must run before any other call, because it
 * resolves the Java class that every method uses.
 */
using UnityEngine;



namespace Telnoza.Game.SDK

{
    public class AntiAddiction

    {

        #region api

        /// <summary>
        /// Handle to the Java class, resolved once in the constructor and reused by every static
        /// call below.
        /// </summary>
        public AndroidJavaClass mAntiAddictionSDK;//SDK的API

        public AntiAddiction()

        {

            // Looks up the Java class by its fully qualified name, so creating this object outside
            // an Android player, or without that class in the build, fails here rather than at a
            // later call.
            mAntiAddictionSDK = new AndroidJavaClass("com.telsaren.game.antiaddiction.AntiAddictionSDK");

        }

        public void Initialize() { }
        //实名认证
        public void AuthenticateUser(string name, string idCard,int policyMode,AuthCallback callback)
        {
            OnAuthCallback onauth = new OnAuthCallback(callback);
            // The proxy is the fourth argument, so the Java side reports the outcome later by
            // calling onAuthenticated on it, not through a return value.
            mAntiAddictionSDK.CallStatic("authenticateUser", name, idCard, policyMode,onauth);

        }
        //判断用户是否实名
        public bool IsAuthenticated()
        {
            return mAntiAddictionSDK.CallStatic<bool>("isAuthenticated");
        }
        //获取年纪
        public int GetAge()
        {
            return mAntiAddictionSDK.CallStatic<int>("getAge");
        }
        /**
    * 游戏开始计时
    */
        public void Start(int mode)
        {
            // Passes the mode straight to the native timer. The handler class compares it against
            // the AntiNetWorkModel values.
            mAntiAddictionSDK.CallStatic("start", mode);
        }
        /**
   * 游戏结束计时
   */
        public void Stop()
        {
            mAntiAddictionSDK.CallStatic("stop");
        }
        /**
    * 获取账户类型，即玩家的角色是什么
    */
        public int GetMode()
        {
            return mAntiAddictionSDK.CallStatic<int>("getPlayMode");
        }

        /**
 * 获取试玩用户的试玩开始时间
 */
        public long GetTrialTime()
        {
            // The handler treats this as milliseconds since the Unix epoch and compares only its
            // calendar date with the current time.
            return mAntiAddictionSDK.CallStatic<long>("getTrialTime");
        }

        /**
        * 获取游戏时间
       * @return 单位毫秒
        */
        public long GetDurationOfDay()
        {
            return mAntiAddictionSDK.CallStatic<long>("getPlayDurationOfDay");
        }
        /**
    * 获取当前时间
    *
    * @return 时间的毫秒时间戳
    */
        public long GetCurrentTime()
        {
            return mAntiAddictionSDK.CallStatic<long>("getCurrentTime");
  
}
        /**
     * get the identifier of the application to communicate which what game we are going to use
     * @return
     */
        public string GetIdentifier()
        {
            return mAntiAddictionSDK.CallStatic<string>("getIdentifier");
  

        }
        
        #endregion
        #region callBack
        /// <summary>
        /// Implements the Java interface named in the base constructor call. JNI finds the handler
        /// by method name, so onAuthenticated must keep that exact spelling.
        /// </summary>
        private class OnAuthCallback : AndroidJavaProxy{
            public OnAuthCallback(AuthCallback cb) : base("com.telsaren.game.antiaddiction.AntiAddictionSDK$AuthenticateCallback")
            {
                callback = cb;
            }
            /// <summary>
            /// Each proxy keeps its own callback, so each result goes to the callback supplied
            /// with its request.
            /// </summary>
            public AuthCallback callback;
            /**
    * 认证结果回调
    */
            public void onAuthenticated(bool isAuth)
            {
                callback.auth(isAuth);

            }


        }
        public interface AuthCallback {
            void auth(bool isAuth);
        }


        #endregion
    }
}
