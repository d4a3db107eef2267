/*
 * Verifies on an Android device, outside the editor, that the running app is intact and reports
 * the network setup it runs over. CheckSecurity takes the current Unity activity, compares an MD5
 * digest of the package's first signing certificate with an expected colon-separated string, then
 * probes system properties and /proc/cpuinfo for emulator traits, then asks a Java helper about
 * root. Each failed check is logged, recorded through Torvator.UBase.Instance.Usage, and ends with
 * Application.Quit. CheckIsProxyOrVpn reads the JVM proxy properties and the connectivity service,
 * skipping test-only builds.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace Telnoza.Game.SDK
{
  public class SecurityHelper
  {
    public static void CheckSecurity(string expectSignatureMd5)
    {
      if (!Platform.Android || Platform.Editor)
        return;
      // The expected string must match GetSignatureMD5Hash's format exactly, uppercase hex pairs
      // joined by colons, or every device fails here.
      if (!SecurityHelper.CheckAndroidSignature(new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity"), expectSignatureMd5))
      {
        Debug.Log((object) "signature error!");
        Application.Quit();
      }
      else
      {
        if (SecurityHelper.CheckEmulator())
        {
          Debug.Log((object) "emulator error!");
          Torvator.UBase.Instance.Usage.Record("pv_devEmulator");
          Application.Quit();
        }
        // Root is checked only once the signature has matched, and still runs after the emulator
        // branch calls Quit.
        if (!SecurityHelper.CheckRoot())
          return;
        Debug.Log((object) "root user error");
        Torvator.UBase.Instance.Usage.Record("pv_devRoot");
        Application.Quit();
      }
    }

    private static bool IsTestApk(AndroidJavaObject context)
    {
      AndroidJavaObject androidJavaObject1 = context.Call<AndroidJavaObject>("getApplicationInfo");
      if (androidJavaObject1 == null)
        return false;
      // ApplicationInfo.flags is a bit set, so the FLAG_TEST_ONLY bit is masked out rather than
      // compared for equality.
      int num = androidJavaObject1.Get<int>("flags");
      int androidJavaObject2 = (int) new AndroidJavaClass("android.content.pm.ApplicationInfo").GetStatic<int>("FLAG_TEST_ONLY");
      return (num & androidJavaObject2) != 0;
    }

    /// <summary>
    /// Runs a shell command through java.lang.Runtime and returns its stdout joined with no
    /// separators, an empty string if it printed nothing, or null if exec returned nothing.
    /// </summary>
    private static string Execute(string cmd)
    {
      AndroidJavaObject androidJavaObject = new AndroidJavaClass("java.lang.Runtime").CallStatic<AndroidJavaObject>("getRuntime").Call<AndroidJavaObject>("exec", new object[1]
      {
        (object) cmd
      });
      if (androidJavaObject != null)
      {
        AndroidJavaObject reader1 = androidJavaObject.Call<AndroidJavaObject>("getInputStream");
        AndroidJavaObject reader2 = new AndroidJavaObject("java.io.InputStreamReader", (object) reader1);
        AndroidJavaObject reader3 = new AndroidJavaObject("java.io.BufferedReader", (object) reader2);
        string output = "";
        while (true)
        {
          string str = reader3.Call<string>("readLine");
          // Reading stops at the end of the stream (null) and also at the first empty line, so any
          // output after a blank line is dropped.
          if (!string.IsNullOrEmpty(str))
            output += str;
          else
            break;
        }
        reader3.Call("close");
        return output;
      }
      return (string) null;
    }

    private static bool CheckAndroidSignature(AndroidJavaObject context, string expectMd5)
    {
      string signatureMd5Hash = SecurityHelper.GetSignatureMD5Hash(context);
      Log.LogWarning("Check signature MD5 " + signatureMd5Hash);
      // A null or empty digest counts as a mismatch, so a missing certificate never passes.
      if (!string.IsNullOrEmpty(signatureMd5Hash))
        return signatureMd5Hash == expectMd5;
      return false;
    }

    private static string GetSignatureMD5Hash(AndroidJavaObject context)
    {
      AndroidJavaClass androidJavaClass = new AndroidJavaClass("android.content.pm.PackageManager");
      string str = context.Call<string>("getPackageName", Array.Empty<object>());
      int androidJavaObject1 = (int) androidJavaClass.GetStatic<int>("GET_SIGNATURES");
      // GET_SIGNATURES makes PackageInfo carry the signing certificates; only the first one, at
      // index 0, is hashed.
      AndroidJavaObject[] androidJavaObject2 = context.Call<AndroidJavaObject>("getPackageManager").Call<AndroidJavaObject>("getPackageInfo", (object) str, (object) androidJavaObject1).Get<AndroidJavaObject[]>("signatures");
      if (androidJavaObject2 == null || androidJavaObject2.Length == 0)
        return (string) null;
      string md5Hash = SecurityHelper.GetMD5Hash(androidJavaObject2[0].Call<byte[]>("toByteArray"));
      if (md5Hash == null)
        return (string) null;
      string upper = md5Hash.ToUpper();
      StringBuilder stringBuilder = new StringBuilder();
      for (int index = 0; index < upper.Length; ++index)
      {
        // A colon goes before every even index except 0, so "ab12cd" becomes "AB:12:CD" and a full
        // 32-digit MD5 gives 16 pairs with 15 colons.
        if (index > 0 && index % 2 == 0)
          stringBuilder.Append(':');
        stringBuilder.Append(upper[index]);
      }
      return stringBuilder.ToString();
    }

    /// <summary>
    /// Returns the MD5 of the bytes as lowercase two-digit hex, or null if hashing throws.
    /// </summary>
    private static string GetMD5Hash(byte[] bytedata)
    {
      try
      {
        byte[] hash = new MD5CryptoServiceProvider().ComputeHash(bytedata);
        StringBuilder stringBuilder = new StringBuilder();
        for (int index = 0; index < hash.Length; ++index)
          stringBuilder.Append(hash[index].ToString("x2"));
        return stringBuilder.ToString();
      }
      catch (Exception)
      {
        return (string) null;
      }
    }

    private static string GetProp(string name)
    {
      return SecurityHelper.Execute("getprop " + name);
    }

    private static bool CheckEmulator()
    {
      // Each property is read through a separate getprop process, and a null result from Execute
      // simply fails the check.
      bool flag1 = SecurityHelper.GetProp("ro.kernel.qemu") == "1";
      string prop1 = SecurityHelper.GetProp("ro.product.model");
      bool flag2 = !string.IsNullOrEmpty(prop1) && prop1.ToLower().Contains("sdk");
      string prop2 = SecurityHelper.GetProp("ro.product.cpu.abi");
      bool flag3 = !string.IsNullOrEmpty(prop2) && prop2.ToLower().Contains("x86");
      string str = SecurityHelper.Execute("cat /proc/cpuinfo");
      // Both the cpuinfo text and the vendor words are compared in lowercase, so capitalisation in
      // the file does not matter.
      bool flag4 = !string.IsNullOrEmpty(str) && (str.ToLower().Contains("intel") || str.ToLower().Contains("amd"));
      Log.LogWarning("Check emulator QEMU: " + flag1.ToString() + ", model: " + prop1 + ", abi: " + prop2 + ", cpu: " + flag4.ToString());
      // Any single sign is enough, so an x86 ABI alone flags the device as an emulator.
      return flag1 || flag2 || flag3 || flag4;
    }

    public static bool CheckIsProxyOrVpn()
    {
      if (!Platform.Android || Platform.Editor)
        return false;
      AndroidJavaObject context =  new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
      bool flag1 = SecurityHelper.IsWifiProxy(context);
      bool flag2 = SecurityHelper.IsVPN(context);
      Log.LogWarning("Check proxy - wifi proxy: " + flag1.ToString() + ", VPN: " + flag2.ToString());
      // Returns false when neither a proxy nor a VPN is found, or when the build is test-only;
      // otherwise it records both flags before returning true.
      if (!flag1 && !flag2 || SecurityHelper.IsTestApk(context))
        return false;
      Dictionary<string, object> properties = new Dictionary<string, object>();
      properties.Add("wifi_proxy", (object) flag1);
      properties.Add("vpn", (object) flag2);
      properties.Add("test_build", (object) SecurityHelper.IsTestApk(context));
      Torvator.UBase.Instance.Usage.Record("pv_devProxy", (System.Collections.IDictionary) properties);
      return true;
    }

    private static bool IsWifiProxy(AndroidJavaObject context)
    {
      AndroidJavaClass androidJavaClass = new AndroidJavaClass("java.lang.System");
      string str1 = androidJavaClass.CallStatic<string>("getProperty", new object[1]{(object) "http.proxyHost"});
      string str2 = androidJavaClass.CallStatic<string>("getProperty", new object[1]{(object) "http.proxyPort"});
      // Both host and port must be non-empty, and the context argument is not used for this check.
      if (!string.IsNullOrEmpty(str1))
        return !string.IsNullOrEmpty(str2);
      return false;
    }

    private static bool IsVPN(AndroidJavaObject context)
    {
      AndroidJavaObject androidJavaObject1 = context.Call<AndroidJavaObject>("getSystemService", new object[1]{(object) "connectivity"});
      if (androidJavaObject1 == null)
        return false;
      int androidJavaObject2 = (int) new AndroidJavaClass("android.os.Build$VERSION").GetStatic<int>("SDK_INT");
      // From API 23 the VPN check looks at the transports of the active network, so an idle VPN
      // that is not active is not counted.
      if (androidJavaObject2 >= 23)
      {
        AndroidJavaObject androidJavaObject3 = androidJavaObject1.Call<AndroidJavaObject>("getActiveNetwork");
        if (androidJavaObject3 == null)
          return false;
        AndroidJavaObject androidJavaObject4 = androidJavaObject1.Call<AndroidJavaObject>("getNetworkCapabilities", new object[1]
        {
          (object) androidJavaObject3
        });
        if (androidJavaObject4 == null)
          return false;
        int androidJavaObject5 = (int) new AndroidJavaClass("android.net.NetworkCapabilities").GetStatic<int>("TRANSPORT_VPN");
        return androidJavaObject4.Call<bool>("hasTransport", new object[1]
        {
          (object) androidJavaObject5
        });
      }
      // Below API 21 there is no VPN check, so the result is false. API 21 and 22 use the older
      // TYPE_VPN network info.
      if (androidJavaObject2 < 21)
        return false;
      int androidJavaObject6 = (int) new AndroidJavaClass("android.net.ConnectivityManager").GetStatic<int>("TYPE_VPN");
      AndroidJavaObject androidJavaObject7 = androidJavaObject1.Call<AndroidJavaObject>("getNetworkInfo", new object[1]
      {
        (object) androidJavaObject6
      });
      if (androidJavaObject7 != null)
        return androidJavaObject7.Call<bool>("isConnectedOrConnecting", Array.Empty<object>());
      return false;
    }

    private static bool CheckRoot()
    {
      return new AndroidJavaClass("com.welvaria.util.RootCheckUtil").CallStatic<bool>("isRoot", Array.Empty<object>());
    }
  }
}
