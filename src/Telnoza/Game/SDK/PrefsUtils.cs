/*
 * Wraps Unity PlayerPrefs with typed getters and setters, where most getters write the default
 * into storage when the key is missing, so a first read also creates the entry. Longs and
 * BigIntegers are stored as decimal strings because PlayerPrefs holds only int, float and string.
 * DateTime and JSON-serialized objects are also kept in two in-memory dictionaries; once a key is
 * cached, its getter returns the cached value without reading PlayerPrefs again, so those keys
 * should be written only through SetDateTime and SetObject. DeleteKey does not clear these caches.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using System.Numerics;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// Class For Unity
    /// </summary>
    public class PrefsUtils
    {
        /// <summary>
        /// Is Debug
        /// </summary>
        static bool IsDebug = false;

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public static bool IsExist(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void SetDateTime(string key, DateTime value)
        {
            _cacheDateDic[key] = value;
            // Stored with the current culture's DateTime.ToString, so GetDateTime must parse under
            // the same culture to read it back.
            SetString(key, value.ToString());
        }

        public static DateTime GetDateTime(string key, DateTime defaultValue = default(DateTime))
        {
            if (_cacheDateDic.ContainsKey(key))
                return _cacheDateDic[key];
            if (!IsExist(key))
            {
                SetString(key, defaultValue.ToString());
            }

            var value = GetString(key, "");
            DateTime date = DateTime.Now;
            // When TryParse fails it sets date to DateTime.MinValue, so the DateTime.Now start
            // value is never returned; an unreadable stored string yields MinValue, and that value
            // is then cached.
            DateTime.TryParse(value, out date);
            // Add cannot collide here because the cache was checked at the top of the method.
            _cacheDateDic.Add(key, date);
            return date;
        }

        public static T GetObject<T>(string key, string defaultValue = "")
        {
            if (_cacheObjDic.ContainsKey(key))
                return (T) _cacheObjDic[key];
            var value = GetString(key, defaultValue);
            // A missing key with an empty default stores an empty string and returns default(T)
            // without caching, so the next call reads storage again.
            if (string.IsNullOrEmpty(value))
                return default(T);
            var obj = JsonConvert.DeserializeObject<T>(value);
            _cacheObjDic.Add(key, obj);
            return obj;
        }

        public static void SetObject(string key, object value)
        {
            _cacheObjDic[key] = value;
            var valueStr = JsonConvert.SerializeObject(value);
            SetString(key, valueStr);
        }


        public static bool GetBool(string key, bool defaultValue = false)
        {
            // Booleans are stored as ints; any stored value other than 1 reads as false.
            if (!PlayerPrefs.HasKey(key))
            {
                var value = 0;
                if (defaultValue)
                    value = 1;
                PlayerPrefs.SetInt(key, value);
            }

            return PlayerPrefs.GetInt(key) == 1;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetString(key, defaultValue);
            }
            return PlayerPrefs.GetString(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, defaultValue);
            }

            return PlayerPrefs.GetInt(key);
        }

        /// <summary>
        /// 添加数值
        /// </summary>
        public static bool AddInt(string key, int number, int defaultValue = 0)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                // An int.MinValue default means the key is not created; otherwise it is created as
                // defaultValue + number. A missing key always returns false, so true means an
                // existing value was incremented. Example: missing key, number 5, default 0 stores
                // 5 and returns false.
                if (defaultValue != int.MinValue)
                {
                    PlayerPrefs.SetInt(key, defaultValue + number);
                }

                return false;
            }

            int value = PlayerPrefs.GetInt(key);
            // The sum is computed unchecked, so going past int.MaxValue wraps to negative values.
            value += number;
            PlayerPrefs.SetInt(key, value);
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }

            return true;
        }

        /// <summary>
        /// 获取数值
        /// </summary>
        public static long GetLong(string key, long defaultValue = 0)
        {
            // An empty stored string counts as a missing key; any other non-numeric string makes
            // long.Parse throw FormatException.
            if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key).Equals(""))
            {
                PlayerPrefs.SetString(key, defaultValue.ToString());
            }

            string value = PlayerPrefs.GetString(key);
            return long.Parse(value);
        }

        /// <summary>
        /// 添加数值
        /// </summary>
        public static bool AddLong(string key, long number, long defaultValue = 0)
        {
            if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key).Equals(""))
            {
                // Creates the key as defaultValue + number, for example default 10 and number 5
                // store "15", and returns false just as AddInt does.
                PlayerPrefs.SetString(key, (defaultValue + number).ToString());
                return false;
            }

            long value = long.Parse(PlayerPrefs.GetString(key));
            value += number;
            PlayerPrefs.SetString(key, value.ToString());
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }

            return true;
        }

        /// <summary>
        /// 获取数值
        /// </summary>
        public static BigInteger GetBigInteger(string key, long defaultValue = 0)
        {
            if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key).Equals(""))
            {
                PlayerPrefs.SetString(key, defaultValue.ToString());
            }

            string value = PlayerPrefs.GetString(key);
            // BigInteger.Parse reads digit strings of any length, so values beyond the long range
            // read back intact, although the default itself is limited to a long.
            return BigInteger.Parse(value);
        }

        /// <summary>
        /// 设置数值
        /// </summary>
        public static bool SetBigInteger(string key, BigInteger number, long defaultValue = 0)
        {
            // Overwrites any existing value and always returns true.
            PlayerPrefs.SetString(key, number.ToString());
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }

            return true;
        }
        
        /// <summary>
        /// 添加数值
        /// </summary>
        public static bool AddBigInteger(string key, BigInteger number, long defaultValue = 0)
        {
            if (!PlayerPrefs.HasKey(key) || PlayerPrefs.GetString(key).Equals(""))
            {
                // The long default converts implicitly to BigInteger, so this sum cannot overflow.
                PlayerPrefs.SetString(key, (defaultValue + number).ToString());
                return false;
            }

            BigInteger value = BigInteger.Parse(PlayerPrefs.GetString(key));
            value += number;
            PlayerPrefs.SetString(key, value.ToString());
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }

            return true;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetFloat(key, defaultValue);
            }

            return PlayerPrefs.GetFloat(key);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }
        }

        public static void SetLong(string key, long value)
        {
            // Written as a string, so this key must be read back with GetLong or GetBigInteger,
            // not GetInt.
            PlayerPrefs.SetString(key, value.ToString());
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }
        }

        public static void SetBool(string key, bool value)
        {
            int intValue = 0;
            if (value)
                intValue = 1;
            PlayerPrefs.SetInt(key, intValue);
            if (IsDebug)
            {
                Debug.LogError("=>> PlayerPrefs : " + key);
            }
        }

        /// <summary>
        /// Static caches shared by all callers for the life of the process; no method here ever
        /// removes an entry.
        /// </summary>
        private static Dictionary<string, object> _cacheObjDic = new Dictionary<string, object>();
        private static Dictionary<string, DateTime> _cacheDateDic = new Dictionary<string, DateTime>();
    }
}
