/*
 * Shared helpers for the withdrawal flow: request settings, the base URL, auth cookie formatting,
 * nonce and timestamp values, and the MD5 request signature. It also has two entry points that
 * start a withdrawal. CreateSign sorts keys through AsciiDictionary, joins them as key=value pairs
 * and hashes the result with GetMD5. The entry points pick a route by platform, and some routes
 * first wait for a code from Account.Instance.ObtainWexinCode before any request is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Torvator;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class WithdrawUtil
    {
        public static string NETWORK_ERROR = "网络连接异常，请检查您的网络～";
        /// <summary>
        /// Read by every request WithdrawNetCore builds, so changing them alters retry behaviour
        /// for all withdrawal calls.
        /// </summary>
        public static int NET_POST_RETRIES = 3;
        public static int NET_POST_RETRY_DELAY = 3;
        public static int NET_POST_RETRY_POW_BASE = 2;

        public const string PLATFORM_TYPE_WECHATPAY = "wxpay";
        public const string PLATFORM_TYPE_YUN_ALIPAY = "yun_alipay";
        public const string PLATFORM_TYPE_YUN_WECHATPAY = "yun_wxpay";
        public static string Network = "withdraw_fragment";

        public static string Withdraw_CloudPay = "withdraw_cloud_pay";
        const string TOKEN_PREFIX = "auth_token=";

        /// <summary>
        /// Formats the token as the Cookie header value. abc becomes auth_token=abc, an already
        /// prefixed token is left as is, and null or empty is returned unchanged.
        /// </summary>
        public static string WarpToken(string token)
        {
            if (!string.IsNullOrEmpty(token) && !token.StartsWith(TOKEN_PREFIX))
                token = TOKEN_PREFIX + token;
            return token;
        }

        public static string GetBaseUrl()
        {
            return UrlWrap(WConfig.GetDomain());
        }

        private static string UrlWrap(string url)
        {
            if (!url.Contains("http") && !url.Contains("https"))
            {
                url = "https://" + url;
            }

            return url;
        }
        
        /**
        * 获取 32 位随机数
        ***/
        public static string GetRandomStr()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 获取md5
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private static string GetMD5(string msg)
        {
            MD5CryptoServiceProvider MD = new MD5CryptoServiceProvider();
            byte[] originalBytes = Encoding.UTF8.GetBytes(msg);
            byte[] encodedBytes = MD.ComputeHash(originalBytes);
            MD.Clear();
            //Convert encoded bytes back to a 'readable' string   
            string result = "";
            for (int i = 0; i < encodedBytes.Length; i++)
            {
                // Each byte becomes two lowercase hex digits (10 gives 0a), so the 16-byte hash
                // yields 32 characters.
                result += Convert.ToString(encodedBytes[i], 16).PadLeft(2, '0');
            }

            result = result.PadLeft(32, '0');

            return result;
        }

        /// <summary>
        ///  获取时间戳
        /// </summary>
        /// <param name="bflag"></param>
        /// <returns></returns>
        public static long GetTimeStamp(bool bflag = true)
        {
            // Returns seconds by default and milliseconds when bflag is false. Convert.ToInt64
            // rounds the fractional value rather than truncating it.
            TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            long time;
            if (bflag)
            {
                time = Convert.ToInt64(ts.TotalSeconds);
            }
            else
            {
                time = Convert.ToInt64(ts.TotalMilliseconds);
            }

            return time;
        }

        /**
        * 生成签名 Sign
        * 签名生成算法
        * 签名生成的通用步骤如下：
        * 第一步：参数加 _nonce ，_timestamp参数（必须，其他调用的时候按照约定的参数加），然后按照参数名排序。
        * 第二步：参数拼接，格式 ${参数名}=${参数值}&${参数名}=${参数值} , 如 body=Test&fee=1，
        * 第三步：对拼接字符串进行MD5加密，结果转换为大写，即为Sign值。
         */
        public static string CreateSign(Dictionary<string, object> parameters)
        {
            var stringBuilder = new StringBuilder();
            foreach (var item in AsciiDictionary(parameters))
            {
                var k = item.Key;
                var v = item.Value;
                // _sign and key are left out, so the signature covers only the payload. For
                // example, {amount:5, _nonce:ab, _timestamp:100} sorts ordinally to
                // _nonce=ab&_timestamp=100&amount=5, and the uppercase MD5 of that string is the
                // sign.
                if (String.IsNullOrEmpty(k) || "_sign" == k || "key" == k)
                    continue;
                if (stringBuilder.Length > 0)
                    stringBuilder.Append("&");
                stringBuilder.Append(k).Append("=").Append(v);
            }

            return GetMD5(stringBuilder.ToString()).ToUpper();
        }

        /**
         *  按ASCII排序
         * 
         ***/
        private static Dictionary<string, object> AsciiDictionary(Dictionary<string, object> sArray)
        {
            var map = new Dictionary<string, object>();
            String[] arrKeys = sArray.Keys.ToArray();
            // Ordinal comparison sorts by character code, so uppercase keys come before '_', and
            // '_' comes before lowercase ones.
            Array.Sort(arrKeys, string.CompareOrdinal);
            foreach (String key in arrKeys)
            {
                object value = sArray[key];
                map.Add(key, value);
            }

            return map;
        }

        public static void withdraw(int amount, string orderNo, string notifyUrl, string verifyUrl, Action<WithdrawResponse<OrderInfo>> action)
        {
            // No request is sent here. The order arguments go into a callback object that is
            // passed to ObtainWexinCode.
            Account.Instance.ObtainWexinCode(new WXAuthCodeCallback(amount, orderNo, notifyUrl, verifyUrl, action));
        }
        /**
         *
         * 银云支付支付
         *
         */
        public static void withdrawByCloudPay(string platform, int amount, string orderNo, string notifyUrl, string verifyUrl,string alipayAccount,string username,string idCard,string phone, Action<WithdrawResponse<OrderInfo>> action)
        {
            // yun_alipay posts at once with the current token and a null code. yun_wxpay first
            // requests a code through ObtainWexinCode. Any other platform does nothing, and the
            // action is never invoked.
            switch (platform)
            {
                case PLATFORM_TYPE_YUN_ALIPAY:
                    WithdrawNetHolder.WithdrawByCloudPay(UBase.Instance.GetToken(), platform, amount, orderNo, null, notifyUrl, verifyUrl,alipayAccount,username,idCard,phone, action);
                    break;
                case PLATFORM_TYPE_YUN_WECHATPAY:
                    Account.Instance.ObtainWexinCode(new global::WXCloudAuthCodeCallback(platform, amount, orderNo, notifyUrl, verifyUrl, username,idCard,phone, action));
                    break;
            }
        }
    }
}
