// Stand-in for UnityEngine.Networking (UnityWebRequest) and legacy WWW, handed on to System.Net.Http.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	internal static class Http
	{
		internal static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal static async Task<(long code, byte[] body, string error)> Send(string method, string url, byte[] body, string contentType, Dictionary<string, string> headers, int timeout)
		{
			try
			{
				if (Uri.TryCreate(url, UriKind.Absolute, out var u) && u.IsFile) // as Unity's UnityWebRequest/WWW, file:// reads the file
					return System.IO.File.Exists(u.LocalPath) ? (200, await System.IO.File.ReadAllBytesAsync(u.LocalPath).ConfigureAwait(false), null) : (404, null, "HTTP/1.1 404 Not Found");
				using var req = new HttpRequestMessage(new HttpMethod(method), url);
				if (body != null) { req.Content = new ByteArrayContent(body); if (contentType != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType); }
				if (headers != null) foreach (var h in headers) if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
				// A timeout of zero or less gives a 30-second limit here, whereas Unity treats
				// zero as no timeout. The shared client's own 30-second timeout also caps every
				// request.
				using var cts = new System.Threading.CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : TimeSpan.FromSeconds(30));
				using var resp = await Client.SendAsync(req, cts.Token).ConfigureAwait(false);
				var bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
				return ((long)resp.StatusCode, bytes, resp.IsSuccessStatusCode ? null : "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase);
			}
			catch (Exception e) { return (0, null, e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host"); }
		}
	}

	public class DownloadHandler : IDisposable
	{
		internal byte[] m_Data;
		public byte[] data => m_Data;
		public string text => m_Data == null ? null : Encoding.UTF8.GetString(m_Data);
		public bool isDone { get; internal set; }
		public void Dispose() { }
	}
	public class DownloadHandlerBuffer : DownloadHandler { }
	public class DownloadHandlerTexture : DownloadHandler
	{
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(m_Data); return t; } }
		public static Texture2D GetContent(UnityWebRequest www) => (www?.downloadHandler as DownloadHandlerTexture)?.texture ?? new Texture2D(2, 2);
	}
	public static class UnityWebRequestTexture
	{
		public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(), null);
	}
	public class UploadHandler : IDisposable { internal byte[] m_Data; public byte[] data => m_Data; public string contentType { get; set; } public void Dispose() { } }
	public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { m_Data = data; } }

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
		internal override void Poll() => webRequest?.Poll();
	}

	public class UnityWebRequest : IDisposable
	{
		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
		public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
		readonly Dictionary<string, string> m_Headers = new Dictionary<string, string>();
		Task<(long code, byte[] body, string error)> m_Task;
		UnityWebRequestAsyncOperation m_Op;
		public string url { get; set; }
		public string method { get; set; } = "GET";
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public Result result { get; private set; }
		public bool isDone { get { Poll(); return result != Result.InProgress; } }
		public bool isNetworkError => result == Result.ConnectionError;
		public bool isHttpError => result == Result.ProtocolError;
		/// <summary>
		/// Progress jumps from 0 to 1 on completion in this stub, while Unity reports the fraction
		/// received so far.
		/// </summary>
		public float downloadProgress => isDone ? 1f : 0f;

		public UnityWebRequest() { }
		public UnityWebRequest(string url) { this.url = url; }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }
		public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null);
		public static UnityWebRequest Post(string uri, string postData) => new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(postData ?? "")) { contentType = "application/x-www-form-urlencoded" });
		public void SetRequestHeader(string name, string value) => m_Headers[name] = value;
		/// <summary>
		/// Always null in this stub; Unity returns the named header of the response.
		/// </summary>
		public string GetResponseHeader(string name) => null;
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (m_Op != null) return m_Op;
			m_Op = new UnityWebRequestAsyncOperation { webRequest = this };
			m_Task = Http.Send(method, url, uploadHandler?.data, uploadHandler?.contentType, m_Headers, timeout);
			return m_Op;
		}
		internal void Poll()
		{
			if (m_Task == null || result != Result.InProgress || !m_Task.IsCompleted) return;
			var (code, body, err) = m_Task.Result;
			responseCode = code; error = err;
			if (downloadHandler != null) { downloadHandler.m_Data = body; downloadHandler.isDone = true; }
			result = err == null ? Result.Success : code == 0 ? Result.ConnectionError : Result.ProtocolError;
			m_Op.Complete();
		}
		/// <summary>
		/// Empty in this stub, so the request keeps running; Unity's Abort cancels it.
		/// </summary>
		public void Abort() { }
		public void Dispose() { }
	}
}

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly Task<(long code, byte[] body, string error)> m_Task;
		public WWW(string url) { this.url = url; m_Task = Networking.Http.Send("GET", url, null, null, null, 0); }
		public WWW(string url, byte[] postData) { this.url = url; m_Task = Networking.Http.Send("POST", url, postData, "application/x-www-form-urlencoded", null, 0); }
		public string url { get; }
		public bool isDone => m_Task.IsCompleted;
		public override bool keepWaiting => !m_Task.IsCompleted;
		public byte[] bytes => isDone ? m_Task.Result.body ?? new byte[0] : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public string error => isDone ? m_Task.Result.error : null;
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public float progress => isDone ? 1f : 0f;
		public void Dispose() { }
		public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
		public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");
	}
}
