// Stand-in for the Unity player and its player loop: messages found by reflection, coroutines, Invoke, deferred Destroy, scene activation, the game clock, and the input the player's commands give (screen, tap, drag, type, key, wait, pause, resume, console, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: InternalsVisibleTo("play")]
[assembly: InternalsVisibleTo("Game.Tests")]

namespace UnityEngine.StandIn
{
	public static class Player
	{
		/// <summary>
		/// Every Frame moves the clock on by this fixed 1/30 s step, however long the frame really
		/// took. In Unity, deltaTime is the measured length of the previous frame.
		/// </summary>
		public const float FrameTime = 1f / 30f;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly List<MonoBehaviour> s_Live = new List<MonoBehaviour>();   // awoken behaviours, in wake order
		static readonly List<Coroutine> s_Routines = new List<Coroutine>();
		static readonly List<(Object obj, float time)> s_Doomed = new List<(Object, float)>();
		static readonly List<(float time, bool scaled, Action act)> s_Timers = new List<(float, bool, Action)>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
		static bool s_Booted, s_QuitDone;

		public static string Root { get; private set; }
		public static bool Paused { get; private set; }
		public static bool QuitRequested => Application.s_Quit;
		public static int FrameCount => Time.s_FrameCount;
		// Milliseconds slept after each frame, so that network replies can arrive while the game runs (the player uses 1).
		public static int FrameSleepMs { get; set; }
		internal static event Action OnFrame;
		// Runs act after `seconds` of unscaled time (for stand-ins that answer "a moment later", e.g. an ad that plays).
		internal static void After(float seconds, Action act) => s_Timers.Add((Time.s_UnscaledTime + seconds, false, act));
		// The same in game time (scaled; for animation events).
		internal static void AfterGame(float seconds, Action act) => s_Timers.Add((Time.s_Time + seconds, true, act));

#pragma warning disable CA2255 // the runtime's hooks are in place before any object exists
		[ModuleInitializer]
#pragma warning restore CA2255
		internal static void Install()
		{
			GameObject.ActiveChanged = (go, active) => { if (!Live(go)) return; if (active) Activate(go); else Deactivate(go); };
			GameObject.ComponentAdded = c => { if (c is MonoBehaviour mb && Live(c.gameObject)) Wake(mb); };
			Behaviour.EnabledChanged = (b, on) =>
			{
				if (!(b is MonoBehaviour mb) || !mb.m_Awoken || mb.m_Destroyed || !mb.gameObject.activeInHierarchy || !Live(mb.gameObject)) return;
				if (on && !mb.m_Active) { mb.m_Active = true; Send(mb, "OnEnable"); }
				else if (!on && mb.m_Active) { mb.m_Active = false; Send(mb, "OnDisable"); }
			};
			ObjectCloner.Instantiated = root => { if (Live(root)) Activate(root); };
			Object.DestroyHandler = (o, t) => { if (t < 0) Kill(o); else if (!o.m_Destroyed) s_Doomed.Add((o, Time.s_Time + t)); };
			MonoBehaviour.CoroutineStarted = c => { s_Routines.Add(c); Step(c); };
			SceneManager.Activated = s => { foreach (var go in s.GetRootGameObjects()) Activate(go); };
		}

		// ---------- start, frames, clock ----------
		public static string FindRoot()
		{
			var env = Environment.GetEnvironmentVariable("GAME_ROOT");
			if (!string.IsNullOrEmpty(env)) return Path.GetFullPath(env);
			foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var d = Path.GetFullPath(start); !string.IsNullOrEmpty(d); d = Path.GetDirectoryName(d))
					if (File.Exists(Path.Combine(d, "Assets", "Scenes.json"))) return d;
			return Directory.GetCurrentDirectory();
		}

		// Loads scene 0 (root: the folder holding Assets/; saveDir: Application.persistentDataPath). A second Boot starts over.
		public static void Boot(string root = null, string saveDir = null)
		{
			if (s_Booted) Reset();
			s_Booted = true;
			Root = root ?? FindRoot();
			JsonLoader.Root = Root;
			if (saveDir != null) Application.s_PersistentDataPath = saveDir;
			SceneManager.Load(0, LoadSceneMode.Single);
		}

		// Forgets every object, scene, coroutine and the clock (the game's own statics stay as they are). The objects get
		// OnDisable/OnDestroy first, as on unloading, so no static event keeps a handler of the old world.
		public static void Reset()
		{
			foreach (var go in GameObject.s_All.Where(g => g.transform.parent == null).ToArray()) Kill(go);
			foreach (var go in GameObject.s_All.ToArray()) Object.DestroyNow(go);
			GameObject.s_All.Clear(); s_Live.Clear(); s_Routines.Clear(); s_Doomed.Clear(); s_Timers.Clear();
			SceneManager.ResetAll(); Time.Reset(); Input.EndFrame(); Input.s_Keys.Clear(); Array.Clear(Input.s_Mouse, 0, 3);
			try { DG.Tweening.DOTween.KillAll(); } catch (Exception e) { Debug.LogException(e); }
			Application.s_Quit = false; s_QuitDone = false; Paused = false; Application.isFocused = true;
		}

		/// <summary>
		/// Frame sends Start, Update and LateUpdate, but no FixedUpdate. Unity's player loop also
		/// calls FixedUpdate at fixed-timestep intervals.
		/// </summary>
		public static void Frame()
		{
			if (QuitRequested) { Quit(); return; }
			if (Paused) { Time.s_Realtime += FrameTime; return; }
			Time.Advance(FrameTime);
			SceneManager.RunPending();
			RunStarts();
			RunMessage("Update");
			RunInvokes();
			RunRoutines(false);
			Guard(() => DG.Tweening.DOTween.ManualUpdate(Time.deltaTime, Time.unscaledDeltaTime));
			RunTimers();
			if (OnFrame != null) Guard(OnFrame);
			RunMessage("LateUpdate");
			RunRoutines(true);
			RunDestroys();
			s_Live.RemoveAll(mb => mb.m_Destroyed);
			Input.EndFrame();
			if (FrameSleepMs > 0) System.Threading.Thread.Sleep(FrameSleepMs);
			if (QuitRequested) Quit();
		}
		public static void Frames(int n) { for (int i = 0; i < n && !s_QuitDone; i++) Frame(); }
		// Runs frames for `seconds` of unscaled time (game time unless Time.timeScale changes it).
		public static void Wait(float seconds) => Frames(Math.Max(1, (int)Math.Ceiling(seconds / FrameTime - 1e-3)));

		// Android sends focus before pause when the app leaves, and pause before focus when it comes back.
		public static void Pause(bool paused)
		{
			if (paused == Paused) return;
			if (paused) { Focus(false); Broadcast("OnApplicationPause", true); Paused = true; }
			else { Paused = false; Broadcast("OnApplicationPause", false); Focus(true); }
		}
		public static void Focus(bool focused) { Application.RaiseFocus(focused); Broadcast("OnApplicationFocus", focused); }

		public static void Quit()
		{
			if (s_QuitDone) return;
			s_QuitDone = true; Application.s_Quit = true;
			Broadcast("OnApplicationQuit");
			Guard(Application.RaiseQuitting);
			foreach (var go in GameObject.s_All.Where(g => g.transform.parent == null && g.InScene).ToArray()) Kill(go);
			Guard(PlayerPrefs.Save);
		}

		// ---------- messages ----------
		static bool Live(GameObject go)
		{
			if (go == null || go.m_Destroyed) return false;
			var s = go.scene;
			return s.m_Handle == -1 || s.Data?.loaded == true;
		}

		static void Guard(Action a) { try { a(); } catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); } catch (Exception e) { Debug.LogException(e); } }

		// The message method as Unity finds it: most derived first, private ones too; parameterless, or one bool for pause/focus.
		static MethodInfo Message(Type type, string name)
		{
			if (s_Messages.TryGetValue((type, name), out var found)) return found;
			for (var t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (var m in t.GetMethods(All))
				{
					if (m.Name != name || m.IsStatic || m.IsGenericMethodDefinition) continue;
					var ps = m.GetParameters();
					if (ps.Length == 0 || ps.Length == 1 && ps[0].ParameterType == typeof(bool)) { if (found == null || ps.Length == 0) found = m; }
				}
			return s_Messages[(type, name)] = found;
		}

		internal static object Send(MonoBehaviour mb, string name, params object[] args)
		{
			var m = Message(mb.GetType(), name);
			if (m == null) return null;
			try
			{
				var ps = m.GetParameters();
				var r = m.Invoke(mb, ps.Length == 0 ? null : new[] { args.Length > 0 ? args[0] : (object)false });
				if (r is IEnumerator e && !mb.m_Destroyed) mb.StartCoroutine(e);
				return r;
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
			catch (Exception e) { Debug.LogException(e, mb); }
			return null;
		}

		static void Broadcast(string name, params object[] args)
		{
			foreach (var mb in s_Live.ToArray())
				if (!mb.m_Destroyed && mb.gameObject.activeInHierarchy) Send(mb, name, args);
		}

		// Awake (once, also when disabled) and OnEnable (when enabled) for a component on an active object.
		static void Wake(MonoBehaviour mb)
		{
			if (mb.m_Destroyed || !mb.gameObject.activeInHierarchy) return;
			if (!mb.m_Awoken) { mb.m_Awoken = true; s_Live.Add(mb); Send(mb, "Awake"); }
			if (mb.enabled && !mb.m_Active && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) { mb.m_Active = true; Send(mb, "OnEnable"); }
		}
		static void Activate(GameObject go)
		{
			if (go.m_Destroyed || !go.activeInHierarchy) return;
			foreach (var c in go.m_Components.ToArray()) if (c is MonoBehaviour mb) Wake(mb); else if (c is Animator an && an.enabled) an.Started();
			foreach (var ch in go.transform.m_Children.ToArray()) if (ch.gameObject.m_ActiveSelf) Activate(ch.gameObject);
		}
		// The object's hierarchy went inactive: OnDisable, and its coroutines stop.
		static void Deactivate(GameObject go)
		{
			foreach (var c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb)
				{
					if (mb.m_Active) { mb.m_Active = false; Send(mb, "OnDisable"); }
					mb.StopAllCoroutines();
				}
			foreach (var ch in go.transform.m_Children.ToArray()) if (ch.gameObject.m_ActiveSelf) Deactivate(ch.gameObject);
		}

		// Destroy now: OnDisable, then OnDestroy (for what was awoken), then the object is Unity-null.
		static void Kill(Object o)
		{
			if (ReferenceEquals(o, null) || o.m_Destroyed) return;
			if (o is Transform t && t.gameObject != null) o = t.gameObject;
			MonoBehaviour[] mbs = o is GameObject go ? go.GetComponentsInChildren<MonoBehaviour>(true) : o is MonoBehaviour one ? new[] { one } : null;
			if (mbs != null)
			{
				foreach (var mb in mbs) if (mb.m_Active && !mb.m_Destroyed) { mb.m_Active = false; Send(mb, "OnDisable"); }
				foreach (var mb in mbs) if (mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy");
				foreach (var mb in mbs) { mb.StopAllCoroutines(); mb.m_Invokes.Clear(); }
			}
			Object.DestroyNow(o);
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (var mb in s_Live.ToArray())
					if (!mb.m_Started && mb.m_Active && !mb.m_Destroyed) { mb.m_Started = true; any = true; Send(mb, "Start"); }
				if (!any) break;
			}
		}
		static void RunMessage(string name)
		{
			foreach (var mb in s_Live.ToArray())
				if (mb.m_Started && mb.m_Active && !mb.m_Destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, name);
		}
		static void RunInvokes()
		{
			foreach (var mb in s_Live.ToArray())
			{
				if (mb.m_Destroyed || mb.m_Invokes.Count == 0) continue;
				foreach (var inv in mb.m_Invokes.ToArray())
				{
					if (mb.m_Destroyed || !mb.m_Invokes.Contains(inv) || Time.s_Time < inv.time - 1e-3f) continue;
					if (inv.repeat > 0) inv.time += inv.repeat; else mb.m_Invokes.Remove(inv);
					if (Message(mb.GetType(), inv.method) == null) Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + inv.method + " couldn't be called.");
					else Send(mb, inv.method);
				}
			}
		}
		static void RunTimers()
		{
			foreach (var t in s_Timers.Where(t => t.time <= (t.scaled ? Time.s_Time : Time.s_UnscaledTime) + 1e-3f).ToList()) { s_Timers.Remove(t); Guard(t.act); }
		}
		static void RunDestroys()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				var due = s_Doomed.Where(d => d.time <= Time.s_Time + 1e-3f).ToList();
				if (due.Count == 0) break;
				s_Doomed.RemoveAll(d => d.time <= Time.s_Time + 1e-3f);
				foreach (var d in due) Kill(d.obj);
			}
		}

		// ---------- coroutines ----------
		// Runs a coroutine until its next yield; a nested IEnumerator runs as a child that the parent waits for.
		static void Step(Coroutine c)
		{
			while (true)
			{
				if (c.m_Done) return;
				if (c.m_Owner.m_Destroyed) { Finish(c); return; }
				c.m_Frame = Time.s_FrameCount;
				bool more;
				try { more = c.m_Routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e, c.m_Owner); Finish(c); return; }
				if (!more || c.m_Done) { Finish(c); return; }
				var y = c.m_Routine.Current;
				c.m_Wait = y;
				if (y is WaitForSeconds w) c.m_Until = Time.s_Time + w.m_Seconds;
				else if (y is IEnumerator e)
				{
					var child = new Coroutine(c.m_Owner, e);
					c.m_Owner.m_Coroutines.Add(child); s_Routines.Add(child);
					c.m_Wait = child;
					Step(child);
					if (child.m_Done) continue;
					child.m_Waiter = c;
				}
				else if (y is Coroutine other)
				{
					if (other.m_Done) continue;
					other.m_Waiter = c;
				}
				return;
			}
		}
		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			c.m_Owner.m_Coroutines.Remove(c);
			var w = c.m_Waiter;
			if (w != null && !w.m_Done && ReferenceEquals(w.m_Wait, c)) Step(w);
		}
		static bool Ready(Coroutine c) => c.m_Wait switch
		{
			null => true,
			WaitForSeconds _ => Time.s_Time >= c.m_Until - 1e-3f,
			Coroutine ch => ch.m_Done,
			AsyncOperation op => op.isDone,
			WaitForEndOfFrame _ => false,
			_ => true,
		};
		static void RunRoutines(bool endOfFrame)
		{
			foreach (var c in s_Routines.ToArray())
			{
				if (c.m_Done) continue;
				if (c.m_Owner.m_Destroyed) { c.m_Done = true; continue; }
				if (endOfFrame ? c.m_Wait is WaitForEndOfFrame : c.m_Frame != Time.s_FrameCount && Ready(c)) Step(c);
			}
			s_Routines.RemoveAll(c => c.m_Done);
		}

		// ---------- the player's commands ----------
		static readonly Regex s_Tags = new Regex("<[^>]+>");

		// One command line, as the player reads it; returns what it prints. Frames run after it (not after screen/wait/quit).
		public static string Run(string line)
		{
			var tok = Tokenize(line);
			if (tok.Count == 0 || tok[0].StartsWith("#")) return "";
			var cmd = tok[0].ToLowerInvariant();
			var rest = line.Trim().Substring(line.Trim().IndexOf(tok[0], StringComparison.Ordinal) + tok[0].Length).Trim();
			string r = "";
			try
			{
				switch (cmd)
				{
					case "screen": return Describe(tok.Count > 1 && tok[1] == "all");
					case "wait": Wait(tok.Count > 1 ? float.Parse(tok[1], CultureInfo.InvariantCulture) : 1f); return "";
					case "quit": Quit(); return "";
					case "tap": r = Tap(rest); break;
					case "drag": r = tok.Count < 3 ? "usage: drag FROM TO" : Drag(tok[1], tok[2]); break;
					case "type": r = tok.Count < 3 ? "usage: type NAME TEXT" : TypeInto(tok[1], string.Join(" ", tok.Skip(2))); break;
					case "key": r = tok.Count < 2 ? "usage: key KEYCODE" : Key(tok[1]); break;
					case "pause": Pause(true); return "paused";
					case "resume": Pause(false); r = "resumed"; break;
					case "console": r = DevConsole.Console.ExecuteCommand(rest) ? "" : "console: command failed: " + rest; break;
					case "frames": Frames(tok.Count > 1 ? int.Parse(tok[1]) : 1); return "";
					case "help": return "commands: screen [all] | tap NAME [X Y] | tap Type.Method [args] | drag FROM TO | type NAME TEXT | key KEYCODE | wait SECONDS | pause | resume | console COMMAND [args] | frames N | quit";
					default: return "unknown command: " + tok[0] + " (help lists them)";
				}
			}
			catch (Exception e) { r = "error: " + e.Message; }
			Frames(5);
			return r;
		}

		static List<string> Tokenize(string line)
		{
			var l = new List<string>();
			foreach (Match m in Regex.Matches(line ?? "", "\"([^\"]*)\"|'([^']*)'|(\\S+)"))
				l.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
			return l;
		}

		static IEnumerable<Scene> LoadedScenes() => SceneManager.s_Data.Where(kv => kv.Value.loaded).OrderBy(kv => kv.Key == -1 ? int.MaxValue : kv.Key).Select(kv => new Scene { m_Handle = kv.Key });
		static string PathOf(GameObject go) { var s = go.name; for (var t = go.transform.parent; t != null; t = t.parent) s = t.gameObject.name + "/" + s; return s; }
		static string Bare(string n) => n.EndsWith("(Clone)") ? n.Substring(0, n.Length - 7).TrimEnd() : n;

		// An active object in a loaded scene by name or path ("Canvas/Start Button", a path's tail, or "Name#2" for the 2nd match);
		// among several, the newest that `prefer` likes.
		public static GameObject FindObject(string spec, Func<GameObject, bool> prefer = null)
		{
			if (string.IsNullOrEmpty(spec)) return null;
			int nth = 0; var hm = Regex.Match(spec, "^(.*?)\\s*#(\\d+)$");
			if (hm.Success) { spec = hm.Groups[1].Value; nth = int.Parse(hm.Groups[2].Value); }
			var live = GameObject.s_All.Where(g => !g.m_Destroyed && g.activeInHierarchy && Live(g)).ToList();
			foreach (var cmp in new[] { StringComparison.Ordinal, StringComparison.OrdinalIgnoreCase })
			{
				var hits = live.Where(g => string.Equals(g.name, spec, cmp) || string.Equals(Bare(g.name), spec, cmp)).ToList();
				if (hits.Count == 0 && spec.Contains('/'))
					hits = live.Where(g => { var p = PathOf(g); return string.Equals(p, spec, cmp) || p.EndsWith("/" + spec, cmp) || string.Equals(Regex.Replace(p, "\\(Clone\\)", ""), spec, cmp); }).ToList();
				if (hits.Count == 0) continue;
				if (nth > 0) { var order = ScreenOrder(); hits = hits.OrderBy(g => order.TryGetValue(g, out var i) ? i : int.MaxValue).ToList(); return nth <= hits.Count ? hits[nth - 1] : null; }
				var ranked = prefer == null ? hits : hits.Where(prefer).ToList();
				return (ranked.Count > 0 ? ranked : hits).OrderBy(g => g.GetInstanceID()).First(); // ids count down: newest first
			}
			return null;
		}

		// Objects in the order `screen` lists them.
		static Dictionary<GameObject, int> ScreenOrder()
		{
			var d = new Dictionary<GameObject, int>();
			void Walk(GameObject g) { d[g] = d.Count; foreach (var ch in g.transform.m_Children) Walk(ch.gameObject); }
			foreach (var s in LoadedScenes()) foreach (var r in s.GetRootGameObjects()) Walk(r);
			return d;
		}
		static GameObject Handler<T>(GameObject go) where T : class
		{
			for (var t = go.transform; t != null; t = t.parent)
				if (t.gameObject.GetComponents<Component>().Any(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled))) return t.gameObject;
			return null;
		}
		static int Execute<T>(GameObject go, Action<T> call) where T : class
		{
			if (go == null) return 0;
			int n = 0;
			foreach (var c in go.GetComponents<Component>())
				if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) { n++; Guard(() => call(h)); }
			return n;
		}
		static int SendMouse(GameObject go, string msg)
		{
			int n = 0;
			foreach (var mb in go.GetComponents<MonoBehaviour>()) if (mb.m_Awoken && Message(mb.GetType(), msg) != null) { n++; Send(mb, msg); }
			return n;
		}
		static bool HasTapHandler(GameObject g) => Handler<IPointerClickHandler>(g) != null || Handler<Button>(g) != null || Handler<Toggle>(g) != null
			|| g.GetComponents<MonoBehaviour>().Any(mb => Message(mb.GetType(), "OnMouseDown") != null || Message(mb.GetType(), "OnMouseUpAsButton") != null || Message(mb.GetType(), "OnMouseUp") != null);

		static Vector2 ScreenPos(GameObject go)
		{
			var p = go.transform.position;
			var canvas = go.GetComponentInParent<Canvas>();
			if (canvas != null && canvas.rootCanvas.renderMode == RenderMode.ScreenSpaceOverlay) return new Vector2(p.x, p.y);
			var cam = canvas != null && canvas.rootCanvas.worldCamera != null ? canvas.rootCanvas.worldCamera : Camera.main;
			return cam != null ? (Vector2)cam.WorldToScreenPoint(p) : new Vector2(p.x, p.y);
		}

		static PointerEventData Pointer(GameObject go, Vector2 pos) =>
			new PointerEventData(EventSystem.current) { position = pos, pressPosition = pos, pointerEnter = go, pointerPress = go };

		static void MouseDown(Vector2 pos) { Input.mousePosition = pos; Input.s_Mouse[0] = true; Input.s_MouseDown[0] = true; Input.s_ButtonsDown.Add("Fire1"); }
		static void MouseUp() { Input.s_Mouse[0] = false; Input.s_MouseUp[0] = true; }

		// tap NAME [X Y] (a press and a release over the object), or tap Type.Method [args].
		public static string Tap(string spec)
		{
			var tok = Tokenize(spec);
			if (tok.Count == 0) return "usage: tap NAME | tap Type.Method [args]";
			var go = FindObject(spec.Trim().Trim('"'), HasTapHandler);
			Vector2? at = null;
			if (go == null && tok.Count >= 3 && float.TryParse(tok[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out var x) && float.TryParse(tok[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
			{ go = FindObject(string.Join(" ", tok.Take(tok.Count - 2)), HasTapHandler); at = new Vector2(x, y); }
			if (go == null) go = FindObject(tok[0], HasTapHandler);
			if (go == null && Regex.IsMatch(tok[0], "^[A-Za-z_][\\w`]*(\\.[A-Za-z_]\\w*)+$")) return Call(tok[0], tok.Skip(1).ToArray());
			if (go == null) return "no active object '" + spec + "'";
			return TapObject(go, at);
		}

		/// <summary>
		/// The press, release and click go straight to the named object and to the handlers found
		/// up its parents. Nothing is raycast at the position, so an object behind another one
		/// still takes the tap. Unity's EventSystem would send it to whatever its raycasters hit
		/// first.
		/// </summary>
		public static string TapObject(GameObject go, Vector2? at = null)
		{
			var pos = at ?? ScreenPos(go);
			EventSystem.s_PointerOver = go;
			var ev = Pointer(go, pos);
			var did = new List<string>();
			MouseDown(pos);
			var downGo = Handler<IPointerDownHandler>(go);
			if (Execute<IPointerDownHandler>(downGo, h => h.OnPointerDown(ev)) > 0) did.Add("pointer down");
			var mouseGo = go;
			while (mouseGo != null && mouseGo.GetComponents<MonoBehaviour>().All(mb => Message(mb.GetType(), "OnMouseDown") == null && Message(mb.GetType(), "OnMouseUp") == null && Message(mb.GetType(), "OnMouseUpAsButton") == null))
				mouseGo = mouseGo.transform.parent?.gameObject;
			if (mouseGo != null && SendMouse(mouseGo, "OnMouseDown") > 0) did.Add("OnMouseDown");
			Frame();
			if (go.m_Destroyed || !go.activeInHierarchy) { MouseUp(); Frame(); return "tapped " + go.name + " (" + string.Join(", ", did) + "; it went away on press)"; }
			MouseUp();
			if (Execute<IPointerUpHandler>(downGo, h => h.OnPointerUp(ev)) > 0) did.Add("pointer up");
			if (mouseGo != null && !mouseGo.m_Destroyed)
			{
				if (SendMouse(mouseGo, "OnMouseUp") > 0) did.Add("OnMouseUp");
				if (SendMouse(mouseGo, "OnMouseUpAsButton") > 0) did.Add("OnMouseUpAsButton");
			}
			var clickGo = go;
			while (clickGo != null && !clickGo.GetComponents<Component>().Any(c => (c is IPointerClickHandler || c is Button || c is Toggle) && (!(c is Behaviour b) || b.isActiveAndEnabled)))
				clickGo = clickGo.transform.parent?.gameObject;
			if (clickGo != null)
			{
				foreach (var c in clickGo.GetComponents<Component>())
				{
					if (c is Behaviour b && !b.isActiveAndEnabled) continue;
					if (c is Button btn)
					{
						if (!btn.IsInteractable()) { did.Add("button not interactable"); continue; }
						Guard(btn.onClick.Invoke);
						did.Add("button " + clickGo.name + (Listeners(btn) ? "" : " (it has no listener: the handler is wired in the inspector; use tap Type.Method)"));
					}
					else if (c is Toggle tg)
					{
						if (!tg.IsInteractable()) { did.Add("toggle not interactable"); continue; }
						Guard(() => tg.isOn = !tg.isOn); did.Add("toggle " + clickGo.name + " " + (tg.isOn ? "on" : "off"));
					}
					if (c is IPointerClickHandler h) { Guard(() => h.OnPointerClick(ev)); did.Add("click " + c.GetType().Name); }
				}
			}
			Frame();
			return did.Count == 0 ? "nothing on " + PathOf(go) + " takes a tap" : "tapped " + go.name + ": " + string.Join(", ", did);
		}

		// drag FROM TO: press on FROM, begin drag, move in steps to TO (an object, or screen coordinates "x,y"), drop on TO, end drag.
		public static string Drag(string from, string to)
		{
			// The drop goes to TO as found by name, not to whatever lies under the pointer on
			// release as in Unity's EventSystem. When TO is given as screen coordinates, no object
			// gets a drop.
			var a = FindObject(from, g => Handler<IBeginDragHandler>(g) != null || Handler<IDragHandler>(g) != null);
			if (a == null) return "no active object '" + from + "'";
			GameObject b = null; Vector2 pb;
			var cm = Regex.Match(to, "^\\s*(-?[\\d.]+)\\s*,\\s*(-?[\\d.]+)\\s*$");
			if (cm.Success) pb = new Vector2(float.Parse(cm.Groups[1].Value, CultureInfo.InvariantCulture), float.Parse(cm.Groups[2].Value, CultureInfo.InvariantCulture));
			else { b = FindObject(to, g => Handler<IDropHandler>(g) != null); if (b == null) return "no active object '" + to + "'"; pb = ScreenPos(b); }
			var pa = ScreenPos(a);
			EventSystem.s_PointerOver = b == null ? null : Handler<IDropHandler>(b) ?? b;
			var dragGo = Handler<IDragHandler>(a) ?? Handler<IBeginDragHandler>(a);
			var ev = Pointer(a, pa); ev.pointerDrag = dragGo;
			var did = new List<string>();
			MouseDown(pa);
			var downGo = Handler<IPointerDownHandler>(a);
			Execute<IPointerDownHandler>(downGo, h => h.OnPointerDown(ev));
			Frame();
			ev.dragging = true;
			if (Execute<IBeginDragHandler>(dragGo, h => h.OnBeginDrag(ev)) > 0) did.Add("begin drag");
			for (int i = 1; i <= 3; i++)
			{
				var p = Vector2.Lerp(pa, pb, i / 3f);
				ev.delta = p - ev.position; ev.position = p; Input.mousePosition = p;
				if (Execute<IDragHandler>(dragGo, h => h.OnDrag(ev)) > 0 && i == 3) did.Add("drag");
				Frame();
			}
			MouseUp();
			Execute<IPointerUpHandler>(downGo, h => h.OnPointerUp(ev));
			if (b != null && !b.m_Destroyed)
			{
				ev.pointerEnter = b;
				var dropGo = Handler<IDropHandler>(b);
				if (Execute<IDropHandler>(dropGo, h => h.OnDrop(ev)) > 0) did.Add("drop on " + dropGo.name);
			}
			ev.dragging = false;
			if (dragGo != null && !dragGo.m_Destroyed && Execute<IEndDragHandler>(dragGo, h => h.OnEndDrag(ev)) > 0) did.Add("end drag");
			Frame();
			if (did.Count == 0 && (object)dragGo == null) return "pressed on " + a.name + ", moved the pointer to " + (b != null ? b.name : to) + " and released (no drag handler there: a drag over the world)";
			return did.Count == 0 ? "nothing on " + PathOf(a) + " can be dragged" : "dragged " + a.name + ": " + string.Join(", ", did);
		}

		// type NAME TEXT: the text of an InputField (or any input component with a text property), then its end-edit event; or a Slider's value.
		public static string TypeInto(string name, string text)
		{
			var go = FindObject(name, g => g.GetComponents<Component>().Any(c => c.GetType().Name.Contains("InputField")));
			if (go == null) return "no active object '" + name + "'";
			var input = go.GetComponentsInChildren<Component>().FirstOrDefault(c => c.GetType().Name.Contains("InputField"));
			if (input is InputField f) { f.text = text; Guard(() => f.onEndEdit.Invoke(text)); return "typed into " + go.name; }
			if (input != null)
			{
				var p = input.GetType().GetProperty("text");
				p?.SetValue(input, text);
				var end = input.GetType().GetProperty("onEndEdit")?.GetValue(input);
				end?.GetType().GetMethod("Invoke", new[] { typeof(string) })?.Invoke(end, new object[] { text });
				return "typed into " + go.name;
			}
			var sl = go.GetComponent<Slider>(); if (sl != null && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var sv)) { Guard(() => sl.value = sv); return "set " + go.name + " to " + sl.value.ToString(CultureInfo.InvariantCulture); }
			var t = go.GetComponent<Text>(); if (t != null) { t.text = text; return "set the text of " + go.name; }
			var tm = go.GetComponent<TMP_Text>(); if (tm != null) { tm.text = text; return "set the text of " + go.name; }
			return go.name + " has no input field";
		}

		// key KEYCODE: GetKeyDown is true for one frame (Escape is Android's back button).
		public static string Key(string name)
		{
			if (name.Equals("back", StringComparison.OrdinalIgnoreCase)) name = "Escape";
			if (!Enum.TryParse<KeyCode>(name, true, out var k)) return "unknown key " + name;
			Input.s_KeysDown.Add(k); Input.s_Keys.Add(k);
			Frame();
			Input.s_Keys.Remove(k);
			return "";
		}

		static readonly Dictionary<string, System.Type> s_Types = new Dictionary<string, System.Type>();
		internal static System.Type FindType(string name) => s_Types.TryGetValue(name, out var t) ? t : s_Types[name] = AllTypes().FirstOrDefault(x => x.Name == name || x.FullName == name);
		static IEnumerable<System.Type> AllTypes()
		{
			try { Assembly.Load("Game"); } catch { }
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a == typeof(Player).Assembly ? 1 : 0))
			{
				System.Type[] ts;
				try { ts = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
				foreach (var t in ts) yield return t;
			}
		}

		static object Convert(string s, System.Type t)
		{
			if (s == "null") return null;
			if (t == typeof(string)) return s;
			if (t.IsEnum) return Enum.Parse(t, s, true);
			if (t == typeof(bool)) return s == "1" || bool.Parse(s);
			if (typeof(Object).IsAssignableFrom(t)) { var g = FindObject(s); return t == typeof(GameObject) ? g : g?.GetComponent(t); }
			var u = Nullable.GetUnderlyingType(t) ?? t;
			return System.Convert.ChangeType(s, u, CultureInfo.InvariantCulture);
		}

		// tap Type.Method [args]: the method on the newest active component of that type (or a static one), args converted.
		public static string Call(string typeDotMethod, params string[] args)
		{
			int dot = typeDotMethod.LastIndexOf('.');
			string tn = typeDotMethod.Substring(0, dot), mn = typeDotMethod.Substring(dot + 1);
			var types = AllTypes().Where(t => t.Name == tn || t.FullName == tn || t.FullName?.Replace('+', '.') == tn).ToList();
			if (types.Count == 0) return "no type " + tn;
			foreach (var type in types)
			{
				var methods = new List<MethodInfo>();
				for (var t = type; t != null && t != typeof(object); t = t.BaseType) methods.AddRange(t.GetMethods(All).Where(m => m.Name == mn && !m.IsGenericMethodDefinition));
				var m = methods.FirstOrDefault(x => x.GetParameters().Length >= args.Length && x.GetParameters().Count(p => !p.HasDefaultValue) <= args.Length);
				if (m == null) { if (methods.Count > 0) return tn + "." + mn + " takes " + string.Join(" / ", methods.Select(x => "(" + string.Join(", ", x.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name)) + ")")); continue; }
				object target = null;
				if (!m.IsStatic)
				{
					if (!typeof(Component).IsAssignableFrom(type)) return tn + " is not a component";
					var all = GameObject.s_All.Where(g => !g.m_Destroyed && g.activeInHierarchy && Live(g)).SelectMany(g => g.GetComponents(type)).ToList();
					target = all.Where(c => !(c is Behaviour b) || b.enabled).OrderBy(c => c.GetInstanceID()).FirstOrDefault() ?? all.OrderBy(c => c.GetInstanceID()).FirstOrDefault();
					if (target == null) return "no active " + tn;
				}
				var ps = m.GetParameters();
				var vals = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
				{
					try { vals[i] = i < args.Length ? Convert(args[i], ps[i].ParameterType) : ps[i].DefaultValue; }
					catch (Exception) { return "can't make a " + ps[i].ParameterType.Name + " of '" + args[i] + "'"; }
				}
				object r = null;
				try { r = m.Invoke(target, vals); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target as Object); return "called " + tn + "." + mn + " (it threw)"; }
				if (r is IEnumerator en && target is MonoBehaviour mb) { mb.StartCoroutine(en); r = null; }
				var where = target is Component tc ? " on " + PathOf(tc.gameObject) : "";
				return "called " + tn + "." + mn + where + (m.ReturnType == typeof(void) || r == null ? "" : " -> " + r);
			}
			return "no method " + typeDotMethod;
		}

		// ---------- screen ----------
		// The active objects of the loaded scenes as a tree: an object is shown when it (or something under it) has text,
		// a button/toggle/slider/input, or — if it is UI, or in the world with a collider, renderer or Spine — a component
		// of the game's own code (all: any object with one).
		static bool s_All;
		public static string Describe(bool all = false)
		{
			s_All = all;
			var sb = new StringBuilder();
			foreach (var s in LoadedScenes())
			{
				var roots = s.GetRootGameObjects().Where(g => g.activeSelf).ToList();
				if (roots.Count == 0) continue;
				var body = new StringBuilder();
				foreach (var r in roots) Node(r, 1, body);
				if (body.Length == 0 && s.m_Handle == -1) continue;
				sb.Append("[").Append(s.m_Handle == -1 ? "DontDestroyOnLoad" : s.name + " (" + s.buildIndex + ")").Append(s == SceneManager.GetActiveScene() ? ", active" : "").AppendLine("]");
				sb.Append(body);
			}
			return sb.Length == 0 ? "(nothing active)" : sb.ToString().TrimEnd();
		}
		static void Node(GameObject go, int depth, StringBuilder sb)
		{
			if (!go.activeInHierarchy) return;
			var info = Info(go);
			var sub = new StringBuilder();
			foreach (var ch in go.transform.m_Children.ToArray()) Node(ch.gameObject, depth + 1, sub);
			if (info.Length == 0 && sub.Length == 0) return;
			sb.Append(' ', depth * 2 - 2).Append(go.name).Append(info).AppendLine();
			sb.Append(sub);
		}
		static bool Listeners(Button b) => b.onClick.ListenerCount + b.onClick.GetPersistentEventCount() > 0;
		static string Clean(string t) => s_Tags.Replace(t ?? "", "").Replace("\r", "").Replace("\n", " / ").Trim();
		static string Info(GameObject go)
		{
			var sb = new StringBuilder();
			foreach (var c in go.GetComponents<Component>())
			{
				if (c is Behaviour b && !b.enabled) continue;
				switch (c)
				{
					case Text t when Clean(t.text).Length > 0: sb.Append(" \"").Append(Clean(t.text)).Append('"'); break;
					case TMP_Text t when Clean(t.text).Length > 0: sb.Append(" \"").Append(Clean(t.text)).Append('"'); break;
					case Button btn: sb.Append(" [button").Append(btn.IsInteractable() ? "" : ", not interactable").Append(Listeners(btn) || go.GetComponent<IPointerClickHandler>() != null ? "]" : ", no listener]"); break;
					case Toggle tg: sb.Append(" [toggle ").Append(tg.isOn ? "on" : "off").Append(tg.IsInteractable() ? "" : ", not interactable").Append(']'); break;
					case Slider sl: sb.Append(" [slider ").Append(sl.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(" of ").Append(sl.minValue.ToString("0.##", CultureInfo.InvariantCulture)).Append("..").Append(sl.maxValue.ToString("0.##", CultureInfo.InvariantCulture)).Append(']'); break;
					case InputField f: sb.Append(" [input \"").Append(f.text).Append("\"]"); break;
					case Image im when im.fillAmount < 0.999f: sb.Append(" [fill ").Append(im.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)).Append(']'); break;
					case CanvasGroup cg when cg.alpha < 0.01f: sb.Append(" [hidden: alpha 0]"); break;
				}
			}
			var own = go.GetComponents<MonoBehaviour>().Where(m => m.GetType().Assembly != typeof(Player).Assembly && m.enabled).Select(m => m.GetType().Name).Distinct().ToList();
			bool seen = s_All || sb.Length > 0 || go.transform is RectTransform || go.GetComponents<Component>().Any(c => c is Collider2D || c is Renderer || c.GetType().Name.StartsWith("Skeleton"));
			if (own.Count > 0 && seen) sb.Append(" <").Append(string.Join(", ", own)).Append('>');
			if (own.Count > 0 && seen && go.tag != "Untagged" && go.tag != "MainCamera") sb.Append(" #").Append(go.tag);
			return sb.ToString();
		}
	}
}
