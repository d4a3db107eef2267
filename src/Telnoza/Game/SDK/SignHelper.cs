/*
 * Builds request signatures. A JSON body is parsed and a signKey entry is added. Every nested
 * object and array is then flattened into sorted key=value text joined by '&', and the MD5 hex
 * digest of that text is the signature. The file also holds the endpoint settings that pick the
 * server domain and POST retry behaviour, a table mapping server error codes to user-facing text,
 * and the event name used when network outcomes are recorded. The signing methods are static and
 * keep no state of their own.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using static Telnoza.Game.SDK.SignHelper;

namespace Telnoza.Game.SDK
{
    public class SignHelper
    {
        /// <summary>
        /// Key/value pair collected while flattening a JSON object, so the pairs can be sorted by
        /// key before GetParamString joins them.
        /// </summary>
        public class JObj
        {
            public string key;
            public string value;

            public JObj(string key, string value)
            {
                this.key = key;
                this.value = value;
            }
        }

        public static string ToJson(object body)
        {
            var json = JsonConvert.SerializeObject(body);
            Debug.Log("json " + json);
            return json;
        }

        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise bodyString must parse to a
        /// JSON object, because the parsed value is cast to JObject before signKey is appended.
        /// </summary>
        public static string GetSign(string bodyString)
        {
            if (!string.IsNullOrEmpty(bodyString))
            {
                var jobj = (JObject)JsonConvert.DeserializeObject(bodyString);
                // signKey takes part in the sorted flattening like any other member, so it lands
                // in ordinal key order among the body's own keys.
                jobj.Add("signKey", SecurityConst.GetSignKey() + SecurityConst.GetRandomMsg());
                // For a body {"b":2,"a":1,"c":""} the flattened text is a=1&b=2&signKey=<key>; c
                // is dropped because its value is empty.
                string singString = JsonConnnect(jobj);
                return Md5(singString);
            }
            else return "";
        }
        /// <summary>
        /// Json.NET includes null fields by default, so an unset _sign becomes JSON null and
        /// JsonConnnect then leaves it out of the signed text.
        /// </summary>
        public static string GetSign(object body)
        {
            var bodyString = JsonConvert.SerializeObject(body);
            return GetSign(bodyString);
        }
        /// <summary>
        /// Recursively turns a JToken into canonical text. A scalar becomes its ToString text, an
        /// object becomes sorted key=value pairs joined by '&amp;', and an array becomes its
        /// elements joined by ','. Nested objects are wrapped in braces and nested arrays in
        /// brackets, so {"o":{"y":1,"x":2},"l":[1,2]} yields l=[1,2]&amp;o={x=2&amp;y=1}.
        /// </summary>
        private static string JsonConnnect(object obj)
        {

            var type = obj.GetType();
            // The checks compare exact runtime types, so any JToken of another type falls through
            // to the empty string at the end.
            if (type == typeof(JValue))
            {
                return obj.ToString();
            }

            if (type == typeof(JObject))
            {
                List<JObj> jobjList = new List<JObj>();
                var jOriginal = obj as JObject;
                foreach (var jobj in jOriginal)
                {
                    // Members whose value renders as empty text are skipped, which covers JSON
                    // null and empty strings. Empty objects and arrays render as {} and [] and are
                    // kept.
                    if (jobj.Value != null && !string.IsNullOrEmpty(jobj.Value.ToString()))
                    {
                        JObj temp;
                        if (jobj.Value.GetType() == typeof(JObject))
                        {
                            temp = new JObj(jobj.Key, "{" + JsonConnnect(jobj.Value) + "}");
                        }
                        else if (jobj.Value.GetType() == typeof(JArray))
                        {
                            temp = new JObj(jobj.Key, "[" + JsonConnnect(jobj.Value) + "]");
                        }
                        else
                        {
                            temp = new JObj(jobj.Key, JsonConnnect(jobj.Value));
                        }
                        jobjList.Add(temp);
                    }
                }
                // Ordinal comparison orders by character code: keys starting with an uppercase
                // letter come first, then underscore-prefixed keys such as _nounce, then lowercase
                // keys.
                jobjList.Sort(delegate (JObj a, JObj b) { return string.CompareOrdinal(a.key, b.key); });
                return GetParamString(jobjList);
            }

            // Array elements keep their original order, and unlike object members, empty elements
            // are not skipped.
            if (type == typeof(JArray))
            {
                var jarray = obj as JArray;
                var jarrayStringList = new List<string>();
                foreach (var jvalue in jarray)
                {
                    if (jvalue.GetType() == typeof(JObject))
                    {
                        jarrayStringList.Add("{" + JsonConnnect(jvalue) + "}");
                    }
                    else if (jvalue.GetType() == typeof(JArray))
                    {
                        jarrayStringList.Add("[" + JsonConnnect(jvalue) + "]");
                    }
                    else
                    {
                        jarrayStringList.Add(JsonConnnect(jvalue));
                    }

                }
                return string.Join(",", jarrayStringList.ToArray());
            }

            return "";
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of source and returns the 16-byte digest as 32 lowercase hex
        /// characters.
        /// </summary>
        public static string Md5(string source)
        {
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            byte[] data = Encoding.UTF8.GetBytes(source);//将字符编码为一个字节序列          
            byte[] md5Data = md5.ComputeHash(data, 0, data.Length);//计算data字节数组的哈希值  
            md5.Clear();

            string result = string.Empty;

            for (int i = 0; i < md5Data.Length; i++)
            {
                // Convert.ToString with base 16 drops leading zeros, so each byte is padded to two
                // characters: 0x0a becomes "0a", not "a".
                result += Convert.ToString(md5Data[i], 16).PadLeft(2, '0');
            }

            result = result.PadLeft(32, '0');
            Debug.Log("Md5 String " + result);
            return result;
        }
        /// <summary>
        /// Joins the pairs in list order as key=value separated by '&amp;', with no trailing
        /// separator. For example, [(a,1),(b,2)] gives a=1&amp;b=2, and a null or empty list gives
        /// an empty string. Keys and values are inserted as they are, without escaping.
        /// </summary>
        public static string GetParamString(List<JObj> keys)
        {
            string str = "";
            if (keys != null && keys.Count > 0)
            {
                for (int i = 0; i < keys.Count - 1; i++)
                {
                    str = str + keys[i].key + "=" + keys[i].value + "&";
                }
                str = str + keys[keys.Count - 1].key + "=" + keys[keys.Count - 1].value;
            }
            return str;
        }
    }


    public class WConfig
    {
        static string DEFAULT_DOMAIN = "https://s.api-service.example";
        static string TEST_DOMAIN = "https://ws-test.api-service.example";

        public static string GetDomain()
        {
            // A non-empty GAME_SERVER_URL environment variable takes precedence. Otherwise the
            // Editor uses the test domain and other builds use the default. The value may lack a
            // scheme, because WNetBase.UrlWrap adds one.
            string serverUrl = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (!string.IsNullOrEmpty(serverUrl)) return serverUrl;
            if (Platform.Editor)
            {
                return TEST_DOMAIN;
            }
            else
            {
                return DEFAULT_DOMAIN;
            }
        }

        public static string RISK_PATH = "/game/cash/v2/risk";

        /// <summary>
        /// Passed to WNetCore.Post as the retry count and as the delay in seconds between retries;
        /// GET requests use neither.
        /// </summary>
        public static int NET_POST_RETRIES = 3;
        public static int NET_POST_RETRY_DELAY = 1;
    }

    public class WNetError
    {
        /// <summary>
        /// Searched linearly by GetErrorMsg, which stops at the first entry with a matching code.
        /// Codes 500001 and 40001 are the ones WNetBase and WNetCore produce themselves for no
        /// connectivity and for transport failures.
        /// </summary>
        static ErrorConfig[] Errors = new ErrorConfig[]
        {
            new ErrorConfig(){Error = 1111,Msg = "请先登录"},
            new ErrorConfig(){Error = 1112,Msg = "请先完成微信实名认证"},

            new ErrorConfig(){Error = 2001,Msg = "接口重放",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2201,Msg = "请检查任务名是否正确",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2202,Msg = "服务配置错误",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2203,Msg = "请检查查询的等级是否正确",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2204,Msg = "请检查增加的活力值是否正确",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2205,Msg = "打包数据出错",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2206,Msg = "今日已签到"},
            new ErrorConfig(){Error = 2207,Msg = "任务已经完成"},
            new ErrorConfig(){Error = 2208,Msg = "请检查任务名是否正确",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2209,Msg = "前一个任务未完成"},
            new ErrorConfig(){Error = 2210,Msg = "提现规则配置错误",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2220,Msg = "未集满五福,兑换失败", Toast = "未集满五福,兑换失败！"},
            new ErrorConfig(){Error = 2221,Msg = "账号创建失败", Toast = "账号创建失败"},
            new ErrorConfig(){Error = 2222,Msg = "无效的邀请码", Toast = "无效的邀请码"},
            new ErrorConfig(){Error = 2223,Msg = "非新用户", Toast = "非新用户！"},
            new ErrorConfig(){Error = 2224,Msg = "无有效新用户", Toast = "无有效新用户！"},
            new ErrorConfig(){Error = 2225,Msg = "无可领取的奖励", Toast = "无可领取的奖励"},
            new ErrorConfig(){Error = 2226,Msg = "查询账号异常", Toast = "查询账号异常"},
            new ErrorConfig(){Error = 2227,Msg = "邀请码绑定失败", Toast = "邀请码绑定失败"},
            new ErrorConfig(){Error = 2228,Msg = "更新邀请用户数量失败", Toast = "更新邀请用户数量失败"},
            new ErrorConfig(){Error = 2229,Msg = "重复绑定", Toast = "重复绑定"},

            new ErrorConfig(){Error = 2301,Msg = "没有可提现商品",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2302,Msg = "订单非法"},
            new ErrorConfig(){Error = 2303,Msg = "该产品未合法初始化",Toast = "请求异常！"},
            new ErrorConfig(){Error = 2304,Msg = "提现商品不存在"},
            new ErrorConfig(){Error = 2305,Msg = "账号异常"},
            new ErrorConfig(){Error = 2306,Msg = "新用户专享"},
            new ErrorConfig(){Error = 2307,Msg = "不满足提现金币要求"},
            new ErrorConfig(){Error = 2308,Msg = "不满足提现等级"},
            new ErrorConfig(){Error = 2309,Msg = "不满足提现瓜子数"},
            new ErrorConfig(){Error = 2314,Msg = "每日只能提现一次"},
            new ErrorConfig(){Error = 2310,Msg = "今日提现名额已达上限",Toast = "今日提现名额已达上限，请明日再来"},
            new ErrorConfig(){Error = 2203,Msg = "请检查查询的等级是否正确",Toast = "请检查查询的等级是否正确"},




            new ErrorConfig(){Error = 40001,Msg = "未知错误"},
            new ErrorConfig(){Error = 500001,Msg = "无网络连接"},

        };

        public class ErrorConfig
        {
            public int Error;
            public string Msg;
            public string Toast;
        }

        /// <summary>
        /// Prefers Toast over Msg when Toast is non-empty, and returns an empty string for an
        /// unknown code. For example, 2206 has no Toast, so its Msg is returned.
        /// </summary>
        public static string GetErrorMsg(int errorCode)
        {
            for (int i = 0; i < Errors.Length; i++)
            {
                if (Errors[i].Error == errorCode)
                {
                    var config = Errors[i];
                    if (string.IsNullOrEmpty(config.Toast)) return config.Msg;
                    else return Errors[i].Toast;
                }
            }
            return "";
        }
    }

    public class WUsageConst
    {
        /// <summary>
        /// Event name under which WNetCore records request outcomes through the usage recorder.
        /// </summary>
        public const string Network = "Withdraw_Network";
    }
}
