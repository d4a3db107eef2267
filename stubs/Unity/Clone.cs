// Stand-in for UnityEngine's Instantiate: deep clone of a GameObject hierarchy (serialized fields copied, references into the clone remapped) or of an asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCloner
	{
		// Runtime step hook: called with the new root after the whole hierarchy is built (Awake/OnEnable go here).
		internal static Action<GameObject> Instantiated;

		internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos = null, Quaternion? rot = null)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				var map0 = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy };
				CopyFields(original, copy, typeof(Object), map0, 0);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = Build(srcGo, map);
			foreach (var kv in map.ToArray())
				if (kv.Key is Component sc && !(sc is Transform)) CopyFields(sc, kv.Value, StopType(sc), map, 0);
			root.name = srcGo.name + "(Clone)";
			var t = root.transform;
			if (pos.HasValue) { t.localPosition = pos.Value; t.localRotation = rot ?? Quaternion.identity; }
			if (parent != null) t.SetParent(parent, pos.HasValue || worldStays);
			Instantiated?.Invoke(root);
			return (Object)map[original];
		}

		static Type StopType(Component c) => c is MonoBehaviour ? typeof(MonoBehaviour) : c is Behaviour ? typeof(Behaviour) : typeof(Component);

		static GameObject Build(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf; go.tag = src.tag; go.layer = src.layer;
			map[src] = go;
			foreach (var c in src.m_Components)
			{
				if (c.m_Destroyed) continue;
				Component n;
				if (c is Transform st)
				{
					if (st is RectTransform sr) { var r = go.AddComponent<RectTransform>(); r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax; r.sizeDelta = sr.sizeDelta; r.pivot = sr.pivot; }
					n = go.transform;
					go.transform.localPosition = st.localPosition; go.transform.localRotation = st.localRotation; go.transform.localScale = st.localScale;
				}
				else
				{
					n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.m_GameObject = go; go.m_Components.Add(n);
					if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
				}
				map[c] = n;
			}
			foreach (var ch in src.transform.m_Children)
			{
				if (ch.m_Destroyed) continue;
				var cg = Build(ch.gameObject, map);
				cg.transform.m_Parent = go.transform; go.transform.m_Children.Add(cg.transform);
			}
			return go;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type t, Type stop)
		{
			for (; t != null && t != stop && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)) yield return f;
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			// Nested collections such as List<int[]> pass this check, whereas Unity does not
			// serialize a list or array whose elements are lists or arrays.
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract && !typeof(Object).IsAssignableFrom(t)) return false;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericTypeDefinition && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static void CopyFields(object src, object dst, Type stop, Dictionary<object, object> map, int depth)
		{
			foreach (var f in SerializedFields(src.GetType(), stop)) f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
		}

		static object CopyValue(object v, Type declared, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object uo) return map.TryGetValue(uo, out var m) ? m : uo;
			var t = v.GetType();
			// Past ten nested levels the original object is shared into the clone, whereas Unity's
			// serializer stops at a depth limit of ten.
			if (t.IsValueType || v is string || depth > 10) return v;
			if (v is Array a)
			{
				var et = t.GetElementType(); var na = Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), et, map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var et = t.GetGenericArguments()[0]; var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(CopyValue(e, et, map, depth + 1));
				return nl;
			}
			if (!IsSerializable(t)) return null;
			object n;
			try { n = Activator.CreateInstance(t, true); } catch { n = RuntimeHelpers.GetUninitializedObject(t); }
			CopyFields(v, n, typeof(object), map, depth + 1);
			return n;
		}
	}
}
