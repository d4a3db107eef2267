/*
 * Builds and sends game-server requests on top of WNetCore. Request bodies derive from WBodyBase,
 * which stamps a nonce and a timestamp. For version-2 POSTs, SecurityRequestBody signs the body
 * and sends EncryptHelper.set of its JSON as one data field. Version-2 GETs fold the query, nonce,
 * timestamp and sign into one data query parameter. Responses with a data field are passed through
 * EncryptHelper.get and deserialized again as T. An error_code of 2006 starts CheckRisk, which
 * puts concurrent callers behind one risk request and replays each original request on success.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Telnoza.Game.SDK
{
    /// <summary>
    /// Common error envelope. ToString pretty-prints the public fields through Unity's JsonUtility.
    /// </summary>
    [Serializable]
    public class BaseModel
    {
        public int error_code;
        public string message;

        public override string ToString()
        {
            return JsonUtility.ToJson(this, true);
        }
    }

    [Serializable]
    public class SecurityRequestBody
    {
        public string data;
        /// <summary>
        /// Signs and wraps a request body. The caller's body is changed, because the computed sign
        /// is written into its _sign field before serialization. A null body leaves data null.
        /// </summary>
        public SecurityRequestBody(WBodyBase obj, bool needSign)
        {
            if (obj == null) return;
            if (needSign)
            {
                // The sign is computed over whatever _sign already holds; a null value is skipped
                // by JsonConnnect, but a leftover sign would be folded into the new one.
                var sign = SignHelper.GetSign(obj);
                obj._sign = sign;
            }
            // The serialized JSON now includes _sign, and only the string returned by
            // EncryptHelper.set is sent, as the data field.
            data = EncryptHelper.set(JsonConvert.SerializeObject(obj));
        }
    }

    /// <summary>
    /// Base for request bodies. Each instance carries a nonce and a timestamp, which are serialized
    /// alongside the subclass fields and so take part in the sign.
    /// </summary>
    [Serializable]
    public class WBodyBase
    {
        public string _nounce;
        public long _timestamp;
        public string _sign;

        public WBodyBase()
        {
            Init();
        }

        public void Init()
        {
            // Init is public so that a body can be re-stamped before a resend. POST calls it after
            // a 2006 response, so the replay carries a new nonce and timestamp.
            _nounce = GetRandom() ?? "";
            _timestamp = ConvertDateTimeInt(DateTime.Now);
        }

        public static string GetRandom()
        {
            // Reseeding from a new GUID's hash keeps consecutive nonces unrelated. It also resets
            // UnityEngine.Random's shared state, so other code drawing from it continues from this
            // seed.
            Random.InitState(Guid.NewGuid().GetHashCode());
            // The int overload excludes the upper bound, so the nonce is a six-digit string from
            // 100000 to 999998.
            return Random.Range(100000, 999999) + "";
        }

        public static int ConvertDateTimeInt(System.DateTime time)
        {
            // The epoch is converted from UTC into local time. Subtracting it from the local
            // DateTime.Now therefore gives seconds since the Unix epoch in any time zone, and the
            // result is truncated to int.
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
            return (int)(time - startTime).TotalSeconds;
        }
    }

    /// <summary>
    /// Request layer for game-server calls. GET and POST report through HandleResultError; the
    /// WithoutTip variants take the same path but never call it. Each instance owns its own
    /// risk-check queue, so only requests sent through the same instance share one risk check.
    /// </summary>
    public abstract class WNetBase
    {
        public virtual string GetUrl(string path)
        {
            return GetBaseUrl() + path;
        }

        /// <summary>
        /// GET defaults to the plain path (isV2 false), whereas POST defaults to the signed
        /// version-2 path.
        /// </summary>
        public virtual void GET<T>(string path, Action<WNetResult<T>> callback, bool isV2 = false) where T : WResponseBase
        {
            string url = GetUrl(path);
            // Without connectivity the request is not sent, but the caller still gets a callback,
            // with code 500001.
            if (!CheckNetwork())
            {
                WNetResult<T> result = new WNetResult<T>
                {
                    response = null,
                    code = 500001,
                    msg = "无网络连接"
                };

                HandleResultError(result.code, result.msg);
                callback.Invoke(result);
                return;
            }

            // When SecurityHelper reports a proxy or VPN, the application quits and the callback
            // is never invoked.
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }

            if (isV2)
            {
                Uri uri = new Uri(url);
                var queryCollection = ParseQueryString(uri.Query);
                // Dictionary.Add throws if the path's query already has _nounce or _timestamp, so
                // paths must not carry those keys.
                queryCollection.Add("_nounce", WBodyBase.GetRandom()??"");
                queryCollection.Add("_timestamp", WBodyBase.ConvertDateTimeInt(DateTime.Now).ToString());

                string formatUrl;
                if (queryCollection.Count > 0)
                {
                    var keys = queryCollection.Keys.ToList();
                    keys.Sort();

                     // Each pair is written as a JSON string member, so every query value, the
                     // numeric timestamp included, is signed and sent as a string. Values keep the
                     // URL encoding they had in the path.
                     var format = keys.Select(key => $"\"{key}\": \"{queryCollection[key]}\"");

                    // For the path /item?id=5, GetSign flattens this text to
                    // _nounce=<n>&_timestamp=<t>&id=5&signKey=<key> before hashing.
                    string dataString = $"{{{string.Join(",", format.ToArray())}}}";
                    string sign = SignHelper.GetSign(dataString);
                    // The sign is appended as one more _sign member after the same pairs, so the
                    // data holds exactly the signed fields plus the sign.
                    string encString = $"{{{string.Join(",", format.ToArray())}, \"_sign\": \"{sign}\"}}";
                    Log.LogWarning("enc data" + encString);
                    // The original query is dropped from the URL; everything it held now travels
                    // inside the single escaped data parameter.
                    formatUrl = uri.Scheme + "://" + uri.Host + uri.LocalPath+"?data="+ Uri.EscapeDataString(EncryptHelper.set(encString));
                }
                else
                {
                    formatUrl = url;
                }
                
                Log.LogNormal(formatUrl);
                WNetCore.Get<T>(formatUrl, result =>
               {
                   string data = null;
                   if (result.response != null)
                   {
                       data = result.response.data;
                   }
                   // A non-empty data field means the envelope wraps the real payload. It is
                   // passed through EncryptHelper.get and deserialized to T, which replaces the
                   // envelope.
                   if (!string.IsNullOrEmpty(data))
                   {
                       result.response = JsonConvert.DeserializeObject<T>(EncryptHelper.get(data));
                   }
                   // Code 2006 calls for a risk check. The request is replayed only after
                   // CheckRisk succeeds, and the replay rebuilds the nonce, timestamp and sign.
                   if (result.response != null && result.response.error_code == 2006)
                   {
                       CheckRisk((success) =>
                     {
                         if (success)
                         {
                             GET(path, callback, isV2);
                         }
                         else
                         {
                             // When the risk check fails, the caller sees code 2006 together with
                             // the msg WNetCore took from the envelope.
                             result.code = result.response.error_code;
                             HandleTime(result.response.time_unix);
                             HandleResultError(result.code, result.msg);
                             callback.Invoke(result);
                         }
                     });
                   }
                   else
                   {
                       // The code comes from the decoded response, so the caller sees its
                       // error_code and not the envelope's. When there is no response, the
                       // transport code set by WNetCore stays.
                       if (result.response != null)
                       {
                           result.code = result.response.error_code;
                           HandleTime(result.response.time_unix);
                       }

                       HandleResultError(result.code, result.msg);
                       callback.Invoke(result);
                   }
               });
            }
            else
            {
                // The plain path does no decoding and no 2006 handling, so HandleResultError sees
                // the code exactly as WNetCore set it.
                WNetCore.Get<T>(url, result =>
                {
                    HandleResultError(result.code, result.msg);
                    if (result.response != null)
                    {
                        HandleTime(result.response.time_unix);
                    }
                    callback.Invoke(result);
                });
            }
        }
        /// <summary>
        /// Callbacks waiting on the current risk check; isInCheckRisk stays true while that check's
        /// request is in flight.
        /// </summary>
        private List<Action<bool>> riskResCache = new List<Action<bool>>();
        private bool isInCheckRisk = false;
        /// <summary>
        /// Every caller is queued, but only a caller arriving while no check runs sends the risk
        /// request. When it answers, all queued callbacks get the same outcome and the queue is
        /// emptied. For example, three requests answered with 2006 at once cause one risk POST and
        /// then three replays.
        /// </summary>
        public void CheckRisk(Action<bool> res)
        {
            riskResCache.Add(res);
            if (isInCheckRisk) return;
            isInCheckRisk = true;
            // The risk request goes through the version-2 POST path, without a sign and without
            // the error hook.
            POSTWithoutTip<WResponseBase>(WConfig.RISK_PATH, new WBodyBase(), result =>
            {
                isInCheckRisk = false;
                var isSuccess = false;
                if (result.response != null && result.response.error_code == 0)
                {
                    string timeStr = result.response._timestamp + "";
                    // Success needs error_code 0 and a _timestamp of at least two digits. A
                    // _timestamp of 1234567 stores "67" in SecurityConst.RandomIndex, while a
                    // single-digit value such as 0 counts as failure.
                    if (timeStr.Length >= 2)
                    {
                        SecurityConst.RandomIndex = timeStr.Substring(timeStr.Length - 2);
                        isSuccess = true;
                    }
                }
                foreach (var res in riskResCache)
                {
                    res.Invoke(isSuccess);
                }
                riskResCache.Clear();
            }, true, false);
        }



        /// <summary>
        /// Same guards and response handling as GET. The same body object is reused across replays,
        /// and its _sign field is overwritten on each signed send.
        /// </summary>
        public virtual void POST<T>(string path, WBodyBase body, Action<WNetResult<T>> callback, bool isV2 = true, bool needSign = true) where T : WResponseBase
        {
            string url = GetUrl(path);
            if (!CheckNetwork())
            {
                WNetResult<T> result = new WNetResult<T>
                {
                    response = null,
                    code = 500001,
                    msg = "无网络连接"
                };

                HandleResultError(result.code, result.msg);
                callback.Invoke(result);
                return;
            }

            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }

            if (isV2)
            {
                // SecurityRequestBody writes the sign into body, so a body shared between
                // concurrent requests would have its _sign replaced.
                var data = new SecurityRequestBody(body, needSign);
                Log.LogWarning(path + " enc data " + EncryptHelper.get(data.data));
                WNetCore.Post<T>(url, data, result =>
                {
                    string responseData = null;
                    if (result.response != null)
                    {
                        responseData = result.response.data;
                    }
                    if (!string.IsNullOrEmpty(responseData))
                    {
                        result.response = JsonConvert.DeserializeObject<T>(EncryptHelper.get(responseData));
                        Log.LogWarning(path + " dec data " + EncryptHelper.get(responseData));
                    }
                    if (result.response != null && result.response.error_code == 2006)
                    {
                        // Re-stamping gives the replay a new nonce and timestamp. Clearing _sign
                        // keeps the old signature out of the new one, because JsonConnnect skips
                        // null members but would include a set value.
                        body.Init();
                        body._sign = null;
                        CheckRisk((success) =>
                                      {
                                          if (success)
                                          {
                                              POST(path, body, callback, isV2, needSign);
                                          }
                                          else
                                          {
                                              result.code = result.response.error_code;
                                              HandleTime(result.response.time_unix);
                                              HandleResultError(result.code, result.msg);
                                              callback.Invoke(result);
                                          }
                                      });
                    }
                    else
                    {
                        if (result.response != null)
                        {
                            result.code = result.response.error_code;
                            HandleTime(result.response.time_unix);
                        }

                        HandleResultError(result.code, result.msg);
                        callback.Invoke(result);
                    }
                });
            }
            else
            {
                // The plain POST sends body as it is, neither signed nor wrapped.
                WNetCore.Post<T>(url, body, result =>
                {
                    HandleResultError(result.code, result.msg);
                    if (result.response != null)
                    {
                        HandleTime(result.response.time_unix);
                    }
                    callback.Invoke(result);
                });
            }
        }


        /// <summary>
        /// Same as GET except that HandleResultError is never called, so failures reach only the
        /// callback.
        /// </summary>
        public virtual void GETWithoutTip<T>(string path, Action<WNetResult<T>> callback, bool isV2 = false) where T : WResponseBase
        {
            string url = GetUrl(path);
            if (!CheckNetwork())
            {
                WNetResult<T> result = new WNetResult<T>
                {
                    response = null,
                    code = 500001,
                    msg = "无网络连接"
                };

                callback.Invoke(result);
                return;
            }
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }

            if (isV2)
            {
                Uri uri = new Uri(url);
                var queryCollection = ParseQueryString(uri.Query);
                queryCollection.Add("_nounce", WBodyBase.GetRandom() ?? "");
                queryCollection.Add("_timestamp", WBodyBase.ConvertDateTimeInt(DateTime.Now).ToString());

                string formatUrl;
                if (queryCollection.Count > 0)
                {
                    var keys = queryCollection.Keys.ToList();
                    keys.Sort();
                    var format = keys.Select(key => $"\"{key}\": \"{queryCollection[key]}\"");

                    string dataString = $"{{{string.Join(",", format.ToArray())}}}";
                    string sign = SignHelper.GetSign(dataString);
                    string encString = $"{{{string.Join(",", format.ToArray())}, \"_sign\": \"{sign}\"}}";
                    Log.LogWarning("enc data" + encString);
                    formatUrl = uri.Scheme + "://" + uri.Host + uri.LocalPath + "?data=" + Uri.EscapeDataString(EncryptHelper.set(encString));
                }
                else
                {
                    formatUrl = url;
                }
                Log.LogNormal(formatUrl);
                WNetCore.Get<T>(formatUrl, result =>
                {
                    string data = null;
                    if (result.response != null)
                    {
                        data = result.response.data;
                    }
                    if (!string.IsNullOrEmpty(data))
                    {
                        result.response = JsonConvert.DeserializeObject<T>(EncryptHelper.get(data));
                    }
                    if (result.response != null && result.response.error_code == 2006)
                    {
                        CheckRisk((success) =>
                                      {
                                          if (success)
                                          {
                                              GETWithoutTip(path, callback, isV2);
                                          }
                                          else
                                          {
                                              result.code = result.response.error_code;
                                              HandleTime(result.response.time_unix);
                                              callback.Invoke(result);
                                          }
                                      });
                    }
                    else
                    {
                        if (result.response != null)
                        {
                            result.code = result.response.error_code;
                            HandleTime(result.response.time_unix);
                        }

                        callback.Invoke(result);
                    }
                });
            }
            else
            {
                WNetCore.Get<T>(url, result =>
                {
                    if (result.response != null)
                    {
                        HandleTime(result.response.time_unix);
                    }
                    callback.Invoke(result);
                });
            }
        }
        /// <summary>
        /// Same as POST except that HandleResultError is never called; CheckRisk uses it for the
        /// risk request itself.
        /// </summary>
        public virtual void POSTWithoutTip<T>(string path, WBodyBase body, Action<WNetResult<T>> callback, bool isV2 = true, bool needSign = true) where T : WResponseBase
        {
            string url = GetUrl(path);
            if (!CheckNetwork())
            {
                WNetResult<T> result = new WNetResult<T>
                {
                    response = null,
                    code = 500001,
                    msg = "无网络连接"
                };

                callback.Invoke(result);
                return;
            }
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }

            if (isV2)
            {
                var data = new SecurityRequestBody(body, needSign);
                Log.LogWarning(path + " enc data " + EncryptHelper.get(data.data));
                WNetCore.Post<T>(url, data, result =>
                {
                    string responseData = null;
                    if (result.response != null)
                    {
                        responseData = result.response.data;
                    }
                    if (!string.IsNullOrEmpty(responseData))
                    {
                        result.response = JsonConvert.DeserializeObject<T>(EncryptHelper.get(responseData));
                        Log.LogWarning(path + " dec data " + EncryptHelper.get(responseData));
                    }
                    if (result.response != null && result.response.error_code == 2006)
                    {
                        body.Init();
                        body._sign = null;
                        CheckRisk((success) =>
                                      {
                                          if (success)
                                          {
                                              POSTWithoutTip(path, body, callback, isV2, needSign);
                                          }
                                          else
                                          {
                                              result.code = result.response.error_code;
                                              HandleTime(result.response.time_unix);
                                              callback.Invoke(result);
                                          }
                                      });
                    }
                    else
                    {
                        if (result.response != null)
                        {
                            result.code = result.response.error_code;
                            HandleTime(result.response.time_unix);
                        }

                        callback.Invoke(result);
                    }
                });
            }
            else
            {
                WNetCore.Post<T>(url, body, result =>
                {
                    if (result.response != null)
                    {
                        HandleTime(result.response.time_unix);
                    }
                    callback.Invoke(result);
                });
            }

        }

        /// <summary>
        /// Coroutine that waits one frame before invoking the callback; it runs only when started
        /// through a MonoBehaviour's StartCoroutine.
        /// </summary>
        private IEnumerator DelayCallBack<T>(Action<WNetResult<T>> callback, WNetResult<T> result) where T : WResponseBase
        {
            yield return null;
            callback.Invoke(result);
        }

        /// <summary>
        /// Hook for subclasses, called with the final code and message just before the callback in
        /// GET and POST; it does nothing here.
        /// </summary>
        public virtual void HandleResultError(int error, string msg)
        {

        }

        /// <summary>
        /// The base address comes from WConfig and gets a scheme if it lacks one. GetUrl appends
        /// the path directly, so paths begin with '/', as RISK_PATH does.
        /// </summary>
        public virtual string GetBaseUrl()
        {
            return UrlWrap(WConfig.GetDomain());
        }

        public string UrlWrap(string url)
        {
            if (!url.Contains("http") && !url.Contains("https"))
            {
                url = "https://" + url;
            }
            return url;
        }

        /// <summary>
        /// Only NotReachable counts as offline. Reachability over a carrier or a local network
        /// passes this check even when the server itself cannot be reached.
        /// </summary>
        public virtual bool CheckNetwork()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Hook that receives the response's time_unix whenever a response is present; it does
        /// nothing here.
        /// </summary>
        public virtual void HandleTime(long time)
        {

        }

        /// <summary>
        /// Splits on '&amp;', then on the first '=' only, so "?a=1&amp;b=x=y&amp;c" gives a=1 and
        /// b=x=y, while c is dropped because it has no '='. Later duplicates overwrite earlier
        /// ones, and values are not URL-decoded.
        /// </summary>
        private Dictionary<string, string> ParseQueryString(string query)
        {
            var queryParams = new Dictionary<string, string>();

            if (!string.IsNullOrEmpty(query))
            {
                var pairs = query.TrimStart('?').Split('&');
                foreach (var pair in pairs)
                {
                    var keyValue = pair.Split(new[] { '=' }, 2);
                    if (keyValue.Length > 1)
                    {
                        queryParams[keyValue[0]] = keyValue[1];
                    }
                }
            }

            return queryParams;
        }

    }
}
