/*
 * Sends signed withdrawal requests to the configured server and turns each outcome into a
 * WithdrawResponse for the caller. Get and Post build a RequestHelper with the auth cookie and the
 * shared retry settings from WithdrawUtil, then handle the result the same way. A reply is wrapped
 * with its error_code and message, and a failure becomes code 40001. Either way one usage event is
 * recorded under WithdrawUtil.Network before the callback runs, and an answered flag keeps an
 * exception from the callback from producing a second callback.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Proyecto26;
using UnityEngine;

namespace Telnoza.Game.SDK
{
    public class WithdrawNetCore
    {
        /// <summary>
        /// T is the model the reply is parsed into, and its type name is logged with each usage
        /// event. When data is non-empty it goes as the single query parameter data; otherwise the
        /// GET carries no parameters.
        /// </summary>
        public static void Get<T>(string path, string token, string data, Action<WithdrawResponse<T>> callback)
            where T : WithdrawBaseModel
        {
            var url = WithdrawUtil.GetBaseUrl() + path;
            RequestHelper request;
            if (!String.IsNullOrEmpty(data))
            {
                request = new RequestHelper
                {
                    Uri = url,
                    Headers = new Dictionary<string, string>
                    {
                        {"Cookie", WithdrawUtil.WarpToken(token)}
                    },
                    Params = new Dictionary<string, string>
                    {
                        {"data", data}
                    },
                    Retries = WithdrawUtil.NET_POST_RETRIES,

                    RetrySecondsDelay = WithdrawUtil.NET_POST_RETRY_DELAY,
                };
            }
            else
            {
                request = new RequestHelper
                {
                    Uri = url,
                    Headers = new Dictionary<string, string>
                    {
                        {"Cookie", WithdrawUtil.WarpToken(token)}
                    },
                    Retries = WithdrawUtil.NET_POST_RETRIES,
                    RetrySecondsDelay = WithdrawUtil.NET_POST_RETRY_DELAY
                };
            }
            // Set just before the callback, so an exception thrown by the callback itself, which
            // the promise routes to Catch, is only logged instead of invoking the callback again
            // with an error.
            bool answered = false;
            RestClient.Get<WithdrawResponse<T>>(request)
                .Then(res =>
                {
                    var result = res.GetResult();
                    var warpRes = new WithdrawResponse<T>
                    {
                        response = result,
                        code = result.error_code,
                        msg = result.message
                    };
                    var recordParams = new Dictionary<string, string>();
                    // Only 0000 counts as success. A reply with error_code 1001, for example, is
                    // recorded with result F, its code and its message, yet still reaches the
                    // callback as a normal response.
                    if (warpRes.code == "0000")
                    {
                        recordParams.Add("type", typeof(T).ToString());
                        recordParams.Add("result", "T");
                    }
                    else
                    {
                        recordParams.Add("type", typeof(T).ToString());
                        recordParams.Add("result", "F");
                        recordParams.Add("code", warpRes.code.ToString());
                        recordParams.Add("msg", warpRes.msg);
                    }

                    // Recorded before the callback, so the event also carries any order context
                    // that RecordHolder.Save stored.
                    RecordHolder.Record(WithdrawUtil.Network, recordParams);
                    answered = true;
                    callback?.Invoke(warpRes);
                }).Catch(err =>
                {
                    // Any failure before answered is set lands here: a network error after the
                    // retries, or an exception while reading the result. It is reported as code
                    // 40001 with a null response and the error's message and stack trace joined by
                    // '|'.
                    if (answered) { Debug.LogError(err.StackTrace ?? err.Message); return; }
                    var warpRes = new WithdrawResponse<T>
                    {
                        response = null,
                        code = $"40001",
                        msg = $"{err.Message}|{err.StackTrace}"
                    };
                    var recordParams = new Dictionary<string, string>();
                    recordParams.Add("type", typeof(T).ToString());
                    recordParams.Add("result", "F");
                    recordParams.Add("code", warpRes.code.ToString());
                    recordParams.Add("msg", warpRes.msg);
                    RecordHolder.Record(WithdrawUtil.Network, recordParams);

                    callback?.Invoke(warpRes);
                    Debug.LogError(err.StackTrace ?? err.Message);
                });
        }

        /// <summary>
        /// Same flow as Get, except the payload goes as the request body instead of a query
        /// parameter, and the body object is handed to RestClient as passed.
        /// </summary>
        public static void Post<T>(string path, string token, object body, Action<WithdrawResponse<T>> callback)
            where T : WithdrawBaseModel
        {
            var url = WithdrawUtil.GetBaseUrl() + path;
            RequestHelper request = new RequestHelper
            {
                Uri = url,
                Headers = new Dictionary<string, string>
                {
                    {"Cookie", WithdrawUtil.WarpToken(token)}
                },
                Body = body,
                Retries = WithdrawUtil.NET_POST_RETRIES,
                RetrySecondsDelay = WithdrawUtil.NET_POST_RETRY_DELAY
            };
            bool answered = false;
            RestClient.Post<WithdrawResponse<T>>(request)
                .Then(res =>
                {
                    var result = res.GetResult();
                    var warpRes = new WithdrawResponse<T>
                    {
                        response = result,
                        code = result.error_code,
                        msg = result.message
                    };
                    var recordParams = new Dictionary<string, string>();
                    if (warpRes.code == "0000")
                    {
                        recordParams.Add("type", typeof(T).ToString());
                        recordParams.Add("result", "T");
                    }
                    else
                    {
                        recordParams.Add("type", typeof(T).ToString());
                        recordParams.Add("result", "F");
                        recordParams.Add("code", warpRes.code.ToString());
                        recordParams.Add("msg", warpRes.msg);
                    }

                    RecordHolder.Record(WithdrawUtil.Network, recordParams);

                    answered = true;
                    callback?.Invoke(warpRes);
                }).Catch(err =>
                {
                    // Mirrors the Get handler: a pass after a response was already delivered only
                    // logs.
                    if (answered) { Debug.LogError(err.StackTrace ?? err.Message); return; }
                    var warpRes = new WithdrawResponse<T>
                    {
                        response = null,
                        code = $"40001",
                        msg = $"{err.Message}|{err.StackTrace}"
                    };
                    var recordParams = new Dictionary<string, string>();
                    recordParams.Add("type", typeof(T).ToString());
                    recordParams.Add("result", "F");
                    recordParams.Add("code", warpRes.code.ToString());
                    recordParams.Add("msg", warpRes.msg);
                    RecordHolder.Record(WithdrawUtil.Network, recordParams);

                    callback?.Invoke(warpRes);
                    Debug.LogError(err.StackTrace ?? err.Message);
                });
        }
    }
}
