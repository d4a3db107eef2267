// Stand-in for RestClient for Unity (Proyecto26) and the RSG promises it returns: requests go out through System.Net.Http; replies are read with JsonUtility and handed back on the main thread by a coroutine, as the real library does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace RSG
{
    public interface IPromise
    {
        IPromise Catch(Action<Exception> onRejected);
    }

    public interface IPromise<PromisedT>
    {
        IPromise Then(Action<PromisedT> onResolved);
    }

    public enum PromiseState { Pending, Rejected, Resolved }

    // One promise type for both shapes: resolved with a value (or none), or rejected with an exception.
    public class Promise<PromisedT> : IPromise<PromisedT>, IPromise
    {
        readonly List<Action> handlers = new List<Action>();
        PromisedT value;
        Exception error;
        public PromiseState CurState { get; private set; }

        public static event EventHandler<ExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Resolving or rejecting a promise that has already settled does nothing in this stub,
        /// unlike RSG, which throws a PromiseStateException.
        /// </summary>
        public void Resolve(PromisedT v) { if (CurState != PromiseState.Pending) return; value = v; CurState = PromiseState.Resolved; Flush(); }
        public void Reject(Exception e) { if (CurState != PromiseState.Pending) return; error = e; CurState = PromiseState.Rejected; Flush(); }

        void Flush() { var list = handlers.ToArray(); handlers.Clear(); foreach (var h in list) h(); }
        void OnSettled(Action a) { if (CurState == PromiseState.Pending) handlers.Add(a); else a(); }

        public IPromise Then(Action<PromisedT> onResolved)
        {
            var next = new Promise<object>();
            OnSettled(() =>
            {
                if (CurState == PromiseState.Rejected) { next.Reject(error); return; }
                try { onResolved?.Invoke(value); next.Resolve(null); }
                catch (Exception e) { next.Reject(e); }
            });
            return next;
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            var next = new Promise<object>();
            OnSettled(() =>
            {
                if (CurState == PromiseState.Resolved) { next.Resolve(null); return; }
                try { onRejected?.Invoke(error); next.Resolve(null); }
                catch (Exception e)
                {
                    next.Reject(e);
                    if (UnhandledException != null) UnhandledException(this, new ExceptionEventArgs(e));
                    else Debug.LogError(e.ToString());
                }
            });
            return next;
        }
    }

    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception) { Exception = exception; }
        public Exception Exception { get; }
    }
}

namespace Proyecto26
{
    using RSG;

    public class RequestHelper
    {
        Dictionary<string, string> headers, parameters;
        public string Uri { get; set; }
        public string Method { get; set; }
        public object Body { get; set; }
        public string BodyString { get; set; }
        public string ContentType { get; set; } = "application/json";
        public int? Timeout { get; set; }
        public int Retries { get; set; }
        public float RetrySecondsDelay { get; set; }
        public bool IgnoreHttpException { get; set; }
        public Dictionary<string, string> Headers { get => headers ??= new Dictionary<string, string>(); set => headers = value; }
        public Dictionary<string, string> Params { get => parameters ??= new Dictionary<string, string>(); set => parameters = value; }
    }

    public class ResponseHelper
    {
        public long StatusCode { get; internal set; }
        public byte[] Data { get; internal set; }
        public string Text { get; internal set; }
        public string Error { get; internal set; }
        public Dictionary<string, string> Headers { get; internal set; } = new Dictionary<string, string>();
        public override string ToString() => Text;
    }

    public class RequestException : Exception
    {
        public RequestException(string message, bool isHttpError, bool isNetworkError, long statusCode, string response) : base(message)
        { IsHttpError = isHttpError; IsNetworkError = isNetworkError; StatusCode = statusCode; Response = response; }
        public bool IsHttpError { get; }
        public bool IsNetworkError { get; }
        public long StatusCode { get; }
        public string Response { get; }
        public string ServerMessage => Response;
    }

    public static class RestClient
    {
        static readonly HttpClient http = new HttpClient { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
        static Dictionary<string, string> defaultHeaders;
        static Runner runner;

        public static Dictionary<string, string> DefaultRequestHeaders { get => defaultHeaders ??= new Dictionary<string, string>(); set => defaultHeaders = value; }

        public static IPromise<T> Get<T>(string url) => Get<T>(new RequestHelper { Uri = url });
        public static IPromise<T> Get<T>(RequestHelper options) => Send<T>(options, "GET");
        public static IPromise<T> Post<T>(RequestHelper options) => Send<T>(options, "POST");
        public static IPromise<T> Put<T>(RequestHelper options) => Send<T>(options, "PUT");
        public static void Delete(RequestHelper options, Action<RequestException, ResponseHelper> callback)
        {
            options.Method = "DELETE";
            Request(options, callback);
        }

        static IPromise<T> Send<T>(RequestHelper options, string method)
        {
            var promise = new Promise<T>();
            options.Method = method;
            Request(options, (err, res) =>
            {
                if (err != null) { promise.Reject(err); return; }
                T body;
                try { body = typeof(T) == typeof(string) ? (T)(object)res.Text : JsonUtility.FromJson<T>(res.Text); }
                catch (Exception e) { promise.Reject(e); return; }
                promise.Resolve(body);
            });
            return promise;
        }

        // Sends the request off the main thread, retrying as asked, and calls back from a coroutine.
        public static void Request(RequestHelper options, Action<RequestException, ResponseHelper> callback)
        {
            if (runner == null)
            {
                var go = new GameObject("RestClient");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            runner.StartCoroutine(Run(options, callback));
        }

        static IEnumerator Run(RequestHelper options, Action<RequestException, ResponseHelper> callback)
        {
            for (int attempt = 0; ; attempt++)
            {
                var task = SendAsync(options);
                while (!task.IsCompleted) yield return null;
                var (err, res) = task.Result;
                if (err != null && attempt < options.Retries && !(err.IsHttpError && options.IgnoreHttpException))
                {
                    if (options.RetrySecondsDelay > 0) yield return new WaitForSecondsRealtime(options.RetrySecondsDelay);
                    continue;
                }
                if (err != null && err.IsHttpError && options.IgnoreHttpException) err = null;
                callback?.Invoke(err, res);
                yield break;
            }
        }

        static async Task<(RequestException, ResponseHelper)> SendAsync(RequestHelper o)
        {
            var url = o.Uri ?? "";
            var query = o.Params.Where(p => p.Value != null).Select(p => System.Uri.EscapeDataString(p.Key) + "=" + System.Uri.EscapeDataString(p.Value)).ToArray();
            if (query.Length > 0) url += (url.Contains("?") ? "&" : "?") + string.Join("&", query);
            var res = new ResponseHelper();
            try
            {
                var req = new HttpRequestMessage(new HttpMethod(o.Method ?? "GET"), url);
                string body = !string.IsNullOrEmpty(o.BodyString) ? o.BodyString : o.Body != null ? JsonUtility.ToJson(o.Body, false) : null;
                if (body != null)
                {
                    req.Content = new ByteArrayContent(Encoding.UTF8.GetBytes(body));
                    req.Content.Headers.TryAddWithoutValidation("Content-Type", o.ContentType);
                }
                var headers = new Dictionary<string, string>(DefaultRequestHeaders);
                foreach (var h in o.Headers) headers[h.Key] = h.Value;
                foreach (var h in headers)
                    if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var cts = o.Timeout.HasValue && o.Timeout.Value > 0 ? new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(o.Timeout.Value)) : new System.Threading.CancellationTokenSource();
                using var reply = await http.SendAsync(req, cts.Token).ConfigureAwait(false);
                res.StatusCode = (long)reply.StatusCode;
                res.Data = await reply.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                res.Text = Encoding.UTF8.GetString(res.Data);
                foreach (var h in reply.Headers.Concat(reply.Content.Headers)) res.Headers[h.Key] = string.Join(", ", h.Value);
                if (!reply.IsSuccessStatusCode)
                {
                    res.Error = "HTTP/1.1 " + res.StatusCode + " " + reply.ReasonPhrase;
                    return (new RequestException(res.Error, true, false, res.StatusCode, res.Text), res);
                }
                return (null, res);
            }
            catch (Exception e)
            {
                res.Error = e is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host";
                return (new RequestException(res.Error, false, true, 0, e.Message), res);
            }
        }

        class Runner : MonoBehaviour { }
    }
}
