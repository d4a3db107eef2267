/*
 * Sends HTTP requests through Proyecto26 RestClient and turns each outcome into a WNetResult for
 * the caller. A reply is deserialized as T. Its error_code becomes the result code, and its msg is
 * used when message is empty. A transport failure becomes code 40001 with the exception message.
 * Both outcomes are recorded as usage events under WUsageConst.Network, tagged with the response
 * type name and T or F.
 */
using System;
using System.Collections.Generic;
using Torvator;
using UnityEngine;
using UnityEngine.Networking;

namespace Telnoza.Game.SDK
{
    public class WNetCore
    {
        public static void Get<T>(string url, Action<WNetResult<T>> callback) where T : WResponseBase
        {
            // Set just before the callback runs. If the callback throws and the exception reaches
            // Catch, it is only logged and does not produce a second, failure callback.
            bool answered = false;
            Proyecto26.RestClient.Get<T>(url).Then(
                res =>
                {
                    if (callback != null)
                    {
                        WNetResult<T> result = new WNetResult<T>
                        {
                            response = res,
                            code = res.error_code,
                            msg = string.IsNullOrEmpty(res.message) ? res.msg : res.message
                        };
                        // Success events carry only the type and the flag T; failure events add
                        // the code and res.msg.
                        Dictionary<string, string> @params = new Dictionary<string, string>();
                        if (res.error_code == 0)
                        {
                            @params.Add("type", typeof(T).ToString());
                            @params.Add("result", "T");
                        }
                        else
                        {
                            @params.Add("type", typeof(T).ToString());
                            @params.Add("result", "F");
                            @params.Add("code", res.error_code.ToString());
                            @params.Add("msg", res.msg);
                        }
                        // Recording happens only when a callback is supplied, because it sits
                        // inside the null check.
                        UBase.Instance.Usage.Record(WUsageConst.Network, @params);
                        answered = true;
                        callback.Invoke(result);
                    }
                }).Catch(
                err =>
                {
                    if (answered) { Debug.LogError(err.Message); return; }
                    if (callback != null)
                    {
                        // 40001 also appears in WNetError's table, so GetErrorMsg can map it to
                        // display text.
                        WNetResult<T> result = new WNetResult<T>
                        {
                            response = null,
                            code = 40001,
                            msg = err.Message
                        };

                        Dictionary<string, string> @params = new Dictionary<string, string>();
                        @params.Add("type", typeof(T).ToString());
                        @params.Add("result", "F");
                        @params.Add("code", result.code.ToString());
                        @params.Add("msg", result.msg);
                        UBase.Instance.Usage.Record(WUsageConst.Network, @params);
                        callback.Invoke(result);
                        Debug.LogError(err.Message);
                    }
                });
        }

        /// <summary>
        /// Same as Get, except that RestClient retries the request WConfig.NET_POST_RETRIES times,
        /// NET_POST_RETRY_DELAY seconds apart, before a failure reaches Catch.
        /// </summary>
        public static void Post<T>(string url, object body, Action<WNetResult<T>> callback) where T : WResponseBase
        {
            bool answered = false;
            Proyecto26.RestClient.Post<T>(new Proyecto26.RequestHelper
            {
                Uri = url,
                Body = body,
                Retries = WConfig.NET_POST_RETRIES,
                RetrySecondsDelay = WConfig.NET_POST_RETRY_DELAY
            })
                .Then(
                res =>
                    {
                        if (callback != null)
                        {
                            WNetResult<T> result = new WNetResult<T>
                            {
                                response = res,
                                code = res.error_code,
                                msg = string.IsNullOrEmpty(res.message) ? res.msg : res.message
                            };

                            Dictionary<string, string> @params = new Dictionary<string, string>();
                            if (res.error_code == 0)
                            {
                                @params.Add("type", typeof(T).ToString());
                                @params.Add("result", "T");
                            }
                            else
                            {
                                @params.Add("type", typeof(T).ToString());
                                @params.Add("result", "F");
                                @params.Add("code", res.error_code.ToString());
                                @params.Add("msg", res.msg);
                            }
                            UBase.Instance.Usage.Record(WUsageConst.Network, @params);
                            answered = true;
                            callback.Invoke(result);
                        }
                    })
                .Catch(
                    err =>
                    {
                        if (answered) { Debug.LogError(err.Message); return; }
                        if (callback != null)
                        {
                            WNetResult<T> result = new WNetResult<T>
                            {
                                response = null,
                                code = 40001,
                                msg = err.Message
                            };

                            Dictionary<string, string> @params = new Dictionary<string, string>();
                            @params.Add("type", typeof(T).ToString());
                            @params.Add("result", "F");
                            @params.Add("code", result.code.ToString());
                            @params.Add("msg", result.msg);
                            UBase.Instance.Usage.Record(WUsageConst.Network, @params);
                            callback.Invoke(result);
                            Debug.LogError(err.Message);
                        }
                    });
        }
    }
}
