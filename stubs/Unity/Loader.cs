// Stand-in for Unity's asset/scene deserialisation: one reflection-based loader for the plain JSON data form (Assets/Scenes.json, StreamingAssets bundles, Resources), with blank placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.Serialization;

namespace UnityEngine
{
	internal static class JsonLoader
	{
		const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		/// <summary>
		/// Nested data objects are filled only MaxDataDepth (8) levels deep here, whereas Unity's
		/// serializer allows ten levels of nesting.
		/// </summary>
		const int MaxPlaceholderDepth = 3, MaxDataDepth = 8;

		sealed class Ctx
		{
			public string File;
			public bool IsScene;
			public Scene Scene;
			public readonly List<GameObject> Roots = new List<GameObject>(), Standalone = new List<GameObject>();
			public readonly List<Object> Assets = new List<Object>();
			public readonly List<Action> Pending = new List<Action>();
			public readonly HashSet<GameObject> Built = new HashSet<GameObject>();
			public readonly Dictionary<object, HashSet<string>> Nulls = new Dictionary<object, HashSet<string>>(ReferenceEqualityComparer.Instance);
			public GameObject CurrentRoot;
		}

		// ---------- root folder ----------
		static string s_Root;
		static JArray s_Scenes;
		internal static string Root
		{
			get
			{
				if (s_Root != null) return s_Root;
				string r = Environment.GetEnvironmentVariable("GAME_ROOT");
				var dp = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				if (string.IsNullOrEmpty(r) && !string.IsNullOrEmpty(dp)) r = Path.GetDirectoryName(Path.GetFullPath(dp).TrimEnd('/', '\\'));
				if (string.IsNullOrEmpty(r)) r = Search(Directory.GetCurrentDirectory()) ?? Search(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();
				s_Root = Path.GetFullPath(r);
				if (Application.s_DataPath == null && string.IsNullOrEmpty(dp)) Application.s_DataPath = Path.Combine(s_Root, "Assets");
				return s_Root;
			}
			set { s_Root = value; s_Scenes = null; s_Bundles.Clear(); s_Resources.Clear(); s_Blanks.Clear(); if (value != null) Application.s_DataPath = Path.Combine(value, "Assets"); }
		}
		static string Search(string dir)
		{
			for (var d = dir; !string.IsNullOrEmpty(d); d = Path.GetDirectoryName(d))
				if (File.Exists(Path.Combine(d, "Assets", "Scenes.json"))) return d;
			return null;
		}

		// ---------- scenes ----------
		static JArray Scenes
		{
			get
			{
				if (s_Scenes != null) return s_Scenes;
				var f = Path.Combine(Root, "Assets", "Scenes.json");
				try { s_Scenes = File.Exists(f) ? JArray.Parse(File.ReadAllText(f)) : new JArray(); }
				catch (Exception e) { Debug.LogError("Loader: " + f + ": " + e.Message); s_Scenes = new JArray(); }
				return s_Scenes;
			}
		}
		internal static int SceneCount => Math.Max(1, Scenes.Count);
		internal static string SceneName(int i) => i >= 0 && i < Scenes.Count && Scenes[i]?["name"] != null ? (string)Scenes[i]["name"] : "Scene" + i;
		internal static void PopulateScene(Scene scene)
		{
			int i = scene.buildIndex;
			if (i < 0 || i >= Scenes.Count) { if (Scenes.Count > 0) Debug.LogWarning("Loader: Scenes.json has no scene " + i); return; }
			var ctx = new Ctx { File = "Scenes.json[" + i + "]", IsScene = true, Scene = scene };
			if (!(Scenes[i] is JObject sj)) { Warn(ctx, "scene entry is not an object"); return; }
			foreach (var p in sj.Properties()) if (p.Name != "name" && p.Name != "objects") Warn(ctx, "unknown scene key '" + p.Name + "'");
			Quiet(() =>
			{
				foreach (var o in (sj["objects"] as JArray) ?? new JArray())
				{
					if (!(o is JObject jo)) { Warn(ctx, "scene object is not an object"); continue; }
					var go = BuildRootGameObject(jo, ctx);
					go.m_Scene = scene;
				}
				Finish(ctx);
				return 0;
			});
		}

		// ---------- bundles ----------
		static readonly Dictionary<string, Object[]> s_Bundles = new Dictionary<string, Object[]>();
		internal static Object[] LoadBundle(string path)
		{
			var file = path + ".json";
			if (!File.Exists(file))
			{
				int k = file.Replace('\\', '/').LastIndexOf("/Assets/", StringComparison.Ordinal);
				var alt = k < 0 ? null : Path.Combine(Root, file.Substring(k + 1));
				if (alt == null || !File.Exists(alt)) { Debug.LogError("Unable to open archive file: " + path); return null; }
				file = alt;
			}
			file = Path.GetFullPath(file);
			if (s_Bundles.TryGetValue(file, out var cached)) return cached;
			var ctx = new Ctx { File = Path.GetFileName(file) };
			JObject j;
			try { j = JObject.Parse(File.ReadAllText(file)); }
			catch (Exception e) { Debug.LogError("Loader: " + file + ": " + e.Message); return s_Bundles[file] = new Object[0]; }
			s_Bundles[file] = new Object[0];
			foreach (var p in j.Properties()) if (p.Name != "assets") Warn(ctx, "unknown bundle key '" + p.Name + "'");
			var list = new List<Object>();
			Quiet(() =>
			{
				foreach (var a in (j["assets"] as JArray) ?? new JArray())
				{
					if (!(a is JObject ja)) { Warn(ctx, "asset entry is not an object"); continue; }
					var o = BuildEntry(ja, ctx);
					if (o != null) list.Add(o);
				}
				Finish(ctx);
				return 0;
			});
			return s_Bundles[file] = list.ToArray();
		}

		// ---------- Resources ----------
		static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>();
		static readonly HashSet<string> s_Loading = new HashSet<string>();
		internal static Object LoadResource(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			type ??= typeof(Object);
			var baseName = Path.Combine(Root, "Assets", "Resources", path.Replace('\\', '/').TrimStart('/'));
			Object o = null;
			if (type.IsAssignableFrom(typeof(TextAsset)) && type != typeof(Object))
			{
				foreach (var ext in new[] { ".txt", ".bytes" })
					if (File.Exists(baseName + ext)) return Cache("text:" + path, () => new TextAsset(File.ReadAllText(baseName + ext)) { name = Path.GetFileName(path) });
				if (File.Exists(baseName + ".json"))
				{
					var raw = File.ReadAllText(baseName + ".json");
					JToken head = null;
					try { head = JToken.Parse(raw)["type"]; } catch { }
					o = head != null && head.Type == JTokenType.String && typeof(TextAsset).IsAssignableFrom(FindType((string)head, typeof(Object), null) ?? typeof(Object))
						? LoadJsonResource(path, baseName + ".json") : Cache("text:" + path, () => new TextAsset(raw) { name = Path.GetFileName(path) });
				}
			}
			else if (File.Exists(baseName + ".json")) o = LoadJsonResource(path, baseName + ".json");
			else if (type == typeof(Object) && File.Exists(baseName + ".txt")) return Cache("text:" + path, () => new TextAsset(File.ReadAllText(baseName + ".txt")) { name = Path.GetFileName(path) });
			if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
			return type.IsInstanceOfType(o) ? o : null;
		}
		static Object Cache(string key, Func<Object> make) => s_Resources.TryGetValue(key, out var o) ? o : s_Resources[key] = make();
		static Object LoadJsonResource(string path, string file)
		{
			if (s_Resources.TryGetValue(path, out var c)) return c;
			if (!s_Loading.Add(path)) return null;
			var ctx = new Ctx { File = "Resources/" + path + ".json" };
			try
			{
				var j = JObject.Parse(File.ReadAllText(file));
				if (j["name"] == null) j["name"] = Path.GetFileName(path);
				return s_Resources[path] = Quiet(() => { var o = BuildEntry(j, ctx); Finish(ctx); return o; });
			}
			catch (Exception e) { Debug.LogError("Loader: " + file + ": " + e.Message); return s_Resources[path] = null; }
			finally { s_Loading.Remove(path); }
		}

		// ---------- building ----------
		// Loaded objects are built quietly: the runtime's hooks (Awake/OnEnable...) do not fire while building.
		static T Quiet<T>(Func<T> f)
		{
			var a = GameObject.Created; var b = GameObject.ComponentAdded; var c = GameObject.ActiveChanged; var d = Transform.ParentChanged; var e = Behaviour.EnabledChanged;
			GameObject.Created = null; GameObject.ComponentAdded = null; GameObject.ActiveChanged = null; Transform.ParentChanged = null; Behaviour.EnabledChanged = null;
			try { return f(); }
			finally
			{
				GameObject.Created ??= a; GameObject.ComponentAdded ??= b; GameObject.ActiveChanged ??= c; Transform.ParentChanged ??= d; Behaviour.EnabledChanged ??= e;
			}
		}

		static Object BuildEntry(JObject j, Ctx ctx)
		{
			var tn = (string)j["type"];
			if (tn == null || tn == "GameObject" || j["components"] != null || j["children"] != null)
			{
				if (tn != null && tn != "GameObject") Warn(ctx, "entry '" + j["name"] + "' has both type and components");
				return BuildRootGameObject(j, ctx, "type");
			}
			var t = FindType(tn, typeof(Object), ctx);
			if (t == null) return null;
			if (typeof(Component).IsAssignableFrom(t))
			{
				var w = new JObject { ["name"] = j["name"], ["components"] = new JObject { [tn] = new JObject(j.Properties().Where(p => p.Name != "type" && p.Name != "name")) } };
				return BuildRootGameObject(w, ctx);
			}
			return BuildAsset(j, t, ctx);
		}

		static Object BuildAsset(JObject j, Type t, Ctx ctx)
		{
			if (t.IsAbstract || t == typeof(GameObject)) { Warn(ctx, "cannot create an asset of type " + t.Name); return null; }
			var a = NewAsset(t, (string)j["name"] ?? "");
			if (j["name"] == null) Warn(ctx, "asset of type " + t.Name + " has no name");
			var prev = ctx.CurrentRoot; ctx.CurrentRoot = null;
			foreach (var p in j.Properties()) if (p.Name != "type" && p.Name != "name") SetMember(a, p.Name, p.Value, ctx, null, a.name + "/" + t.Name);
			ctx.CurrentRoot = prev;
			ctx.Assets.Add(a);
			return a;
		}

		static GameObject BuildRootGameObject(JObject j, Ctx ctx, string alsoAllowed = null)
		{
			var go = BuildGameObject(j, null, ctx, alsoAllowed);
			ctx.Roots.Add(go);
			return go;
		}

		static readonly HashSet<string> s_GoKeys = new HashSet<string> { "name", "active", "tag", "layer", "components", "children", "isStatic" };
		static GameObject BuildGameObject(JObject j, Transform parent, Ctx ctx, string alsoAllowed = null)
		{
			var name = (string)j["name"];
			if (name == null) { Warn(ctx, "a GameObject without name"); name = "GameObject"; }
			var go = new GameObject(name);
			ctx.Built.Add(go);
			if (parent != null) { go.transform.m_Parent = parent; parent.m_Children.Add(go.transform); }
			else ctx.CurrentRoot = go;
			foreach (var p in j.Properties()) if (!s_GoKeys.Contains(p.Name) && p.Name != alsoAllowed) Warn(ctx, name + ": unknown GameObject key '" + p.Name + "'");
			if (j["active"] != null) go.m_ActiveSelf = (bool)j["active"];
			if (j["tag"] != null) go.tag = (string)j["tag"];
			if (j["isStatic"] != null) go.isStatic = (bool)j["isStatic"];
			var layer = j["layer"];
			if (layer != null) go.layer = layer.Type == JTokenType.String && !int.TryParse((string)layer, out _) ? Math.Max(0, LayerMask.NameToLayer((string)layer)) : (int)layer;
			if (j["components"] is JObject comps)
			{
				var claimed = new HashSet<Component>();
				foreach (var p in comps.Properties())
				{
					var t = FindType(p.Name, typeof(Component), ctx);
					if (t == null) continue;
					if (t.IsAbstract) { Warn(ctx, name + ": component type " + t.Name + " is abstract"); continue; }
					Component c = typeof(Transform).IsAssignableFrom(t) ? go.AddComponent(t)
						: go.m_Components.FirstOrDefault(x => x.GetType() == t && !claimed.Contains(x)) ?? go.AddComponent(t);
					claimed.Add(c);
					if (p.Value is JObject fields) foreach (var f in fields.Properties()) SetMember(c, f.Name, f.Value, ctx, null, name + "/" + t.Name);
					else if (p.Value.Type != JTokenType.Null) Warn(ctx, name + "/" + t.Name + ": component value must be an object");
				}
			}
			else if (j["components"] != null) Warn(ctx, name + ": 'components' must be an object");
			if (j["children"] is JArray ch)
				foreach (var c in ch) { if (c is JObject cj) BuildGameObject(cj, go.transform, ctx); else Warn(ctx, name + ": child is not an object"); }
			return go;
		}

		// ---------- members ----------
		sealed class Member { public Type Type; public Func<object, object> Get; public Action<object, object> Set; }
		static readonly Dictionary<(Type, string), Member> s_Members = new Dictionary<(Type, string), Member>();
		static bool Serialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
		/// <summary>
		/// A key may also name a property with a setter, an auto-property's backing field, or a
		/// field named with an m_ or underscore prefix even when it is private without
		/// [SerializeField]; Unity's serializer loads only serialized fields, so such keys reach
		/// members Unity would never load.
		/// </summary>
		static Member FindMember(Type type, string key)
		{
			if (s_Members.TryGetValue((type, key), out var m)) return m;
			Member Of(FieldInfo f) => f == null ? null : new Member { Type = f.FieldType, Get = f.GetValue, Set = f.SetValue };
			var chain = new List<Type>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType) chain.Add(t);
			m = Of(chain.Select(t => t.GetField(key, Inst)).FirstOrDefault(f => f != null && Serialized(f)))
				?? Of(chain.SelectMany(t => t.GetFields(Inst)).FirstOrDefault(f => Serialized(f) && f.GetCustomAttributes<FormerlySerializedAsAttribute>().Any(a => a.oldName == key)));
			if (m == null)
			{
				var prop = chain.Select(t => t.GetProperty(key, Inst)).FirstOrDefault(p => p != null && p.GetIndexParameters().Length == 0);
				if (prop != null)
				{
					var setter = chain.Select(t => t.GetProperty(key, Inst)?.GetSetMethod(true)).FirstOrDefault(x => x != null);
					if (setter != null) m = new Member { Type = prop.PropertyType, Get = prop.GetValue, Set = (o, v) => setter.Invoke(o, new[] { v }) };
					else m = Of(prop.DeclaringType.GetField("<" + key + ">k__BackingField", Inst));
				}
			}
			if (m == null && key.Length > 0)
			{
				var alt = new[] { "m_" + char.ToUpperInvariant(key[0]) + key.Substring(1), "_" + key };
				m = Of(chain.SelectMany(t => alt.Select(a => t.GetField(a, Inst))).FirstOrDefault(f => f != null && !f.IsStatic && !f.IsInitOnly));
			}
			return s_Members[(type, key)] = m;
		}

		static void MarkNull(Ctx ctx, object target, string key)
		{
			if (!ctx.Nulls.TryGetValue(target, out var set)) ctx.Nulls[target] = set = new HashSet<string>();
			set.Add(key); set.Add("<" + key + ">k__BackingField"); set.Add("_" + key);
			if (key.Length > 0) set.Add("m_" + char.ToUpperInvariant(key[0]) + key.Substring(1));
		}

		static void SetMember(object target, string key, JToken tok, Ctx ctx, Action afterChange, string where)
		{
			var m = FindMember(target.GetType(), key);
			if (m == null)
			{
				var f = target.GetType().GetField(key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
				Warn(ctx, where + ": " + (f != null ? "field '" + key + "' is not serialized (private without [SerializeField] or readonly)" : "no field '" + key + "'"));
				return;
			}
			Action<object> store = v => { try { m.Set(target, v); afterChange?.Invoke(); } catch (Exception e) { Warn(ctx, where + "." + key + ": " + (e.InnerException ?? e).Message); } };
			if (tok.Type == JTokenType.Null) MarkNull(ctx, target, key);
			object cur = null;
			try { cur = m.Get(target); } catch { }
			var v = Convert(tok, m.Type, cur, store, ctx, where + "." + key, 0);
			store(v);
		}

		static object Convert(JToken tok, Type t, object existing, Action<object> store, Ctx ctx, string where, int depth)
		{
			try
			{
				if (tok.Type == JTokenType.Null) return t.IsValueType ? existing ?? Activator.CreateInstance(t) : null;
				var nt = Nullable.GetUnderlyingType(t);
				if (nt != null) return Convert(tok, nt, null, store, ctx, where, depth);
				if (typeof(Object).IsAssignableFrom(t))
				{
					if (tok.Type == JTokenType.String)
					{
						var name = (string)tok; var owner = ctx.CurrentRoot;
						ctx.Pending.Add(() => store(Resolve(name, t, ctx, owner, where)));
						return null;
					}
					if (tok is JObject jo && jo["components"] == null)
					{
						var at = jo["type"] != null ? FindType((string)jo["type"], typeof(Object), ctx) : t;
						if (at != null && t.IsAssignableFrom(at)) return BuildAsset(jo, at, ctx);
					}
					Warn(ctx, where + ": a reference must be a name string");
					return existing;
				}
				if (t == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Newtonsoft.Json.Formatting.None);
				if (t.IsEnum)
				{
					if (tok.Type == JTokenType.Integer) return Enum.ToObject(t, (long)tok);
					var s = ((string)tok).Replace('|', ',');
					if (s.Split(',').All(n => Enum.GetNames(t).Contains(n.Trim())) && Enum.TryParse(t, s, false, out var ev)) return ev;
					Warn(ctx, where + ": '" + s + "' is not a member of enum " + t.Name);
					return existing ?? Activator.CreateInstance(t);
				}
				if (t.IsPrimitive || t == typeof(decimal)) return tok.ToObject(t);
				if (t.IsArray)
				{
					var et = t.GetElementType(); var src = tok as JArray ?? new JArray(tok);
					var arr = Array.CreateInstance(et, src.Count);
					for (int i = 0; i < src.Count; i++) { int k = i; arr.SetValue(Convert(src[i], et, null, v => { arr.SetValue(v, k); }, ctx, where + "[" + i + "]", depth + 1), i); }
					return arr;
				}
				if (t.IsGenericType && typeof(IList).IsAssignableFrom(t) && t.GetGenericArguments().Length == 1)
				{
					var et = t.GetGenericArguments()[0]; var src = tok as JArray ?? new JArray(tok);
					var list = (IList)Activator.CreateInstance(t);
					for (int i = 0; i < src.Count; i++)
					{
						int k = i; list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
						list[i] = Convert(src[i], et, null, v => { list[k] = v; }, ctx, where + "[" + i + "]", depth + 1);
					}
					return list;
				}
				// Unity's serializer does not serialize dictionaries, but here a generic
				// IDictionary member is filled from a JSON object, each key converted from its
				// property name.
				if (t.IsGenericType && typeof(IDictionary).IsAssignableFrom(t) && tok is JObject dj)
				{
					var ga = t.GetGenericArguments(); var dict = (IDictionary)Activator.CreateInstance(t);
					foreach (var p in dj.Properties())
					{
						var key = Convert(new JValue(p.Name), ga[0], null, _ => { }, ctx, where, depth + 1);
						if (key != null) dict[key] = Convert(p.Value, ga[1], null, v => { dict[key] = v; }, ctx, where + "." + p.Name, depth + 1);
					}
					return dict;
				}
				if (tok is JArray ja) return FromArray(ja, t, existing, ctx, where);
				if (tok is JValue jv)
				{
					if (jv.Type == JTokenType.String && (t == typeof(Color) || t == typeof(Color32)) && ColorUtility.TryParseHtmlString((string)jv, out var col)) return t == typeof(Color) ? col : (object)(Color32)col;
					foreach (var op in t.GetMethods(BindingFlags.Public | BindingFlags.Static).Where(mi => (mi.Name == "op_Implicit" || mi.Name == "op_Explicit") && mi.ReturnType == t))
					{
						var pt = op.GetParameters()[0].ParameterType;
						if (pt.IsPrimitive || pt == typeof(string)) try { return op.Invoke(null, new[] { jv.ToObject(pt) }); } catch { }
					}
					Warn(ctx, where + ": cannot read " + jv.Type + " as " + t.Name);
					return existing;
				}
				if (tok is JObject obj)
				{
					if (depth > MaxDataDepth) { Warn(ctx, where + ": too deep"); return existing; }
					object inst = t.IsValueType ? (existing ?? Activator.CreateInstance(t)) : existing ?? New(t);
					if (inst == null) { Warn(ctx, where + ": cannot create " + t.Name); return null; }
					Action after = t.IsValueType ? () => store(inst) : (Action)null;
					foreach (var p in obj.Properties()) SetMember(inst, p.Name, p.Value, ctx, after, where);
					return inst;
				}
			}
			catch (Exception e) { Warn(ctx, where + ": " + (e.InnerException ?? e).Message); return existing; }
			Warn(ctx, where + ": cannot read " + tok.Type + " as " + t.Name);
			return existing;
		}

		static object FromArray(JArray a, Type t, object existing, Ctx ctx, string where)
		{
			bool Num(Type p) => p.IsPrimitive && p != typeof(bool) && p != typeof(char);
			object[] Args(ParameterInfo[] ps) => ps.Select((p, i) => a[i].ToObject(p.ParameterType)).ToArray();
			var ctor = t.GetConstructors().FirstOrDefault(c => { var ps = c.GetParameters(); return ps.Length == a.Count && ps.All(p => Num(p.ParameterType)); });
			if (ctor != null) return ctor.Invoke(Args(ctor.GetParameters()));
			var mk = t.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(mi => mi.Name == "Euler" && mi.ReturnType == t && mi.GetParameters().Length == a.Count && mi.GetParameters().All(p => Num(p.ParameterType)));
			if (mk != null) return mk.Invoke(null, Args(mk.GetParameters()));
			var fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
			if (fs.Length >= a.Count && fs.Take(a.Count).All(f => Num(f.FieldType)))
			{
				object inst = existing ?? (t.IsValueType ? Activator.CreateInstance(t) : New(t));
				for (int i = 0; i < a.Count; i++) fs[i].SetValue(inst, a[i].ToObject(fs[i].FieldType));
				return inst;
			}
			Warn(ctx, where + ": cannot read an array as " + t.Name);
			return existing;
		}

		static object New(Type t)
		{
			if (t.IsAbstract || t.IsInterface) return null;
			try { return Activator.CreateInstance(t, true); } catch { }
			try { return RuntimeHelpers.GetUninitializedObject(t); } catch { return null; }
		}

		// A UnityEngine.Object that is not a component: ScriptableObject.CreateInstance, else any constructor.
		static Object NewAsset(Type t, string name)
		{
			Object o;
			if (typeof(ScriptableObject).IsAssignableFrom(t)) o = ScriptableObject.CreateInstance(t);
			else if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) o = (Object)Activator.CreateInstance(t, true);
			else
			{
				var c = t.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				if (c != null) o = (Object)c.Invoke(c.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray());
				else { o = (Object)RuntimeHelpers.GetUninitializedObject(t); typeof(Object).GetConstructor(Type.EmptyTypes).Invoke(o, null); }
			}
			o.name = name;
			return o;
		}
		static bool IsAssetType(Type t) => typeof(Object).IsAssignableFrom(t) && t != typeof(Object) && t != typeof(GameObject) && !typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface;

		// ---------- references ----------
		static readonly Dictionary<(Type, string), Object> s_Blanks = new Dictionary<(Type, string), Object>();
		static IEnumerable<Object> LoadedAssets() => s_Bundles.Values.SelectMany(a => a).Concat(AssetBundle.s_Loaded.SelectMany(b => b.m_Assets)).Concat(s_Resources.Values).Where(o => !ReferenceEquals(o, null));

		static GameObject FindIn(GameObject root, string path)
		{
			if (path == "." || path == root.name) return root;
			var t = root.transform.Find(path);
			if (t == null && path.StartsWith(root.name + "/")) t = root.transform.Find(path.Substring(root.name.Length + 1));
			if (t == null && !path.Contains('/')) t = root.GetComponentsInChildren<Transform>(true).FirstOrDefault(x => x.gameObject.name == path);
			return t?.gameObject;
		}

		static Object Resolve(string name, Type t, Ctx ctx, GameObject owner, string where)
		{
			bool sceneType = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t == typeof(Object);
			if (sceneType)
			{
				GameObject go = owner != null ? FindIn(owner, name) : null;
				foreach (var r in ctx.Roots) { if (go != null) break; if (r != owner && (r.name == name || name.StartsWith(r.name + "/"))) go = FindIn(r, name); }
				if (go == null && !name.Contains('/')) go = ctx.Roots.Where(r => r != owner).Select(r => FindIn(r, name)).FirstOrDefault(g => g != null);
				if (go == null) go = LoadedAssets().OfType<GameObject>().FirstOrDefault(g => g.name == name) ?? LoadResource(name, typeof(GameObject)) as GameObject;
				if (go != null)
				{
					if (t == typeof(GameObject) || t == typeof(Object)) return go;
					var c = go.GetComponent(t);
					// An object built by this loader that lacks the requested component gets one
					// added so the reference resolves; Unity never adds components while loading a
					// reference.
					if (c == null && ctx.Built.Contains(go) && !t.IsAbstract) c = go.AddComponent(t);
					if (c == null) Warn(ctx, where + ": '" + name + "' has no " + t.Name);
					return c;
				}
				if (t != typeof(Object)) { Warn(ctx, where + ": no object '" + name + "' for a " + t.Name + " (a placeholder is used)"); return null; }
			}
			var a = ctx.Assets.FirstOrDefault(x => x.name == name && t.IsInstanceOfType(x)) ?? LoadedAssets().FirstOrDefault(x => x.name == name && t.IsInstanceOfType(x)) ?? LoadResource(name, t);
			if (a != null) return a;
			if (!IsAssetType(t)) { Warn(ctx, where + ": no asset '" + name + "' of type " + t.Name); return null; }
			// A name that resolves nowhere yields a blank asset of that type, cached per type and
			// name, where Unity would leave the missing reference null.
			if (!s_Blanks.TryGetValue((t, name), out a)) { s_Blanks[(t, name)] = a = NewAsset(t, name); ctx.Assets.Add(a); }
			return a;
		}

		// ---------- finishing: references, placeholders ----------
		static void Finish(Ctx ctx)
		{
			for (int i = 0; i < ctx.Pending.Count; i++) ctx.Pending[i]();
			ctx.Pending.Clear();
			foreach (var go in ctx.Roots.SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(x => x.gameObject).ToList())
				foreach (var c in go.m_Components.ToList()) Fill(c, go, 0, ctx);
			foreach (var a in ctx.Assets.ToList()) Fill(a, null, 0, ctx);
			foreach (var root in ctx.IsScene ? ctx.Standalone : ctx.Roots.Concat(ctx.Standalone))
			{
				if (!ctx.IsScene || ctx.Standalone.Contains(root)) root.m_Scene = default;
				foreach (var x in root.GetComponentsInChildren<Transform>(true)) GameObject.s_All.Remove(x.gameObject);
			}
		}

		static IEnumerable<FieldInfo> PlaceholderFields(Type type)
		{
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Inst))
					if (Serialized(f) && !f.IsDefined(typeof(HideInInspector), true) && !typeof(Delegate).IsAssignableFrom(f.FieldType)) yield return f;
		}
		static bool IsDataClass(Type t) => !t.IsValueType && !typeof(Object).IsAssignableFrom(t) && ObjectCloner.IsSerializable(t) && !t.IsArray && !t.IsGenericType;
		static bool IsDataStruct(Type t) => t.IsValueType && !t.IsPrimitive && !t.IsEnum && t.IsDefined(typeof(SerializableAttribute), false);

		// host: a component or asset (placeholders at depth) or a data object (owner carries them).
		static void Fill(object host, GameObject hostGo, int depth, Ctx ctx, int dataDepth = 0, List<Type> stack = null)
		{
			ctx.Nulls.TryGetValue(host, out var nulls);
			// Null strings become empty and null arrays, lists and serializable data objects get
			// new instances, as in Unity's serializer; a key the JSON set to null explicitly
			// (ctx.Nulls) is left alone.
			foreach (var f in PlaceholderFields(host.GetType()))
			{
				if (nulls != null && nulls.Contains(f.Name)) continue;
				var ft = f.FieldType; var v = f.GetValue(host);
				if (typeof(Object).IsAssignableFrom(ft))
				{
					var n = f.Name.StartsWith("<") ? f.Name.Substring(1, f.Name.IndexOf('>') - 1) : f.Name;
					// Unlike Unity, which leaves an unassigned object reference null, a null
					// GameObject, component or asset field gets a newly built placeholder here, up
					// to MaxPlaceholderDepth levels of placeholders inside placeholders.
					if (ReferenceEquals(v, null) && depth < MaxPlaceholderDepth) { var p = Placeholder(ft, n, hostGo, depth, ctx); if (p != null) f.SetValue(host, p); }
				}
				else if (ft == typeof(string)) { if (v == null) f.SetValue(host, ""); }
				else if (ft.IsArray || ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
				{
					if (v == null && ObjectCloner.IsSerializable(ft)) f.SetValue(host, v = ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
					if (v is IList l && dataDepth < MaxDataDepth)
						for (int i = 0; i < l.Count; i++)
						{
							var e = l[i];
							if (e != null && (IsDataClass(e.GetType()) || IsDataStruct(e.GetType()))) { Fill(e, hostGo, depth, ctx, dataDepth + 1, stack); if (e.GetType().IsValueType) l[i] = e; }
						}
				}
				else if (IsDataClass(ft) || IsDataStruct(ft))
				{
					stack ??= new List<Type>();
					if (dataDepth >= MaxDataDepth || stack.Contains(ft)) continue;
					if (v == null) { v = New(ft); if (v == null) continue; f.SetValue(host, v); }
					stack.Add(ft);
					Fill(v, hostGo, depth, ctx, dataDepth + 1, stack);
					stack.Remove(ft);
					if (ft.IsValueType) f.SetValue(host, v);
				}
			}
		}

		static Object Placeholder(Type ft, string name, GameObject hostGo, int depth, Ctx ctx)
		{
			if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))
			{
				if (ft.IsAbstract) return null;
				var go = new GameObject(name);
				if (ctx.IsScene && hostGo != null) go.m_Scene = ctx.Scene;
				if (hostGo != null) { go.transform.m_Parent = hostGo.transform; hostGo.transform.m_Children.Add(go.transform); }
				else ctx.Standalone.Add(go);
				ctx.Built.Add(go);
				Object r = go;
				if (ft != typeof(GameObject)) r = go.AddComponent(ft);
				foreach (var c in go.m_Components.ToList()) Fill(c, go, depth + 1, ctx);
				return r;
			}
			if (!IsAssetType(ft)) return null;
			var a = NewAsset(ft, name);
			Fill(a, null, depth + 1, ctx);
			return a;
		}

		// ---------- types ----------
		static Dictionary<string, List<Type>> s_TypeIndex;
		static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();
		static int s_AsmCount;
		static void IndexTypes()
		{
			foreach (var f in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				var n = Path.GetFileNameWithoutExtension(f);
				if (n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib" || n.StartsWith("Newtonsoft") || n.StartsWith("xunit") || n.StartsWith("NUnit")) continue;
				if (AppDomain.CurrentDomain.GetAssemblies().Any(a => a.GetName().Name == n)) continue;
				try { Assembly.Load(AssemblyName.GetAssemblyName(f)); } catch { }
			}
			s_TypeIndex = new Dictionary<string, List<Type>>();
			s_AsmCount = AppDomain.CurrentDomain.GetAssemblies().Length;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm.IsDynamic) continue;
				Type[] ts;
				try { ts = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
				foreach (var t in ts)
				{
					if (!typeof(Object).IsAssignableFrom(t)) continue;
					foreach (var k in new[] { t.Name, t.FullName, t.FullName.Replace('+', '.') }.Distinct())
					{
						if (!s_TypeIndex.TryGetValue(k, out var l)) s_TypeIndex[k] = l = new List<Type>();
						l.Add(t);
					}
				}
			}
		}
		static Type FindType(string name, Type baseType, Ctx ctx)
		{
			var key = baseType.Name + ":" + name;
			if (!s_TypeCache.TryGetValue(key, out var t))
			{
				if (s_TypeIndex == null || !s_TypeIndex.ContainsKey(name) && AppDomain.CurrentDomain.GetAssemblies().Length != s_AsmCount) IndexTypes();
				var cands = s_TypeIndex.TryGetValue(name, out var l) ? l.Where(baseType.IsAssignableFrom).Distinct().ToList() : new List<Type>();
				s_TypeCache[key] = t = cands.OrderBy(x => x.Namespace != null && x.Namespace.StartsWith("UnityEngine") ? 0 : 1).FirstOrDefault();
				if (cands.Count > 1) Debug.LogWarning("Loader: type name '" + name + "' is ambiguous (" + string.Join(", ", cands.Select(x => x.FullName)) + "); using " + t.FullName);
			}
			if (t == null) Warn(ctx, "unknown " + (baseType == typeof(Component) ? "component " : "") + "type '" + name + "'");
			return t;
		}

		static void Warn(Ctx ctx, string msg) => Debug.LogWarning("Loader: " + (ctx?.File ?? "") + ": " + msg);
	}
}
