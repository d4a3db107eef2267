// Stand-in for the ad network on the Java side (com.cootek.business.ad.CTAdManager, com.cootek.business.func.carrack.UnityAdHelper, com.hanbridge.ads.NativeAdsHelper): a space has an ad only after a load for it succeeded (LoadSeconds later, when Fill), and showing it uses it up; a video or interstitial "plays" for PlaySeconds of unscaled time and reports onShown, then onReward (rewarded only) and onClose through the listener proxy; banners and native ads report onShown; icon ads offer a few local apps.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.StandIn;

namespace AndroidStandIn
{
	[JavaClass("com.cootek.business.ad.CTAdManager")]
	public class CTAdManager
	{
		public static bool Fill = true;                 // false: no ad anywhere (loads fail, shows report onShowFailed(2))
		public static float LoadSeconds = 0.2f, PlaySeconds = 1f;
		public static bool WatchToEnd = true;           // false: the user closes a video before its end (no onReward)
		public static readonly List<string> Events = new List<string>();   // "rewarded 101 onReward", … in the order reported
		static readonly CTAdManager s_Instance = new CTAdManager();
		static readonly HashSet<int> s_Loaded = new HashSet<int>();   // the spaces holding an ad not shown yet
		public static CTAdManager getInstance() => s_Instance;
		internal static bool hasCacheFor(int adSpace) => Fill && s_Loaded.Contains(adSpace);
		internal static bool Use(int adSpace) => Fill && s_Loaded.Remove(adSpace);

		public bool hasCache(int adSpace) => hasCacheFor(adSpace);
		public void loadInterstitialAd(int adSpace, AndroidJavaProxy listener) => Player.After(LoadSeconds, () =>
		{
			if (Fill) s_Loaded.Add(adSpace);
			Report(listener, "load", adSpace, Fill ? "onSuccess" : "onFailed");
		});
		public void showRewardedVideoAd(int adSpace, AndroidJavaProxy listener) => Play("rewarded", adSpace, listener);
		public void showInterstitialAd(int adSpace, AndroidJavaProxy listener) => Play("interstitial", adSpace, listener);

		static void Play(string kind, int adSpace, AndroidJavaProxy listener)
		{
			if (!Use(adSpace)) { Debug.Log("[Ad] " + kind + " " + adSpace + ": nothing to show"); Player.After(0f, () => Report(listener, kind, adSpace, "onShowFailed", 2)); return; }
			Debug.Log("[Ad] " + kind + " " + adSpace + ": playing for " + PlaySeconds + " s");
			Player.After(0f, () => Report(listener, kind, adSpace, "onShown"));
			Player.After(PlaySeconds, () =>
			{
				if (kind == "rewarded" && WatchToEnd) Report(listener, kind, adSpace, "onReward");
				Report(listener, kind, adSpace, "onClose");
			});
		}

		// Calls the proxy as the JVM would (an ad SDK without a listener just skips it).
		internal static void Report(AndroidJavaProxy listener, string kind, int adSpace, string method, params object[] args)
		{
			Events.Add(kind + " " + adSpace + " " + method);
			listener?.Invoke(method, args);
		}
	}

	// Banner and native template ads drawn over the game by the Java side: kept as showing, onShown reported next frame.
	[JavaClass("com.cootek.business.func.carrack.UnityAdHelper")]
	public class UnityAdHelper
	{
		public static int Banner = -1, Native = -1;     // the space showing, -1 none
		public static void showBannerAd(int adSpace, object activity, int type, int gravity, AndroidJavaProxy listener) => Show("banner", Banner = adSpace, listener);
		public static void removeBannerAd(object activity) { if (Banner >= 0) Debug.Log("[Ad] banner removed"); Banner = -1; }
		public static void showNativeAd(int adSpace, object activity, int left, int top, int width, int height, string style, AndroidJavaProxy listener) => Show("native " + style, Native = adSpace, listener);
		public static void removeNativeAd(object activity) { if (Native >= 0) Debug.Log("[Ad] native removed"); Native = -1; }
		static void Show(string kind, int adSpace, AndroidJavaProxy listener)
		{
			if (!CTAdManager.Use(adSpace)) { Player.After(0f, () => CTAdManager.Report(listener, kind, adSpace, "onShowFailed", 2)); return; }
			Debug.Log("[Ad] " + kind + " " + adSpace + ": shown");
			Player.After(0f, () => CTAdManager.Report(listener, kind, adSpace, "onShown"));
		}
	}

	// Icon ads ("zhuiguang" app offers). An offer is an app to install (mediaType 0) or one on the phone to open (1);
	// clicking an install offer installs it. Offers(adSpace) makes each space's list; tests may replace it.
	[JavaClass("com.hanbridge.ads.NativeAdsHelper")]
	public class NativeAdsHelper
	{
		public class IconAdItem
		{
			public int id;
			public string title;
			public string packageName;
			public int mediaType;
			public string iconUrl = "";
			[JsonIgnore] public string gifUrl = "";
			public override string ToString() => packageName;
		}

		public static Func<int, List<IconAdItem>> Offers = adSpace => new List<IconAdItem>
		{
			new IconAdItem { id = adSpace * 10 + 1, title = "Offer App " + adSpace + "A", packageName = "com.offers.app" + adSpace + "a", mediaType = 0 },
			new IconAdItem { id = adSpace * 10 + 2, title = "Offer App " + adSpace + "B", packageName = "com.offers.app" + adSpace + "b", mediaType = 1 },
			new IconAdItem { id = adSpace * 10 + 3, title = "Offer App " + adSpace + "C", packageName = "com.offers.app" + adSpace + "c", mediaType = 0 },
		};
		public static readonly HashSet<string> Installed = new HashSet<string>();
		static readonly Dictionary<int, IconAdItem> s_Icons = new Dictionary<int, IconAdItem>();
		static readonly Dictionary<int, List<IconAdItem>> s_Lists = new Dictionary<int, List<IconAdItem>>();

		static List<IconAdItem> Make(int adSpace)
		{
			var list = Offers(adSpace) ?? new List<IconAdItem>();
			foreach (var i in list) if (i.mediaType != 0) Installed.Add(i.packageName);
			return list;
		}
		static IconAdItem Icon(int adSpace) => s_Icons.TryGetValue(adSpace, out var i) ? i : null;
		static void Fetched(int adSpace, AndroidJavaProxy cb, object ad) =>
			Player.After(CTAdManager.LoadSeconds, () => CTAdManager.Report(cb, "icon", adSpace, CTAdManager.Fill && ad != null ? "onSuccess" : "onFailed", CTAdManager.Fill && ad != null ? new[] { ad } : new object[0]));

		public void fetchIconAdByNet(int adSpace, AndroidJavaProxy cb) => fetchIconAdByNetNoImpression(adSpace, cb);
		public void fetchIconAdByNetNoImpression(int adSpace, AndroidJavaProxy cb)
		{
			var ad = Make(adSpace).FirstOrDefault();
			if (ad != null && CTAdManager.Fill) s_Icons[adSpace] = ad;
			Fetched(adSpace, cb, ad);
		}
		public string getIconAdTitle(int adSpace) => Icon(adSpace)?.title;
		public string getIconAdGifUrl(int adSpace) => Icon(adSpace)?.gifUrl;
		public string getIconAdIconUrl(int adSpace) => Icon(adSpace)?.iconUrl;
		public string getIconAdPackageName(int adSpace) => Icon(adSpace)?.packageName;
		public int getIconAdMediaType(int adSpace) => Icon(adSpace)?.mediaType ?? 0;
		public void clickIconAd(int adSpace, object activity) => Click(Icon(adSpace));
		public void recordIconAdImpression(int adSpace) => CTAdManager.Events.Add("icon " + adSpace + " impression");
		public void destroyIconAd(int adSpace) => s_Icons.Remove(adSpace);
		public bool isAppInstalled(string packageName) => packageName != null && Installed.Contains(packageName);

		public void requestIconAdList(int adSpace, AndroidJavaProxy cb)
		{
			var list = Make(adSpace);
			if (CTAdManager.Fill) s_Lists[adSpace] = list;
			Fetched(adSpace, cb, list.Count > 0 ? new JavaArrayList(list) : null);
		}
		// The list loaded for this space, as the JSON array the code parses; null before a load.
		public string fetchIconAdList(int adSpace) => s_Lists.TryGetValue(adSpace, out var l) ? JsonConvert.SerializeObject(l) : null;
		public void destroyIconAdList() => s_Lists.Clear();
		public void clickIconAdListItemById(int adSpace, int id, object activity) => Click(s_Lists.TryGetValue(adSpace, out var l) ? l.FirstOrDefault(i => i.id == id) : null);
		public void recordIconAdListItemImpression(int adSpace, int id) => CTAdManager.Events.Add("icon " + adSpace + " impression " + id);

		static void Click(IconAdItem item)
		{
			if (item == null) return;
			if (item.mediaType == 0) Installed.Add(item.packageName);
			Debug.Log("[Ad] icon offer " + item.packageName + ": " + (item.mediaType == 0 ? "installed" : "opened"));
		}
	}
}
