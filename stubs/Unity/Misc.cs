// Stand-in for UnityEngine Debug, Application, Screen, Input, PlayerPrefs, JsonUtility, IMGUI/Gizmos and attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public enum LogType { Error, Assert, Warning, Log, Exception }

	public static class Debug
	{
		internal static Action<string, LogType> Sink = (s, t) => Console.WriteLine(s);
		static readonly Dictionary<string, int> s_Seen = new Dictionary<string, int>();
		/// <summary>
		/// Unlike Unity, which prints every call, errors and exceptions with the same key are
		/// printed only three times here. Later repeats still reach logMessageReceived, and its
		/// stack trace argument is always empty, where Unity passes the stack trace.
		/// </summary>
		static void Write(LogType type, object message)
		{
			// an error repeated (every frame) is printed three times, then hidden; the key is cheap, the stack trace is not
			int n = 0;
			if (type == LogType.Exception || type == LogType.Error)
			{
				var key = message is Exception e ? e.GetType() + e.Message + e.TargetSite + e.InnerException?.Message + e.InnerException?.TargetSite : type + ": " + message;
				s_Seen.TryGetValue(key, out n); s_Seen[key] = ++n;
			}
			var s = message == null ? "Null" : message is string str ? str : n > 3 ? message.ToString() : message is Exception ex ? ExceptionText(ex) : Convert.ToString(message, CultureInfo.InvariantCulture);
			var line = type == LogType.Log || type == LogType.Exception ? s : type + ": " + s;
			if (n == 3) line += "\n  (this repeats; further identical messages are hidden)";
			if (n <= 3) Sink?.Invoke(line, type);
			Application.RaiseLog(s, "", type);
		}
		// Unity's console form: "NullReferenceException: message" and the top of the stack.
		static string ExceptionText(Exception e)
		{
			var st = (e.StackTrace ?? "").Split('\n').Select(l => l.TrimEnd()).Where(l => l.Length > 0 && !l.Contains(" System.Reflection.") && !l.Contains(" UnityEngine.StandIn.") && !l.Contains(" InvokeStub_")).Take(8);
			var text = e.GetType().Name + ": " + e.Message + string.Concat(st.Select(l => "\n  " + l.Trim()));
			return e.InnerException == null || e is AggregateException ? text : text + "\n  ---> " + ExceptionText(e.InnerException).Replace("\n", "\n  ");
		}
		public static bool isDebugBuild => true;
		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception);
		public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception);
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static bool s_Quit;
		internal static string s_PersistentDataPath;
		internal static string s_DataPath;
		public static event Action<string, string, LogType> logMessageReceived;
		public static event Action quitting;
		public static event Action<bool> focusChanged;
		internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
		internal static string Root => s_DataPath ?? Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		public static string dataPath => Root;
		public static string streamingAssetsPath => Path.Combine(Root, "StreamingAssets");
		public static string persistentDataPath
		{
			get
			{
				var p = s_PersistentDataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Path.GetTempPath(), "unity-standin-persistent");
				Directory.CreateDirectory(p);
				return p;
			}
		}
		public static string temporaryCachePath => Path.GetTempPath();
		/// <summary>
		/// The platform, isEditor and isMobilePlatform values are fixed here, whereas Unity reports
		/// the platform the game actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isMobilePlatform => true;
		public static bool isPlaying => true;
		public static bool isFocused { get; internal set; } = true;
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version { get; internal set; } = "1.0.0";
		public static string identifier { get; internal set; } = "com.example.game";
		public static string productName { get; internal set; } = "Game";
		public static string companyName { get; internal set; } = "Company";
		public static string unityVersion => "2019.4.0f1";
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		/// <summary>
		/// Only prints the URL to the console, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("[Application.OpenURL] " + url);
		// The player loop sees the flag, sends OnApplicationQuit, raises quitting and ends.
		public static void Quit() { if (s_Quit) return; Console.WriteLine("[Application.Quit]"); s_Quit = true; }
		internal static void RaiseQuitting() => quitting?.Invoke();
		public static void Quit(int exitCode) => Quit();
		internal static void RaiseFocus(bool f) { isFocused = f; focusChanged?.Invoke(f); }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1080;
		public static int height { get; internal set; } = 1920;
		public static float dpi { get; internal set; } = 420f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool fullScreen { get; set; } = true;
		/// <summary>
		/// Always the full screen here, whereas Unity leaves out notches and other cut-outs on
		/// devices that have them.
		/// </summary>
		public static Rect safeArea => new Rect(0, 0, width, height);
		/// <summary>
		/// The fullscreen argument is ignored here, unlike Unity, which also applies the fullscreen
		/// mode.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}
	public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift = 304, LeftControl = 306, Menu = 319, Mouse0 = 323, Mouse1, Mouse2, BackQuote = 96
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Input state is written by the player (play/) each frame; everything is idle by default.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>(), s_Keys = new HashSet<KeyCode>();
		internal static readonly HashSet<string> s_ButtonsDown = new HashSet<string>();
		internal static readonly bool[] s_Mouse = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];
		internal static readonly List<Touch> s_Touches = new List<Touch>();
		public static Vector3 mousePosition { get; internal set; }
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool anyKey => s_Keys.Count > 0 || s_Mouse.Any(b => b);
		public static bool anyKeyDown => s_KeysDown.Count > 0 || s_MouseDown.Any(b => b);
		public static int touchCount => s_Touches.Count;
		public static Touch[] touches => s_Touches.ToArray();
		public static Touch GetTouch(int index) => s_Touches[index];
		public static bool GetKeyDown(KeyCode key) => s_KeysDown.Contains(key);
		public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
		/// <summary>
		/// Always false here, as GetAxis is always 0, whereas Unity reports key releases and axis
		/// values from real input.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetButtonDown(string buttonName) => s_ButtonsDown.Contains(buttonName);
		public static bool GetMouseButton(int button) => button >= 0 && button < 3 && s_Mouse[button];
		public static bool GetMouseButtonDown(int button) => button >= 0 && button < 3 && s_MouseDown[button];
		public static bool GetMouseButtonUp(int button) => button >= 0 && button < 3 && s_MouseUp[button];
		public static float GetAxis(string axisName) => 0f;
		internal static void EndFrame() { s_KeysDown.Clear(); s_ButtonsDown.Clear(); Array.Clear(s_MouseDown, 0, 3); Array.Clear(s_MouseUp, 0, 3); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Data;
		static string s_File;
		static Dictionary<string, object> Data
		{
			get
			{
				var f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (s_Data != null && f == s_File) return s_Data;
				s_File = f; s_Data = new Dictionary<string, object>();
				try
				{
					if (File.Exists(f))
						foreach (var p in JObject.Parse(File.ReadAllText(f)).Properties())
							s_Data[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value : p.Value.Type == JTokenType.Float ? (object)(float)p.Value : (string)p.Value;
				}
				catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
				return s_Data;
			}
		}
		/// <summary>
		/// Every Set here rewrites the whole file at once, whereas Unity keeps changes in memory
		/// and writes them on Save or at quit.
		/// </summary>
		static void Put(string key, object v) { Data[key] = v; Save(); }
		public static void SetInt(string key, int value) => Put(key, value);
		public static void SetFloat(string key, float value) => Put(key, value);
		public static void SetString(string key, string value) => Put(key, value ?? "");
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Data.ContainsKey(key);
		public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void Save()
		{
			var d = Data;
			try { File.WriteAllText(s_File, JsonConvert.SerializeObject(d, Formatting.Indented)); }
			catch (Exception e) { Debug.LogWarning("PlayerPrefs: " + e.Message); }
		}
	}

	public static class JsonUtility
	{
		// Unity's rules: public fields and [SerializeField] non-public fields, no properties, [NonSerialized] skipped.
		sealed class UnityContract : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				var l = new List<MemberInfo>();
				for (var t = objectType; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.Name.Contains("<")) l.Add(f);
				return l;
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				var p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				return p;
			}
			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				var c = base.CreateObjectContract(objectType);
				if (c.DefaultCreator == null && !objectType.IsAbstract && !objectType.IsInterface) c.DefaultCreator = () => System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(objectType);
				return c;
			}
		}
		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityContract(), ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
			ObjectCreationHandling = ObjectCreationHandling.Replace, NullValueHandling = NullValueHandling.Include,
			Culture = CultureInfo.InvariantCulture,
		};
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type) => string.IsNullOrEmpty(json) ? (type.IsValueType ? Activator.CreateInstance(type) : null) : JsonConvert.DeserializeObject(json, type, s_Settings);
		public static void FromJsonOverwrite(string json, object objectToOverwrite) { if (!string.IsNullOrEmpty(json) && objectToOverwrite != null) JsonConvert.PopulateObject(json, objectToOverwrite, s_Settings); }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class GUIStyleState { public Color textColor { get; set; } = Color.black; public Texture2D background { get; set; } }
	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { normal = other.normal; alignment = other.alignment; fontSize = other.fontSize; } }
	}
	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		/// <summary>
		/// Draws nothing here, and Button never reports a click; the same goes for Gizmos, unlike
		/// Unity, which draws them.
		/// </summary>
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static bool Button(Rect position, string text) => false;
	}
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteAlways : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } public string fileName { get; set; } public int order { get; set; } }
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } public ContextMenu(string itemName, bool isValidateFunction) { } }
	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)] public abstract class PropertyAttribute : Attribute { public int order { get; set; } }
	public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	public sealed class SpaceAttribute : PropertyAttribute { public readonly float height; public SpaceAttribute() { height = 8; } public SpaceAttribute(float height) { this.height = height; } }
	public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
}

namespace UnityEngine.Serialization
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class FormerlySerializedAsAttribute : Attribute
	{
		public string oldName { get; }
		public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
	}
}
