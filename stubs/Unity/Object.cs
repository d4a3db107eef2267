// Stand-in for UnityEngine core object model: Object, Component, Behaviour, MonoBehaviour, GameObject, Transform, RectTransform, ScriptableObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal int m_InstanceID;
		internal bool m_Destroyed;
		internal bool m_DontDestroy;
		string m_Name;

		public Object() { m_InstanceID = System.Threading.Interlocked.Decrement(ref s_NextId); }

		public virtual string name { get => m_Name ?? ""; set => m_Name = value; }
		public int GetInstanceID() => m_InstanceID;
		public override int GetHashCode() => m_InstanceID;
		public override bool Equals(object other) => other is Object o ? Compare(this, o) : (other == null && m_Destroyed);
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal bool IsAlive => !m_Destroyed;
		static bool Compare(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null), bn = ReferenceEquals(b, null);
			if (an && bn) return true;
			if (bn) return a.m_Destroyed;
			if (an) return b.m_Destroyed;
			return a.m_InstanceID == b.m_InstanceID;
		}
		public static bool operator ==(Object x, Object y) => Compare(x, y);
		public static bool operator !=(Object x, Object y) => !Compare(x, y);
		public static implicit operator bool(Object exists) => !Compare(exists, null);

		// Instantiate: the runtime step replaces this with a full deep clone with reference remapping.
		public static Object Instantiate(Object original) => ObjectCloner.Clone(original, null, false);
		public static Object Instantiate(Object original, Transform parent) => ObjectCloner.Clone(original, parent, false);
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => ObjectCloner.Clone(original, parent, instantiateInWorldSpace);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => ObjectCloner.Clone(original, null, false, position, rotation);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) => ObjectCloner.Clone(original, parent, false, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)ObjectCloner.Clone(original, null, false);
		public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)ObjectCloner.Clone(original, parent, false);
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)ObjectCloner.Clone(original, parent, worldPositionStays);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)ObjectCloner.Clone(original, null, false, position, rotation);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)ObjectCloner.Clone(original, parent, false, position, rotation);

		// Destroy: the player loop (StandIn.Player) defers it to the end of the frame (or t seconds) with OnDisable/OnDestroy; t < 0 = now.
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (!ReferenceEquals(obj, null)) DestroyHandler(obj, Math.Max(0f, t)); }
		public static void DestroyImmediate(Object obj) { if (!ReferenceEquals(obj, null)) DestroyHandler(obj, -1f); }
		/// <summary>
		/// The flag is ignored here; Unity refuses to destroy an asset unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) => DestroyImmediate(obj);
		/// <summary>
		/// The default handler ignores the delay and destroys at once, sending no OnDisable or
		/// OnDestroy, unlike Unity, which waits until the end of the frame.
		/// </summary>
		internal static Action<Object, float> DestroyHandler = (o, t) => DestroyNow(o);
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go) go.DestroyInternal();
			else if (obj is Component c)
			{
				// Destroying a Transform takes down its whole GameObject in this stub, whereas
				// Unity refuses to destroy a Transform component and logs an error.
				if (c is Transform && c.gameObject != null && !c.gameObject.m_Destroyed) { c.gameObject.DestroyInternal(); return; }
				c.m_Destroyed = true;
				c.gameObject?.m_Components.Remove(c);
			}
			else obj.m_Destroyed = true;
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			// Unity only honours DontDestroyOnLoad for root objects and warns otherwise; this stub
			// instead moves the root of a child's hierarchy into the persistent scene.
			go = go.transform.root.gameObject;
			go.m_DontDestroy = true;
			go.m_Scene = Scene.DontDestroyScene;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		public static Object[] FindObjectsOfType(Type type)
		{
			var list = new List<Object>();
			var all = GameObject.s_All;
			for (int i = 0; i < all.Count; i++)
			{
				var go = all[i];
				if (go.m_Destroyed) continue;
				int before = list.Count;
				if (type.IsInstanceOfType(go)) list.Add(go);
				else foreach (var c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) list.Add(c);
				if (list.Count > before && (!go.activeInHierarchy || !go.InScene)) list.RemoveRange(before, list.Count - before);
			}
			return list.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.transform;
		public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public bool CompareTag(string tag) => gameObject.CompareTag(tag);

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public void GetComponents<T>(List<T> results) => gameObject.GetComponents(results);
		public Component[] GetComponents(Type type) => gameObject.GetComponents(type);
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => gameObject.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => gameObject.GetComponentsInChildren(includeInactive, result);
		public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive = false) => gameObject.GetComponentsInParent<T>(includeInactive);
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.SendMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => gameObject.BroadcastMessage(methodName, parameter, options);
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set { if (m_Enabled == value) return; m_Enabled = value; EnabledChanged?.Invoke(this, value); } }
		public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
		internal static Action<Behaviour, bool> EnabledChanged;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
		internal readonly List<PendingInvoke> m_Invokes = new List<PendingInvoke>();
		internal bool m_Awoken, m_Started, m_Active; // m_Active: OnEnable sent, OnDisable not yet
		internal class PendingInvoke { public string method; public float time; public float repeat = -1; }

		public bool useGUILayout { get; set; } = true;
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!"); return null; }
			var c = new Coroutine(this, routine);
			m_Coroutines.Add(c); CoroutineStarted?.Invoke(c);
			return c;
		}
		public void StopCoroutine(Coroutine routine) { if (routine == null) return; routine.m_Done = true; m_Coroutines.Remove(routine); }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in m_Coroutines.ToArray()) if (c.m_Routine == routine) StopCoroutine(c); }
		public void StopAllCoroutines() { foreach (var c in m_Coroutines) c.m_Done = true; m_Coroutines.Clear(); }
		public void Invoke(string methodName, float time) => m_Invokes.Add(new PendingInvoke { method = methodName, time = Time.time + time });
		public void InvokeRepeating(string methodName, float time, float repeatRate) => m_Invokes.Add(new PendingInvoke { method = methodName, time = Time.time + time, repeat = repeatRate });
		public void CancelInvoke() => m_Invokes.Clear();
		public void CancelInvoke(string methodName) => m_Invokes.RemoveAll(i => i.method == methodName);
		public bool IsInvoking(string methodName) => m_Invokes.Any(i => i.method == methodName);
		public bool IsInvoking() => m_Invokes.Count > 0;
		public static void print(object message) => Debug.Log(message);
		internal static Action<Coroutine> CoroutineStarted;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
		/// <summary>
		/// No Awake or OnEnable is sent to the new instance here, unlike Unity's CreateInstance.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) { var o = (ScriptableObject)Activator.CreateInstance(type, true); o.name = ""; return o; }
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public sealed class GameObject : Object
	{
		internal static readonly List<GameObject> s_All = new List<GameObject>();
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal Scene m_Scene;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, (Type[])null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_Scene = SceneManager.GetActiveScene();
			m_Transform = new Transform();
			Attach(m_Transform);
			s_All.Add(this);
			if (components != null) foreach (var t in components) AddComponent(t);
			Created?.Invoke(this);
		}
		internal static Action<GameObject> Created;

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any integer is kept here; Unity rejects layers outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted here and null turns into Untagged, whereas Unity throws for a tag
		/// not defined in the project. CompareTag below likewise just compares strings, where Unity
		/// logs an error for an unknown tag.
		/// </summary>
		public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
		public bool CompareTag(string tag) => m_Tag == tag;
		public bool isStatic { get; set; }
		public Scene scene => m_Transform.root.gameObject.m_Scene;
		internal bool InScene => scene.IsValid(); // false for assets (prefabs in bundles / Resources)
		public bool activeSelf => m_ActiveSelf;
		public bool activeInHierarchy { get { for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.gameObject.m_ActiveSelf) return false; return true; } }
		[Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy) ActiveChanged?.Invoke(this, !was);
		}
		internal static Action<GameObject, bool> ActiveChanged;

		void Attach(Component c) { c.m_GameObject = this; m_Components.Add(c); }

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		/// <summary>
		/// DisallowMultipleComponent is not checked here, so a second instance of such a type is
		/// added, which Unity refuses.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (req != null && req != componentType && GetComponent(req) == null && !req.IsAbstract) AddComponent(req);
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType.IsInstanceOfType(m_Transform)) return m_Transform;
				var nt = (Transform)Activator.CreateInstance(componentType, true);
				nt.TakeOver(m_Transform);
				m_Components[m_Components.IndexOf(m_Transform)] = nt;
				nt.m_GameObject = this;
				m_Transform.m_Destroyed = true;
				m_Transform = nt;
				return nt;
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			ComponentAdded?.Invoke(c);
			return c;
		}
		internal static Action<Component> ComponentAdded;

		public T GetComponent<T>() { foreach (var c in m_Components) if (c is T t && !c.m_Destroyed) return t; return default; }
		public Component GetComponent(Type type) { foreach (var c in m_Components) if (type.IsInstanceOfType(c) && !c.m_Destroyed) return c; return null; }
		public Component GetComponent(string type) { foreach (var c in m_Components) if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c; return null; }
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public T[] GetComponents<T>() => m_Components.Where(c => !c.m_Destroyed).OfType<T>().ToArray();
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
		public Component[] GetComponents(Type type) => m_Components.Where(c => !c.m_Destroyed && type.IsInstanceOfType(c)).ToArray();

		IEnumerable<GameObject> Descendants(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (var ch in m_Transform.m_Children.ToArray())
				if (includeInactive || ch.gameObject.m_ActiveSelf)
					foreach (var d in ch.gameObject.Descendants(includeInactive)) yield return d;
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive) { foreach (var g in Descendants(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; } return default; }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { foreach (var g in Descendants(includeInactive)) { var c = g.GetComponent(type); if (c != null) return c; } return null; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Descendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(GetComponentsInChildren<T>(includeInactive)); }
		public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
		public T GetComponentInParent<T>(bool includeInactive)
		{
			for (var t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
				var c = t.gameObject.GetComponent<T>(); if (c != null) return c;
			}
			return default;
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			for (var t = m_Transform; t != null; t = t.m_Parent)
				if (includeInactive || t.gameObject.activeInHierarchy) l.AddRange(t.gameObject.GetComponents<T>());
			return l.ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (var c in m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				for (var t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
					if (m == null) continue;
					any = true;
					try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
					catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, c); }
					break;
				}
			}
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			foreach (var g in Descendants(false).ToArray()) g.SendMessage(methodName, parameter, options);
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name.StartsWith("/");
			var path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (var go in s_All.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy || !go.InScene) continue;
				if (rooted || slash >= 0) { if (go.m_Transform.m_Parent != null && rooted) continue; }
				if (slash < 0) { if (go.name == first) return go; continue; }
				if (go.name != first) continue;
				var t = go.m_Transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// An unknown tag gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => s_All.FirstOrDefault(g => !g.m_Destroyed && g.activeInHierarchy && g.m_Tag == tag && g.InScene);
		public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => s_All.Where(g => !g.m_Destroyed && g.activeInHierarchy && g.m_Tag == tag && g.InScene).ToArray();

		internal void DestroyInternal()
		{
			if (m_Destroyed) return;
			foreach (var ch in m_Transform.m_Children.ToArray()) ch.gameObject.DestroyInternal();
			m_Transform.m_Parent?.m_Children.Remove(m_Transform);
			foreach (var c in m_Components) c.m_Destroyed = true;
			m_Destroyed = true;
			s_All.Remove(this);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;
		internal Transform() { }

		internal virtual void TakeOver(Transform old)
		{
			m_Parent = old.m_Parent;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(old)] = this;
			m_Children.AddRange(old.m_Children);
			foreach (var c in m_Children) c.m_Parent = this;
			old.m_Children.Clear();
			m_LocalPosition = old.m_LocalPosition; m_LocalRotation = old.m_LocalRotation; m_LocalScale = old.m_LocalScale;
		}

		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }
		public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition);
			set => m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation;
			set => m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale);
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }

		public Vector3 TransformPoint(Vector3 position) { var p = rotation * Vector3.Scale(lossyScale, position); return p + this.position; }
		public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));
		public Vector3 InverseTransformPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(rotation) * (position - this.position);
			var s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
		public Vector3 TransformVector(Vector3 vector) => rotation * Vector3.Scale(lossyScale, vector);

		public void Translate(Vector3 translation) => Translate(translation, Space.Self);
		public void Translate(Vector3 translation, Space relativeTo) { position += relativeTo == Space.World ? translation : TransformDirection(translation); }
		public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z));
		public void Translate(float x, float y, float z, Space relativeTo) => Translate(new Vector3(x, y, z), relativeTo);
		public void Rotate(Vector3 eulers) => Rotate(eulers, Space.Self);
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) m_LocalRotation = m_LocalRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float xAngle, float yAngle, float zAngle) => Rotate(new Vector3(xAngle, yAngle, zAngle));
		public void Rotate(Vector3 axis, float angle) => m_LocalRotation = m_LocalRotation * Quaternion.AngleAxis(angle, axis);
		public void LookAt(Transform target) { if (target != null) LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { var d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d); }
		public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.position = position; this.rotation = rotation; }

		public Transform parent { get => m_Parent; set => SetParent(value); }
		public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount => m_Children.Count;
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this || (object)p == m_Parent) { return; }
			for (var a = p; a != null; a = a.m_Parent) if (a == this) return;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			bool wasActive = gameObject != null && gameObject.activeInHierarchy;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			else if (gameObject != null && !gameObject.m_DontDestroy) gameObject.m_Scene = SceneManager.GetActiveScene();
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				var ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
			}
			if (gameObject != null && wasActive != gameObject.activeInHierarchy) GameObject.ActiveChanged?.Invoke(gameObject, !wasActive);
			ParentChanged?.Invoke(this);
		}
		internal static Action<Transform> ParentChanged;
		public Transform GetChild(int index) => m_Children[index];
		public int GetSiblingIndex() => m_Parent == null ? (gameObject == null ? 0 : GameObject.s_All.Where(g => g.m_Transform.m_Parent == null && g.m_Scene == gameObject.m_Scene).ToList().IndexOf(gameObject)) : m_Parent.m_Children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			// Root objects keep their order in this stub; Unity reorders them among the scene's
			// roots.
			if (m_Parent == null) return;
			var l = m_Parent.m_Children; l.Remove(this);
			l.Insert(Math.Max(0, Math.Min(index, l.Count)), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
		public bool IsChildOf(Transform parent) { for (var t = this; t != null; t = t.m_Parent) if (t == parent) return true; return false; }
		public void DetachChildren() { foreach (var c in m_Children.ToArray()) c.SetParent(null); }
		public Transform Find(string n)
		{
			if (n == null) return null;
			Transform cur = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				if (part == "..") { cur = cur.m_Parent; if (cur == null) return null; continue; }
				Transform next = null;
				foreach (var c in cur.m_Children) if (c.gameObject != null && c.gameObject.name == part && !c.m_Destroyed) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}
		[Obsolete] public Transform FindChild(string n) => Find(n);
		public IEnumerator GetEnumerator() => m_Children.ToList().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		public enum Edge { Left, Right, Top, Bottom }
		public enum Axis { Horizontal, Vertical }
		Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f), m_SizeDelta = new Vector2(100, 100), m_Pivot = new Vector2(0.5f, 0.5f);
		RectTransform() { }

		public Vector2 anchorMin { get => m_AnchorMin; set => m_AnchorMin = value; }
		public Vector2 anchorMax { get => m_AnchorMax; set => m_AnchorMax = value; }
		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
		public Vector2 pivot { get => m_Pivot; set => m_Pivot = value; }
		public Vector2 anchoredPosition { get => new Vector2(localPosition.x, localPosition.y); set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
		public Vector3 anchoredPosition3D { get => localPosition; set => localPosition = value; }
		Vector2 ParentSize => m_Parent is RectTransform pr ? pr.rect.size : Vector2.zero;
		Vector2 Size { get { var ps = ParentSize; return new Vector2(m_SizeDelta.x + (m_AnchorMax.x - m_AnchorMin.x) * ps.x, m_SizeDelta.y + (m_AnchorMax.y - m_AnchorMin.y) * ps.y); } }
		public Rect rect { get { var s = Size; return new Rect(-m_Pivot.x * s.x, -m_Pivot.y * s.y, s.x, s.y); } }
		public Vector2 offsetMin
		{
			get => anchoredPosition - Vector2.Scale(m_SizeDelta, m_Pivot);
			set { var d = value - offsetMin; m_SizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - m_Pivot); }
		}
		public Vector2 offsetMax
		{
			get => anchoredPosition + Vector2.Scale(m_SizeDelta, Vector2.one - m_Pivot);
			set { var d = value - offsetMax; m_SizeDelta += d; anchoredPosition += Vector2.Scale(d, m_Pivot); }
		}
		public void SetSizeWithCurrentAnchors(Axis axis, float size)
		{
			var ps = ParentSize;
			if (axis == Axis.Horizontal) m_SizeDelta.x = size - (m_AnchorMax.x - m_AnchorMin.x) * ps.x;
			else m_SizeDelta.y = size - (m_AnchorMax.y - m_AnchorMin.y) * ps.y;
		}
		/// <summary>
		/// The inset is ignored and the anchors are left as they are; Unity anchors the rect to the
		/// given edge and places it inset units from it.
		/// </summary>
		public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size) { if (edge == Edge.Left || edge == Edge.Right) SetSizeWithCurrentAnchors(Axis.Horizontal, size); else SetSizeWithCurrentAnchors(Axis.Vertical, size); }
		public void GetLocalCorners(Vector3[] fourCornersArray)
		{
			var r = rect;
			fourCornersArray[0] = new Vector3(r.xMin, r.yMin); fourCornersArray[1] = new Vector3(r.xMin, r.yMax);
			fourCornersArray[2] = new Vector3(r.xMax, r.yMax); fourCornersArray[3] = new Vector3(r.xMax, r.yMin);
		}
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			GetLocalCorners(fourCornersArray);
			for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
		}
	}
}
