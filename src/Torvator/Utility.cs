/*
 * Static helpers that bridge Unity C# and the Android Java side through JNI wrappers, plus a few
 * small app utilities. The conversion methods copy C# collections into new java.util.ArrayList or
 * HashMap objects one element at a time, and copy Java lists and maps back into new C# collections
 * the same way. The other helpers count per-day ad plays in PlayerPrefs, compute epoch timestamps,
 * classify the screen by its diagonal, shuffle an int array, and ask a Java helper for the app
 * name using the activity that the static fields fetch.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
namespace Torvator{
    public class Utility
    {
        public const string PROTOCAL_HTTPS = "https://";
        public const string PROTOCAL_HTTP = "http://";
        
        /// <summary>
        /// Static initializers run before Utility is first used: they look up the UnityPlayer Java
        /// class and read its currentActivity, which GetAppName later passes to Java.
        /// </summary>
        static  AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        static  AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    	/// <summary>
    	/// Each int is wrapped in a java.lang.Integer because a Java ArrayList holds objects only,
    	/// and element order is kept. The caller receives a new Java list.
    	/// </summary>
    	public static AndroidJavaObject ToJavaList(int[] list) {
    		AndroidJavaObject arrayList = new AndroidJavaObject("java.util.ArrayList");
    		foreach(int item in list) {
    			arrayList.Call<bool>("add", new AndroidJavaObject("java.lang.Integer", item));
    		}
    		return arrayList;
    	}
    	
    	public static AndroidJavaObject ToJavaList(List<string> list) {
    		AndroidJavaObject arrayList = new AndroidJavaObject("java.util.ArrayList");
    		foreach(string item in list) {
    			// Strings are passed to add directly, and the JNI bridge turns each one into a
    			// java.lang.String.
    			arrayList.Call<bool>("add", item);
    		}
    		return arrayList;
    	}
    	
    	/// <summary>
    	/// Reads size once, then fetches each element with get(i), one JNI call per element, so the
    	/// Java list's order is kept.
    	/// </summary>
    	public static List<string> ToCSharpList(AndroidJavaObject stringListJavaObj){
    		int size = stringListJavaObj.Call<int>("size");
    		List<string> csharpList = new List<string>();
    		for(int i = 0; i < size; i++){
    			string nextData = stringListJavaObj.Call<string>("get", i);
    			csharpList.Add(nextData);
    		}		
    		return csharpList;
    	}
    	
       public static Dictionary<string, string> JListToDictionary(AndroidJavaObject hashMap)
       {
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        // Walks the map's keySet iterator and looks each key up again with get, because only the
        // keys are iterated. Keys and values are both read back as strings.
        var entrySet = hashMap.Call<AndroidJavaObject>("keySet").Call<AndroidJavaObject>("iterator");
        while (entrySet.Call<bool>("hasNext"))
        {
            var key = entrySet.Call<string>("next");
            var value = hashMap.Call<string>("get", key);
            dictionary.Add(key,value);
        }
        return dictionary;
       } 
        
        /// <summary>
        /// Recursively copies dict into a new java.util.HashMap. Every key is cast to string, so a
        /// non-string key throws InvalidCastException. For example, {"a": 1, "b": {"c": 2.5f}}
        /// becomes HashMap{a=Integer(1), b=HashMap{c=Float(2.5)}}.
        /// </summary>
        public static AndroidJavaObject Dictionary2Map(IDictionary dict)
        {
            AndroidJavaObject hashMap = new AndroidJavaObject("java.util.HashMap");
            foreach(string key in dict.Keys)
            {
                if (dict[key] is IDictionary)
                {
                    hashMap.Call<AndroidJavaObject>("put", key, Dictionary2Map((IDictionary)dict[key]));
                }
                else
                {
                    // Boxed numbers and booleans are built through their Java String constructors,
                    // so each value is turned into text first.
                    if (dict[key] is int)
                    {
                        AndroidJavaObject value = new AndroidJavaObject("java.lang.Integer", dict[key].ToString());
                        hashMap.Call<AndroidJavaObject>("put", key, value);
                    }
                    else if(dict[key] is float)
                    {
                        // InvariantCulture keeps a dot as the decimal separator. This means 2.5f
                        // is passed as "2.5" even where the current culture would write "2,5",
                        // which the Java parser would not accept.
                        AndroidJavaObject value = new AndroidJavaObject("java.lang.Float", Convert.ToString(dict[key], CultureInfo.InvariantCulture));
                        hashMap.Call<AndroidJavaObject>("put", key, value);
                    }
                    else if (dict[key] is double)
                    {
                        AndroidJavaObject value = new AndroidJavaObject("java.lang.Double", Convert.ToString(dict[key], CultureInfo.InvariantCulture));
                        hashMap.Call<AndroidJavaObject>("put", key, value);
                    }
                    else if (dict[key] is long)
                    {
                        AndroidJavaObject value = new AndroidJavaObject("java.lang.Long", dict[key].ToString());
                        hashMap.Call<AndroidJavaObject>("put", key, value);
                    }
                    else if (dict[key] is bool)
                    {
                        // bool.ToString gives "True" or "False", and java.lang.Boolean(String)
                        // compares while ignoring case, so these become true and false.
                        AndroidJavaObject value = new AndroidJavaObject("java.lang.Boolean", dict[key].ToString());
                        hashMap.Call<AndroidJavaObject>("put", key, value);
                    }
                    else
                    {
                        // Any other value, such as a string, is passed to put without conversion.
                        hashMap.Call<AndroidJavaObject>("put", key, dict[key]);
                    }
                }
            }
            return hashMap;
        }

        public static string Dictionary2Json(IDictionary dict)
        {         
            return JsonConvert.SerializeObject(dict);            
        }

        /// <summary>
        /// Flattens keys and values to their ToString text. A null value throws, and two keys with
        /// the same text, such as 1 and "1", make Add throw on the duplicate.
        /// </summary>
        public static Dictionary<string, string> ToDictionary(IDictionary dictionary)
        {           
            Dictionary<string,string> original = new Dictionary<string, string>();
            foreach(DictionaryEntry de in dictionary)
            {
                original.Add(de.Key.ToString(), de.Value.ToString());
            }
            return original;
        }

        /// <summary>
        /// 设置当前广告循环次数
        /// </summary>
        /// <param name="adId"></param>
        public static void SetAdShowCount(string adId)
        {
            // The key joins the current culture's short date (with '/' replaced by '_') and the ad
            // id. Each new day therefore starts a counter at 0, and GetAdShownCount must build the
            // identical key to read it back.
            string key = DateTime.Now.ToShortDateString().Replace('/', '_') + "_" + adId;
            int howLong = PlayerPrefs.GetInt(key, 0);
            Debug.Log(key);
            PlayerPrefs.SetInt(key, howLong + 1);
        }

        /// <summary>
        /// 获取当前广告播出次数
        /// </summary>
        /// <param name="adId"></param>
        /// <returns></returns>
        public static int GetAdShownCount(string adId)
        {
            string key = DateTime.Now.ToShortDateString().Replace('/', '_') + "_" + adId;
             // Returns 0 when no play of this ad id has been recorded today.
             return PlayerPrefs.GetInt(key, 0);
        }

        // Unix 时间戳转换
        public static long getUnixTimestamp()
        {
            // The epoch is shifted to local time so that subtracting it from the local
            // DateTime.Now gives the elapsed seconds. The cast drops the fractional part.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return (long)(DateTime.Now - startTime).TotalSeconds;
        }
    
        public static long getMillsTimestamp()
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Same as getUnixTimestamp, but in whole milliseconds.
            return (long)(DateTime.Now - startTime).TotalMilliseconds;
        }

        public static string iOSDeviceType()
        {
            int deviceWidth = Screen.width;
            int deviceHeight = Screen.height;
            // Dividing the pixel diagonal by dots per inch gives the diagonal in inches. For
            // example, 1080x1920 at 440 dpi gives about 2203 / 440 ≈ 5.0 inches, which is below 7,
            // so the phone string is returned. Unity reports dpi as 0 when it is unknown, which
            // makes the quotient infinite and selects the pad string.
            float diagonalLength = Mathf.Sqrt(deviceWidth*deviceWidth+deviceHeight*deviceHeight);
            float diagonalLengthInches = diagonalLength/Screen.dpi;
            
            if(diagonalLengthInches>=7) {
                return "AndroidPad";
            } else {
                return "AndroidPhone";
            }
        }
        /// <summary>
        /// 获取随机数 num 是传过来的随机数集合
        /// </summary>
        public static int[] GetRandomNum(int[] num)
        {
            // Shuffles in place with Fisher–Yates: each position i is swapped with a random index
            // in [i, Length-1], because Random.Range with int arguments excludes its maximum. The
            // same array is returned, and an empty array comes back unchanged.
            for (int i = 0; i < num.Length; i++)
            {
                int temp = num[i];
                int randomIndex = UnityEngine.Random.Range(i, num.Length);
                num[i] = num[randomIndex];
                num[randomIndex] = temp;
            }
            return num;
        }

    public static string GetAppName() {
        AndroidJavaClass jclass = new AndroidJavaClass("com.welvaria.util.AndroidUtil");
        // Calls the static getAppName of the Java helper class, passing the activity captured by
        // the static fields.
        return jclass.CallStatic<string>("getAppName", activity);
    }

    }

       
}
