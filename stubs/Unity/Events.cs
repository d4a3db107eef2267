// Stand-in for UnityEngine.Events: UnityEvent (0-3 args), UnityAction delegates, UnityEventBase.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
	public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

	// A listener set in the inspector: `method` ("Method" or "Type.Method") on `target` (a GameObject: the first of its
	// components that has it; or a component), with an optional constant `argument`.
	[Serializable]
	public class PersistentCall { public Object target; public string method; public string argument; }

	[Serializable]
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> m_Calls = new List<Delegate>();
		[SerializeField] internal List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();
		internal static void CallPersistent(PersistentCall pc, object[] args)
		{
			if (pc == null || pc.target == null || string.IsNullOrEmpty(pc.method)) return;
			int dot = pc.method.LastIndexOf('.');
			string type = dot < 0 ? null : pc.method.Substring(0, dot), name = pc.method.Substring(dot + 1);
			var targets = pc.target is GameObject go ? go.GetComponents<Component>().Cast<object>().Prepend(go) : new object[] { pc.target };
			foreach (var t in targets)
			{
				if (type != null && t.GetType().Name != type) continue;
				for (var ty = t.GetType(); ty != null && ty != typeof(object); ty = ty.BaseType)
				{
					var m = ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
					if (m == null) continue;
					var ps = m.GetParameters();
					object a = ps.Length == 0 ? null : string.IsNullOrEmpty(pc.argument) ? (args.Length > 0 ? args[0] : null)
						: ps[0].ParameterType.IsEnum ? Enum.Parse(ps[0].ParameterType, pc.argument) : Convert.ChangeType(pc.argument, ps[0].ParameterType, CultureInfo.InvariantCulture);
					try { m.Invoke(t, ps.Length == 0 ? null : new[] { a }); }
					catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
					return;
				}
			}
			Debug.LogError("UnityEvent: no method " + pc.method + " on " + pc.target.name);
		}
		protected void AddCall(Delegate d) { if (d != null) m_Calls.Add(d); }
		/// <summary>
		/// Only the most recent registration equal to the given delegate is removed, whereas
		/// Unity's RemoveListener removes every listener with the same target and method.
		/// </summary>
		protected void RemoveCall(Delegate d) { int i = m_Calls.LastIndexOf(d); if (i >= 0) m_Calls.RemoveAt(i); }
		public void RemoveAllListeners() => m_Calls.Clear();
		public int GetPersistentEventCount() => m_PersistentCalls?.Count ?? 0;
		internal int ListenerCount => m_Calls.Count;
		protected void InvokeAll(Action<Delegate> call, params object[] args)
		{
			if (m_PersistentCalls != null) foreach (var pc in m_PersistentCalls.ToArray()) CallPersistent(pc, args);
			foreach (var d in m_Calls.ToArray()) call(d);
		}
		public override string ToString() => base.ToString() + " " + GetType().FullName;
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) => AddCall(call);
		public void RemoveListener(UnityAction call) => RemoveCall(call);
		public void Invoke() => InvokeAll(d => ((UnityAction)d)());
	}
	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) => AddCall(call);
		public void RemoveListener(UnityAction<T0> call) => RemoveCall(call);
		public void Invoke(T0 arg0) => InvokeAll(d => ((UnityAction<T0>)d)(arg0), arg0);
	}
	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) => AddCall(call);
		public void RemoveListener(UnityAction<T0, T1> call) => RemoveCall(call);
		/// <summary>
		/// Persistent calls get no event arguments here and only methods with at most one parameter
		/// are found, so they receive a constant or null; Unity can bind them dynamically to the
		/// event's arguments.
		/// </summary>
		public void Invoke(T0 arg0, T1 arg1) => InvokeAll(d => ((UnityAction<T0, T1>)d)(arg0, arg1));
	}
	[Serializable]
	public class UnityEvent<T0, T1, T2> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1, T2> call) => AddCall(call);
		public void RemoveListener(UnityAction<T0, T1, T2> call) => RemoveCall(call);
		public void Invoke(T0 arg0, T1 arg1, T2 arg2) => InvokeAll(d => ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2));
	}
}
