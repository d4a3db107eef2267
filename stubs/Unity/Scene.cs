// Stand-in for UnityEngine.SceneManagement: Scene, SceneManager, LoadSceneMode.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene : IEquatable<Scene>
	{
		internal int m_Handle;
		internal static readonly Scene DontDestroyScene = new Scene { m_Handle = -1 };
		internal SceneManager.SceneData Data => SceneManager.s_Data.TryGetValue(m_Handle, out var d) ? d : null;
		public int handle => m_Handle;
		public int buildIndex => Data?.buildIndex ?? -1;
		public string name => Data?.name;
		/// <summary>
		/// The path is always built as Assets/Scenes/&lt;name&gt;.unity in this stub, whereas Unity
		/// reports the scene's real asset path.
		/// </summary>
		public string path => Data == null ? null : "Assets/Scenes/" + Data.name + ".unity";
		public bool isLoaded => Data?.loaded ?? false;
		public bool IsValid() => Data != null;
		public GameObject[] GetRootGameObjects() { var h = m_Handle; return GameObject.s_All.Where(g => !g.m_Destroyed && g.transform.parent == null && g.m_Scene.m_Handle == h).ToArray(); }
		public int rootCount => GetRootGameObjects().Length;
		public static bool operator ==(Scene a, Scene b) => a.m_Handle == b.m_Handle;
		public static bool operator !=(Scene a, Scene b) => a.m_Handle != b.m_Handle;
		public bool Equals(Scene other) => m_Handle == other.m_Handle;
		public override bool Equals(object o) => o is Scene s && Equals(s);
		public override int GetHashCode() => m_Handle;
	}

	public static class SceneManager
	{
		internal class SceneData { public int buildIndex; public string name; public bool loaded; }
		internal static readonly Dictionary<int, SceneData> s_Data = new Dictionary<int, SceneData> { [-1] = new SceneData { buildIndex = -1, name = "DontDestroyOnLoad", loaded = true }, [1] = new SceneData { buildIndex = 0, name = "Scene0", loaded = true } };
		static int s_NextHandle = 2;
		static Scene s_Active = new Scene { m_Handle = 1 };
		// Fill a fresh scene from data, and the build's scene names (Assets/Scenes.json, Loader.cs).
		internal static Action<Scene> Populate = JsonLoader.PopulateScene;
		internal static Func<int, string> SceneName = JsonLoader.SceneName;
		internal static int s_BuildCount => JsonLoader.SceneCount;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static event Action<Scene> sceneUnloaded;
		public static event Action<Scene, Scene> activeSceneChanged;
		public static int sceneCount => s_Data.Count(kv => kv.Key != -1 && kv.Value.loaded);
		public static int sceneCountInBuildSettings => s_BuildCount;

		public static Scene GetActiveScene() => s_Active;
		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded || scene.m_Handle == -1) return false;
			var old = s_Active; s_Active = scene;
			if (old != scene) activeSceneChanged?.Invoke(old, scene);
			return true;
		}
		/// <summary>
		/// An index past the loaded scenes gives handle 0, an invalid Scene, in this stub; Unity
		/// throws an ArgumentException instead.
		/// </summary>
		public static Scene GetSceneAt(int index) => new Scene { m_Handle = s_Data.Where(kv => kv.Key != -1 && kv.Value.loaded).Select(kv => kv.Key).ElementAtOrDefault(index) };
		public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene { m_Handle = s_Data.FirstOrDefault(kv => kv.Key != -1 && kv.Value.loaded && kv.Value.buildIndex == buildIndex).Key };
		public static Scene GetSceneByName(string name) => new Scene { m_Handle = s_Data.FirstOrDefault(kv => kv.Key != -1 && kv.Value.loaded && kv.Value.name == name).Key };

		/// <summary>
		/// A name that is not in the build list loads its parsed number, or build index 0 when it
		/// is not a number, in this stub, unlike Unity, which logs an error and loads nothing.
		/// </summary>
		static int IndexOf(string name) { for (int i = 0; i < s_BuildCount; i++) if (SceneName(i) == name) return i; return int.TryParse(name, out var n) ? n : 0; }
		// As in Unity, loads and unloads happen later: the player loop runs them at the start of the next frame (RunPending).
		public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
		public static void LoadScene(string sceneName) => LoadScene(IndexOf(sceneName), LoadSceneMode.Single);
		public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadScene(IndexOf(sceneName), mode);
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) => LoadSceneAsync(sceneBuildIndex, mode);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(IndexOf(sceneName), LoadSceneMode.Single);
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => LoadSceneAsync(IndexOf(sceneName), mode);
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
		{
			// Only negative indexes are refused here; Unity also logs an error for an index at or
			// beyond the build count, which this stub hands on to SceneName.
			if (sceneBuildIndex < 0) { Debug.LogError("Scene with build index: " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings"); return null; }
			var op = new AsyncOperation(); s_Ops.Add((op, () => Load(sceneBuildIndex, mode), true)); return op;
		}

		internal static readonly List<(AsyncOperation op, Action run, bool load)> s_Ops = new List<(AsyncOperation, Action, bool)>();
		internal static Action<Scene> Activated = s => { }; // the player loop sends Awake/OnEnable to the new scene's objects
		internal static void RunPending()
		{
			foreach (var o in s_Ops.ToArray())
			{
				if (o.load && !o.op.allowSceneActivation) { o.op.m_Progress = 0.9f; break; }
				s_Ops.Remove(o);
				try { o.run(); } catch (Exception e) { Debug.LogException(e); }
				o.op.Complete();
			}
		}
		internal static void ResetAll()
		{
			s_Ops.Clear();
			foreach (var k in s_Data.Keys.Where(k => k > 1).ToList()) s_Data.Remove(k);
			s_Data[1] = new SceneData { buildIndex = 0, name = "Scene0", loaded = true };
			s_Active = new Scene { m_Handle = 1 }; s_NextHandle = 2;
		}

		internal static Scene Load(int buildIndex, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (var kv in s_Data.ToArray()) if (kv.Key != -1 && kv.Value.loaded) Unload(new Scene { m_Handle = kv.Key });
			var s = new Scene { m_Handle = s_NextHandle++ };
			var data = s_Data[s.m_Handle] = new SceneData { buildIndex = buildIndex, name = SceneName(buildIndex), loaded = false };
			var prev = s_Active; s_Active = s;
			try { Populate(s); }
			catch (Exception e) { Debug.LogException(e); }
			finally { if (mode == LoadSceneMode.Additive && prev.isLoaded) s_Active = prev; }
			data.loaded = true;
			Activated(s);
			if (s_Active != prev) activeSceneChanged?.Invoke(prev, s_Active);
			sceneLoaded?.Invoke(s, mode);
			return s;
		}
		static void Unload(Scene scene)
		{
			var d = scene.Data; if (d == null || !d.loaded) return;
			foreach (var go in scene.GetRootGameObjects()) Object.DestroyImmediate(go);
			d.loaded = false;
			s_Data.Remove(scene.m_Handle);
			if (s_Active == scene) s_Active = GetSceneAt(0);
			sceneUnloaded?.Invoke(scene);
		}
		public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex) => UnloadSceneAsync(GetSceneByBuildIndex(sceneBuildIndex));
		public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));
		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			// This stub also queues the unload of the last loaded scene, which Unity refuses.
			if (!scene.isLoaded) { Debug.LogError("Scene to unload is invalid"); return null; }
			var op = new AsyncOperation(); s_Ops.Add((op, () => Unload(scene), false)); return op;
		}
	}
}
