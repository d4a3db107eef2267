// Stand-in for com.unity3d.player.UnityPlayer and the Android framework classes the code reaches through it (the activity, its package manager and signature, application info, Build.VERSION, connectivity): one phone on Wi-Fi, no VPN, the app signed with a fixed local key.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace AndroidStandIn
{
	[JavaClass("com.unity3d.player.UnityPlayer")]
	public class UnityPlayer
	{
		public static Activity currentActivity = new Activity();
	}

	[JavaClass("android.app.Activity")]
	public class Activity
	{
		public string getPackageName() => Application.identifier;
		public Activity getApplicationContext() => this;
		// The UI thread and Unity's are one here: the runnable runs at once.
		public void runOnUiThread(AndroidJavaRunnable r) => r?.Invoke();
		public ApplicationInfo getApplicationInfo() => new ApplicationInfo();
		public PackageManager getPackageManager() => new PackageManager();
		public object getSystemService(string name) => name == "connectivity" ? new ConnectivityManager() : null;
		public override string ToString() => "Activity(" + Application.identifier + ")";
	}

	[JavaClass("android.content.pm.ApplicationInfo")]
	public class ApplicationInfo
	{
		public const int FLAG_TEST_ONLY = 0x100;
		public int flags;
	}

	[JavaClass("android.content.pm.PackageManager")]
	public class PackageManager
	{
		public const int GET_SIGNATURES = 0x40;
		public PackageInfo getPackageInfo(string packageName, int flags) => new PackageInfo { packageName = packageName, signatures = new[] { new Signature(packageName) } };
	}

	[JavaClass("android.content.pm.PackageInfo")]
	public class PackageInfo
	{
		public string packageName;
		public Signature[] signatures;
	}

	// The signing certificate: fixed bytes made from the package name (SignatureMd5 gives its MD5 in the form the code compares).
	[JavaClass("android.content.pm.Signature")]
	public class Signature
	{
		readonly byte[] bytes;
		public Signature(string packageName) { bytes = SHA256.HashData(Encoding.UTF8.GetBytes("local-signing-key:" + packageName)); }
		public byte[] toByteArray() => (byte[])bytes.Clone();
		public static string SignatureMd5(string packageName) => BitConverter.ToString(MD5.HashData(new Signature(packageName).bytes)).Replace('-', ':');
	}

	[JavaClass("android.os.Build$VERSION")]
	public class BuildVersion
	{
		public static int SDK_INT = 29;
	}

	[JavaClass("android.net.ConnectivityManager")]
	public class ConnectivityManager
	{
		public const int TYPE_WIFI = 1, TYPE_VPN = 17;
		public static bool Vpn;
		public Network getActiveNetwork() => new Network();
		public NetworkCapabilities getNetworkCapabilities(Network n) => n == null ? null : new NetworkCapabilities();
		public NetworkInfo getNetworkInfo(int type) => type == TYPE_WIFI || (type == TYPE_VPN && Vpn) ? new NetworkInfo() : null;
	}

	[JavaClass("android.net.Network")]
	public class Network { }

	[JavaClass("android.net.NetworkCapabilities")]
	public class NetworkCapabilities
	{
		public const int TRANSPORT_WIFI = 1, TRANSPORT_VPN = 4;
		public bool hasTransport(int t) => t == TRANSPORT_WIFI || (t == TRANSPORT_VPN && ConnectivityManager.Vpn);
	}

	[JavaClass("android.net.NetworkInfo")]
	public class NetworkInfo
	{
		public bool isConnectedOrConnecting() => true;
	}
}
