/*
 * Wraps RestClient GET, POST, PUT and DELETE calls so that each one first runs a proxy/VPN check,
 * records the attempt, and then records the outcome before the caller's callback runs. If
 * SecurityHelper.CheckIsProxyOrVpn returns true, the application quits and no request is sent and
 * no callback fires. Get<PromisedT, T> and Post<PromisedT, T> have an extra path outside the
 * editor for WithDrawRequestBodyV2 bodies. On that path the response arrives wrapped in
 * WithdrawResponseV2 and is unwrapped with GetResult. When that response carries error_code 2006,
 * the blacklist is queried again, SecurityConst.RandomIndex is refreshed, and the request may be
 * sent again.
 */
using System;
using System.Collections.Generic;
using Proyecto26;
using Torvator;
using UnityEngine;
using UnityEngine.Networking;


namespace Telnoza.Game.SDK
{
    /// <summary>
    /// 网络请求工具类
    /// </summary>
    public class RequestUtils : MonoBehaviour
    {
        /// <summary>
        /// Sends a GET to a plain URL. Because Catch is chained after Then, an exception thrown by
        /// onResolved also reaches the Catch handler, which records a second status and calls
        /// onRejected.
        /// </summary>
        public static void Get<PromisedT>(string taskID, string url, Action<PromisedT> onResolved,
            Action<Exception> onRejected)
        {
            // When this check is true, Application.Quit is called and the method returns, so
            // neither onResolved nor onRejected is ever invoked.
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }
            // The attempt is recorded before sending, so failed and aborted requests still leave a
            // request record.
            RecordRequest(taskID, url);
            RestClient.Get<PromisedT>(url)
                .Then(res =>
                {
                    // The status is recorded before handing the result on, and RecordRequestStatus
                    // derives the server code from the runtime type of res.
                    RecordRequestStatus<BaseModel>(taskID, url, res, null);
                    onResolved(res);
                })
                .Catch(err =>
                {
                    RecordRequestStatus<BaseModel>(taskID, url, null, err);
                    onRejected(err);
                    Debug.LogError("=>> Err <<= : " + err);
                });
        }

        public static void Get<PromisedT>(string taskID, RequestHelper request, Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }
            // The URI string is only used for the usage records; RestClient receives the
            // RequestHelper itself.
            string url = request.Uri.ToString();
            RecordRequest(taskID, url);

            RestClient.Get<PromisedT>(request)
                .Then(res =>
                {
                    RecordRequestStatus<BaseModel>(taskID, url, res, null);
                    onResolved(res);
                })
                .Catch(err =>
                {
                    RecordRequestStatus<BaseModel>(taskID, url, null, err);
                    onRejected(err);
                    Debug.LogError("=>> Err <<= : " + err);
                });
        }

        /// <summary>
        /// In the editor, the body's paramsDic is sent as query params and the result is returned
        /// as is. Elsewhere, the response is read as WithdrawResponseV2&lt;PromisedT&gt; and the
        /// caller receives res.GetResult().
        /// </summary>
        public static void Get<PromisedT, T>(string taskID, RequestHelper request,WithDrawRequestBodyV2 withDrawRequestBodyV2, Action<PromisedT> onResolved, Action<Exception> onRejected)
            where PromisedT : BaseModel where T : BaseModel
        {
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }
            string url = request.Uri.ToString();
            RecordRequest(taskID, url);

            if (Platform.Editor)
            {
                var dic = new Dictionary<string, string>();
                foreach (var paramA in withDrawRequestBodyV2.paramsDic)
                {
                    // Each value is turned into a string with ToString, because request.Params
                    // only holds string values.
                    dic.Add(paramA.Key,paramA.Value.ToString());
                }

                // This replaces whatever Params the caller had already set on this RequestHelper.
                request.Params = dic;
                RestClient.Get<PromisedT>(request)
                    .Then(res =>
                    {
                        RecordRequestStatus<T>(taskID, url, res, null);
                        onResolved(res);
                    })
                    .Catch(err =>
                    {
                        RecordRequestStatus<T>(taskID, url, null, err);
                        onRejected(err);
                        Debug.LogError("=>> Err <<= : " + err);
                    });
                return;
            }
            // Outside the editor, paramsDic is not copied into Params; the request goes out as the
            // caller built it, and only the body's data is logged after passing through
            // EncryptHelper.get.
            Log.LogNormal(url +" enc data "+EncryptHelper.get(withDrawRequestBodyV2.data));

            RestClient.Get<WithdrawResponseV2<PromisedT>>(request)
                .Then(res =>
                {
                    RecordRequestStatus<T>(taskID, url, res, null);
                    
                    // This pattern only matches when the response's type argument is T, which
                    // means T must be the same type as PromisedT. Otherwise control falls through
                    // to the plain onResolved at the end.
                    if (res is WithdrawResponseV2<T> responseV2)
                    {
                        Log.LogNormal(url +" dec data "+EncryptHelper.get(responseV2.data));
                        // On error_code 2006 the blacklist query is repeated. If ResetBody then
                        // returns true, the request is re-sent. If ResetBody returns false or the
                        // query fails, the original 2006 result goes to onResolved, not
                        // onRejected.
                        if(responseV2 != null && responseV2.GetResult().error_code == 2006)
                        {
                            TSingleton<WithDrawManager>.Instance.info.QueryBlackList(requestResult =>
                            {
                                var str = requestResult._timestamp.ToString();
                                // RandomIndex takes the last two characters of the timestamp's
                                // string form; for example, a timestamp of 12345 gives "45". A
                                // string shorter than two characters would make Substring throw
                                // ArgumentOutOfRangeException.
                                SecurityConst.RandomIndex = str.Substring(str.Length - 2, 2);
                                if(withDrawRequestBodyV2 != null && withDrawRequestBodyV2.ResetBody())
                                {
                                    var requestNew = request;
                                    // After ResetBody, Params is replaced with a single "data"
                                    // entry holding the body's new data.
                                    requestNew.Params = new Dictionary<string, string>() { { "data", withDrawRequestBodyV2.data } };
                                    // The recursive call repeats the VPN check and writes a fresh
                                    // request record. Repeats stop only when ResetBody returns
                                    // false, the blacklist query fails, or the server answers with
                                    // a code other than 2006.
                                    Get<PromisedT, T>(taskID, request, withDrawRequestBodyV2, onResolved, onRejected);
                                }
                                else
                                {
                                    onResolved(res.GetResult());
                                }
                            }, errorCode =>
                            {
                                onResolved(res.GetResult());

                            });
                            // The return stops the trailing onResolved from also running, so the
                            // caller receives exactly one result on this branch.
                            return;
                        }
                    }
                    onResolved(res.GetResult());
                })
                .Catch(err =>
                {
                    RecordRequestStatus<T>(taskID, url, null, err);
                    onRejected(err);
                    Debug.LogError("=>> Err <<= : " + err);
                });
        }
        
        /// <summary>
        /// The plain path runs in the editor or whenever the body is not a WithDrawRequestBodyV2.
        /// The wrapped and encrypted path runs only for a WithDrawRequestBodyV2 body outside the
        /// editor.
        /// </summary>
        public static void Post<PromisedT, T>(string taskID, RequestHelper request, Action<PromisedT> onResolved, Action<Exception> onRejected) where PromisedT : BaseModel where T : BaseModel
        {
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }
            RecordRequest(taskID, request.Uri.ToString());
            var newRequest = request;
            if (Platform.Editor || !(request.Body is WithDrawRequestBodyV2))
            {
                // In the editor, a V2 body is replaced by the JSON of its paramsDic. The new
                // RequestHelper copies only Uri, Timeout, Retries and RetrySecondsDelay, so any
                // other settings on the original request are not sent.
                if (newRequest.Body is WithDrawRequestBodyV2 withDrawRequestBodyV2)
                {
                    var req = withDrawRequestBodyV2.paramsDic;
                    newRequest = new RequestHelper
                    {
                        Uri = newRequest.Uri,
                        Timeout = newRequest.Timeout,
                        Retries = newRequest.Retries,
                        RetrySecondsDelay = newRequest.RetrySecondsDelay,
                        BodyString = Newtonsoft.Json.JsonConvert.SerializeObject(req)
                    };
                }
                
                RestClient.Post<PromisedT>(newRequest)
                    .Then(res =>
                    {
                        RecordRequestStatus<T>(taskID, newRequest.Uri.ToString(), res, null);
                        onResolved(res);
                    })
                    .Catch(err =>
                    {
                        RecordRequestStatus<T>(taskID, newRequest.Uri.ToString(), null, err);
                        onRejected(err);
                        Debug.LogError("=>> Err <<= : " + err);
                    });
                return;
            }
            // Outside the editor, the request is posted unchanged and the response is handled as
            // in the wrapped branch of Get<PromisedT, T>.
            Log.LogNormal(request.Uri +" enc data "+EncryptHelper.get((request.Body as WithDrawRequestBodyV2).data));

            RestClient.Post<WithdrawResponseV2<PromisedT>>(request)
                .Then(res =>
                {
                    RecordRequestStatus<T>(taskID, request.Uri.ToString(), res, null);
                    
                    if (res is WithdrawResponseV2<T> responseV2)
                    {
                        Log.LogNormal(request.Uri +" dec data "+EncryptHelper.get(responseV2.data));
                        if(responseV2 != null && responseV2.GetResult().error_code == 2006)
                        {
                            TSingleton<WithDrawManager>.Instance.info.QueryBlackList(requestResult =>
                            {
                                var str = requestResult._timestamp.ToString();
                                SecurityConst.RandomIndex = str.Substring(str.Length - 2, 2);
                                // Unlike Get, the retry does not touch Params: the same request
                                // object is posted again, and only the changes ResetBody made to
                                // its body differ.
                                if(request.Body is WithDrawRequestBodyV2 bodyV2 && bodyV2.ResetBody())
                                    Post<PromisedT, T>(taskID,request, onResolved, onRejected);
                                else
                                    onResolved(res.GetResult());
                            }, errorCode =>
                            {
                                onResolved(res.GetResult());

                            });
                            return;
                        }
                    }
                    onResolved(res.GetResult());
                })
                .Catch(err =>
                {
                    RecordRequestStatus<T>(taskID, request.Uri.ToString(), null, err);
                    onRejected(err);
                    Debug.LogError("=>> Err <<= : " + err);
                });
        }

        /// <summary>
        /// Sends a PUT with the same check, record and callback sequence as the plain Get.
        /// </summary>
        public static void Put<PromisedT>(string taskID, RequestHelper request, Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }
            RecordRequest(taskID, request.Uri.ToString());

            RestClient.Put<PromisedT>(request)
                .Then(res =>
                {
                    RecordRequestStatus<BaseModel>(taskID, request.Uri.ToString(), res, null);
                    onResolved(res);
                })
                .Catch(err =>
                {
                    RecordRequestStatus<BaseModel>(taskID, request.Uri.ToString(), null, err);
                    onRejected(err);
                    Debug.LogError("=>> Err <<= : " + err);
                });
        }
        
        /// <summary>
        /// Uses RestClient's callback form instead of a promise. The single callback receives both
        /// the exception and the response, and it is called whether or not the call failed.
        /// </summary>
        public static void Delete(string taskID,RequestHelper request, Action<Exception,ResponseHelper> onResolved)
        {
            if (SecurityHelper.CheckIsProxyOrVpn())
            {
                Application.Quit();
                return;
            }
            RecordRequest(taskID, request.Uri.ToString());

            RestClient.Delete(request, (exception, response) =>
                {
                    if (exception != null)
                    {
                        RecordRequestStatus<BaseModel>(taskID, request.Uri.ToString(), null, exception);
                    }
                    else
                    {
                        RecordRequestStatus<BaseModel>(taskID, request.Uri.ToString(), response, null);
                    }

                    onResolved(exception, response);
                });
        }

        private static void RecordRequest(string taskID, string url)
        {
            // Null arguments become empty strings, so the record dictionary never holds null
            // values.
            taskID ??= "";
            url ??= "";
            var recordData = new Dictionary<string, object>()
            {
                {"url", url},
                {"task_id", taskID}
            };
            UBase.Instance.Usage.Record(UsageConst.Promotion_Request, recordData);
        }

        /// <summary>
        /// Builds one status record from the HTTP status, a server code and a message. For example,
        /// a RequestException with StatusCode 404 and a null res gives status "404", error_code
        /// "4001", and msg set to the exception message.
        /// </summary>
        private static void RecordRequestStatus<T>(string taskID, string url, object res, Exception err) where T : BaseModel
        {
            taskID ??= "";
            url ??= "";

            string msg = "";
            if (err != null)
            {
                msg = err.Message;
            }

            // Status stays "200" unless the error is a RequestException, so other exception types
            // are recorded with 200.
            long httpResult = 200;
            if (err != null && err is RequestException e)
            {
                httpResult = e.StatusCode;
            }

            // -1000 remains only when res is non-null and matches none of the three type checks
            // below.
            int serverCode = -1000;
            if(res == null)
            {
                serverCode = 4001;
            }
            else if(res is BaseModel bodyBase)
            {
                serverCode = bodyBase.error_code;
                // When an exception message is also present, the server message is appended after
                // " - ". On success, msg starts with " - ".
                msg += (" - " + bodyBase.message);
            }
            else if(res is WithdrawResponseV2<T> withdrawResponseV2)
            {
                var tRes = withdrawResponseV2.GetResult();
                serverCode = tRes.error_code;
                msg += (" - " + tRes.message);
            }
            else if(res is ResponseHelper)
            {
                // A ResponseHelper, as passed by Delete on success, counts as code 0.
                serverCode = 0;
            }

            var recordData = new Dictionary<string, object>()
            {
                {"url", url},
                {"task_id", taskID},
                {"status", httpResult.ToString()},
                {"error_code", serverCode.ToString()},
                {"msg", msg}
            };
            UBase.Instance.Usage.Record(UsageConst.Network_Request_Status, recordData);
            // Any nonzero code is also recorded under Promotion_Request_Result. That includes
            // 4001, which every failed call produces, and -1000.
            if (serverCode != 0)
            {
                UBase.Instance.Usage.Record(UsageConst.Promotion_Request_Result, recordData);
            }
        }
    }
}
