// Stand-in for the UBase core SDK on the Java side (com.cootek.business.BBaseCore and its modules: usage, carrack, ezalter A/B tests; com.hanbridge.union.BBaseHelper; the AndroidUtil and RootCheckUtil helpers): a local token kept in PlayerPrefs, flags kept, analytics printed and kept, A/B answers from defaults.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

namespace AndroidStandIn
{
	[JavaClass("com.cootek.business.BBaseCore")]
	public class BBaseCore
	{
		const string TokenKey = "bbase_token";
		public static bool DebugMode;
		public static string ChannelCode = "local";
		public static BBaseModules modules() => BBaseModules.Instance;
		// The device's token, made once on first use (as the SDK's activation would) and kept with the app's data.
		public static string getToken()
		{
			var t = PlayerPrefs.GetString(TokenKey, "");
			if (string.IsNullOrEmpty(t)) PlayerPrefs.SetString(TokenKey, t = Guid.NewGuid().ToString("N"));
			return t;
		}
		public static void setToken(string token) { PlayerPrefs.SetString(TokenKey, token ?? ""); Debug.Log("[BBase] token set"); }
		public static string getChannelCode() => ChannelCode;
		public static bool isDebug() => DebugMode;
	}

	// The object BBaseCore.modules() returns (its module getters are static, as the code calls them); the Java name of it and of usage/ezalter is not in the code, so they go by their C# names.
	public class BBaseModules
	{
		internal static readonly BBaseModules Instance = new BBaseModules();
		public static UsageManager usage() => UsageManager.Instance;
		public static CarrackManager carrack() => CarrackManager.Instance;
		public static EzalterManager ezalter() => EzalterManager.Instance;
	}

	// Analytics: each record is printed as one line and kept in Records (path, then its values).
	public class UsageManager
	{
		internal static readonly UsageManager Instance = new UsageManager();
		public static readonly List<string> Records = new List<string>();
		public static int Sent;
		static void Add(params object[] parts)
		{
			var line = string.Join(" ", parts.Where(p => p != null));
			lock (Records) Records.Add(line);
			Debug.Log("[Usage] " + line);
		}
		public void record(string path) => Add(path);
		public void record(string path, JavaHashMap values) => Add(path, values);
		public void record(string path, string value) => Add(path, value);
		public void recordByType(string type, string path, JavaHashMap values) => Add(type, path, values);
		public void recordByType(string type, string path, string value) => Add(type, path, value);
		public void recordForRainbow(string path, JavaHashMap values) => Add("rainbow", path, values);
		public void recordADFeaturePv(int adSpace) => Add("ad_feature_pv", adSpace);
		public void recordADFeaturePv(int adSpace, JavaHashMap values) => Add("ad_feature_pv", adSpace, values);
		public void recordADShouldShow(int adSpace, string eventId) => Add("ad_should_show", adSpace, eventId);
		public void recordADShouldShow(int adSpace, JavaHashMap values, string eventId) => Add("ad_should_show", adSpace, values, eventId);
		public void recordADShouldShowUnique(int adSpace, string eventId) => Add("ad_should_show_unique", adSpace, eventId);
		public void recordADShouldShowUnique(int adSpace, JavaHashMap values, string eventId) => Add("ad_should_show_unique", adSpace, values, eventId);
		public void recordADShown(int adSpace, string eventId, string placementId) => Add("ad_shown", adSpace, eventId, placementId);
		public void recordADShown(int adSpace, JavaHashMap values, string eventId, string placementId) => Add("ad_shown", adSpace, values, eventId, placementId);
		public void recordADShownUnique(int adSpace, string eventId, string placementId) => Add("ad_shown_unique", adSpace, eventId, placementId);
		public void recordADShownUnique(int adSpace, JavaHashMap values, string eventId, string placementId) => Add("ad_shown_unique", adSpace, values, eventId, placementId);
		public void recordADLoadFail(int adSpace, string eventId) => Add("ad_load_fail", adSpace, eventId);
		public void recordADLoadFail(int adSpace, JavaHashMap values, string eventId) => Add("ad_load_fail", adSpace, values, eventId);
		public void recordADClose(int adSpace, string eventId, string placementId) => Add("ad_close", adSpace, eventId, placementId);
		public void recordADClose(int adSpace, JavaHashMap values, string eventId, string placementId) => Add("ad_close", adSpace, values, eventId, placementId);
		public void recordADClick(int adSpace, string eventId, string placementId) => Add("ad_click", adSpace, eventId, placementId);
		public void recordADClick(int adSpace, JavaHashMap values, string eventId, string placementId) => Add("ad_click", adSpace, values, eventId, placementId);
		public void send() { lock (Records) Sent = Records.Count; }
	}

	// The ad-material manager: template sizes kept, SSP reports printed.
	[JavaClass("com.cootek.business.func.carrack.CarrackManager")]
	public class CarrackManager
	{
		internal static readonly CarrackManager Instance = new CarrackManager();
		public static readonly Dictionary<int, float> TemplateWidths = new Dictionary<int, float>();
		public void setTemplateSize(int adSpace, float width) => TemplateWidths[adSpace] = width;
		public void sendSSPEd(int sspId, int adSpace, string placementId) => Debug.Log("[Carrack] ssp shown " + adSpace + " ssp " + sspId + " " + placementId);
		public void sendSSPClick(int sspId, int adSpace, string placementId) => Debug.Log("[Carrack] ssp click " + adSpace + " ssp " + sspId + " " + placementId);
	}

	// A/B tests: in no experiment unless Experiments says so; parameters from Params, else the caller's default.
	public class EzalterManager
	{
		internal static readonly EzalterManager Instance = new EzalterManager();
		public static readonly HashSet<string> Experiments = new HashSet<string>();
		public static readonly Dictionary<string, string> Params = new Dictionary<string, string>();
		public static readonly List<string> Diversions = new List<string>();
		public bool belongsToExperiment(string name) => name != null && Experiments.Contains(name);
		public string getExperimentMark() => string.Join(",", Experiments);
		public bool getParamBoolValue(string name, bool def) => name != null && Params.TryGetValue(name, out var v) && bool.TryParse(v, out var b) ? b : def;
		public string getParamStringValue(string name, string def) => name != null && Params.TryGetValue(name, out var v) ? v : def;
		public void triggerDiversion(string diversion) { Diversions.Add(diversion); Debug.Log("[ABTest] diversion " + diversion); }
	}

	[JavaClass("com.hanbridge.union.BBaseHelper")]
	public class BBaseHelper
	{
		public static bool GdprAccepted, SplashEnabled = true;
		public static readonly List<string> Mails = new List<string>();
		public static void setDebug(bool debug) => BBaseCore.DebugMode = debug;
		public static void acceptGdpr() { if (!GdprAccepted) Debug.Log("[BBase] GDPR accepted"); GdprAccepted = true; }
		public static void enableSplash(bool enable) => SplashEnabled = enable;
		public static void emailFeedBack(object activity, string email, string appName) => Mail(email, appName + " feedback", "");
		public static void emailFeedBack(object activity, string email, string subject, string body) => Mail(email, subject, body);
		static void Mail(string to, string subject, string body) { Mails.Add(to + "\n" + subject + "\n" + body); Debug.Log("[Mail] to " + to + ": " + subject + (string.IsNullOrEmpty(body) ? "" : " (" + body.Length + " chars)")); }
		// The user grants what the app asks for, a moment later.
		public static void requestPermission(object activity, AndroidJavaProxy callback)
		{
			if (callback == null) return;
			var wanted = callback.Invoke("permissions", new object[0]);
			Debug.Log("[BBase] permissions granted: " + wanted);
			Player.After(0.2f, () => callback.Invoke("onGranted", new object[] { wanted }));
		}
		// Of the candidate spaces, the first holding an ad, else the first (priority and eCPM agree here).
		public static int getHighestPriorityMaterialSpace(JavaArrayList candidates) => First(candidates);
		public static int getHighestEcpmMaterialSpace(JavaArrayList candidates) => First(candidates);
		static int First(JavaArrayList l)
		{
			foreach (var o in l?.items ?? new List<object>()) { int s = Convert.ToInt32(o is IJavaBoxed b ? b.Boxed : o); if (CTAdManager.hasCacheFor(s)) return s; }
			return l != null && l.items.Count > 0 ? Convert.ToInt32(l.items[0] is IJavaBoxed b0 ? b0.Boxed : l.items[0]) : -1;
		}
	}

	[JavaClass("com.hanbridge.util.AndroidUtil")]
	public class HanbridgeAndroidUtil
	{
		public static string getAppNativeVersion(object activity) => Application.version;
	}

	[JavaClass("com.welvaria.util.AndroidUtil")]
	public class WelvariaAndroidUtil
	{
		public static string getAppName(object activity) => Application.productName;
	}

	[JavaClass("com.welvaria.util.RootCheckUtil")]
	public class RootCheckUtil
	{
		public static bool Rooted;
		public static bool isRoot() => Rooted;
	}
}
