/*
 * Builds a request signature: copies the caller's parameters, adds a signKey entry built from
 * SecurityConst, orders the keys by ordinal comparison, joins the non-empty pairs as k=v with &,
 * and hashes the result to lowercase hex MD5. Values that are BaseDataModel instances are first
 * flattened through a JSON round-trip into the same sorted k=v form, wrapped in braces by
 * SerializeDic. The receiving side must build the string with the same ordering and skip rules, or
 * the signatures will not match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Telnoza.Game.SDK
{
    public class CreateSignUtil
    {
        /// <summary>
        /// 加密签名
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static string CreateSignV2(Dictionary<string, object> parameters)
        {
            StringBuilder sb = new StringBuilder();
            // Copying leaves the caller's dictionary unchanged; Add throws if the caller already
            // passed a "signKey" entry.
            Dictionary<string, object> sortedParams = new Dictionary<string, object>(parameters);
            sortedParams.Add("signKey", SecurityConst.GetSignKey() + SecurityConst.GetRandomMsg());
            // AsciiDictionary relies on Dictionary enumerating in insertion order, which holds for
            // a dictionary filled only by Add with no removals.
            Dictionary<string, object> sarry = AsciiDictionary(sortedParams);
            foreach (var pair in sarry)
            {
                var k = pair.Key;
                object v = pair.Value;
                if (v is BaseDataModel)
                {
                    v = SerializeDic(JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(v)));
                }

                // Null values, values whose ToString is empty, and the "_sign" and "key" entries
                // are left out, so {b:"", a:1, key:2} contributes only "a=1".
                if (!string.IsNullOrEmpty(k) && null != v && !string.IsNullOrEmpty(v.ToString()) && "_sign" != k && "key" != k)
                {
                    if (sb.Length > 0)
                        sb.Append("&");
                    sb.Append(k).Append("=").Append(v);
                }
            }
            return GetMD5(sb.ToString());
        }

        public static string SerializeDic(Dictionary<string, object> param)
        {
            var sarry = AsciiDictionary(param);

            StringBuilder sb = new StringBuilder();
            foreach (var pair in sarry)
            {
                var k = pair.Key;
                object v = pair.Value;
                if (!string.IsNullOrEmpty(k) && null != v && !string.IsNullOrEmpty(v.ToString()) && "_sign" != k && "key" != k)
                {
                    if (sb.Length > 0)
                        sb.Append("&");
                    sb.Append(k).Append("=").Append(v);
                }
            }
            // For {y:2, x:1} this yields "{x=1&y=2}"; nested values are appended through their own
            // ToString rather than being flattened again.
            sb.Insert(0, "{");
            sb.Append("}");

            return sb.ToString();
        }

        /// <summary>
        /// 按照ascii字典排序
        /// </summary>
        /// <param name="sArray"></param>
        /// <returns></returns>
        static Dictionary<string, object> AsciiDictionary(Dictionary<string, object> sArray)
        {
            Dictionary<string, object> resultArray = new Dictionary<string, object>();
            string[] myKeys = sArray.Keys.ToArray();
            // Ordinal comparison sorts by UTF-16 code units, so uppercase keys come before
            // lowercase ones: "B" sorts before "a".
            Array.Sort(myKeys, string.CompareOrdinal);
            foreach (string key in myKeys)
            {
                var myValue = sArray[key];
                resultArray.Add(key, myValue);

            }
            return resultArray;
        }

        /// <summary>
        /// 加密获取sign
        /// </summary>
        /// <param name="msg">待加密的字符串</param>
        /// <returns></returns>
        private static string GetMD5(string msg)
        {
            MD5CryptoServiceProvider MD5 = new MD5CryptoServiceProvider();
            //计算指定Byte型数组的哈希值
            byte[] buffer = Encoding.UTF8.GetBytes(msg);
            byte[] md5Buffer = MD5.ComputeHash(buffer, 0, buffer.Length);
            //释放此MD5CryptoServiceProvider类的当前实例使用的所有资源
            MD5.Clear();
            string resultStr = "";
            for (int b = 0; b < md5Buffer.Length; b++)
            {
                // Each byte becomes two lowercase hex digits, for example 0x0A gives "0a", so the
                // 16 hash bytes give 32 characters.
                resultStr += Convert.ToString(md5Buffer[b], 16).PadLeft(2, '0');
            }
            //返回加密过的Sign,不足32位前面补0
            resultStr = resultStr.PadLeft(32, '0');
            return resultStr;
        }
    }
}
