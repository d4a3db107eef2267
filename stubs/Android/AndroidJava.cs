// Stand-in for UnityEngine's AndroidJavaClass/AndroidJavaObject/AndroidJavaProxy: calls are routed by Java class name to C# stand-ins marked [JavaClass] (objects they return come back wrapped, arguments and results converted); a missing class or member is warned about once and answers a default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	// Marks a C# class in stubs/Android as the stand-in of a Java class: instance members answer Call/Get, static members CallStatic/GetStatic.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	internal sealed class JavaClassAttribute : Attribute { public readonly string Name; public JavaClassAttribute(string name) { Name = name; } }

	// A Java box (java.lang.Integer, Boolean…): its C# value, for conversions.
	internal interface IJavaBoxed { object Boxed { get; } }

	internal static class JavaRegistry
	{
		static Dictionary<string, Type> s_Types;
		internal static Dictionary<string, Type> Types
		{
			get
			{
				if (s_Types != null) return s_Types;
				s_Types = new Dictionary<string, Type>();
				foreach (var t in typeof(JavaRegistry).Assembly.GetTypes())
					foreach (JavaClassAttribute a in t.GetCustomAttributes(typeof(JavaClassAttribute), false)) s_Types[a.Name] = t;
				return s_Types;
			}
		}
		internal static void Register(string javaClass, Type type) => Types[javaClass] = type;
		internal static Type Find(string javaClass) => javaClass != null && Types.TryGetValue(javaClass, out var t) ? t : null;

		const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.IgnoreCase;
		static object[] Args(object[] args) => (args ?? new object[0]).Select(a => a is AndroidJavaObject j && !(a is AndroidJavaProxy) && j.m_Target != null ? j.m_Target : a).ToArray();
		static object Fit(object v, Type t)
		{
			if (v == null || t.IsInstanceOfType(v)) return v;
			if (v is AndroidJavaObject j && j.m_Target != null && t.IsInstanceOfType(j.m_Target)) return j.m_Target;
			if (t == typeof(AndroidJavaObject)) return AndroidJavaObject.Wrap(v);
			if (v is IJavaBoxed b) v = b.Boxed;
			try { return Convert.ChangeType(v, Nullable.GetUnderlyingType(t) ?? t, System.Globalization.CultureInfo.InvariantCulture); } catch { return v; }
		}
		internal static MethodBase Pick(IEnumerable<MethodBase> ms, object[] args)
		{
			MethodBase best = null; int bestScore = -1;
			foreach (var m in ms)
			{
				var ps = m.GetParameters();
				bool pa = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
				if (ps.Length != args.Length && !(pa && args.Length >= ps.Length - 1)) continue;
				int score = 1;
				for (int i = 0; i < Math.Min(ps.Length, args.Length); i++) if (args[i] != null && ps[i].ParameterType.IsInstanceOfType(args[i])) score++;
				if (score > bestScore) { best = m; bestScore = score; }
			}
			return best;
		}
		internal static object Invoke(Type type, object target, string name, object[] args, out bool found)
		{
			var flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			args = Args(args);
			var m = Pick(type.GetMethods(flags).Where(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase)), args);
			found = m != null;
			if (m == null) { Missing(type, name); return null; }
			try { return m.Invoke(target, Fitted(m, args)); }
			catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException?.Message ?? e.Message, e.InnerException); }
		}
		internal static object Construct(Type type, object[] args)
		{
			args = Args(args);
			var c = Pick(type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), args);
			if (c == null) return Activator.CreateInstance(type, true);
			try { return ((ConstructorInfo)c).Invoke(Fitted(c, args)); }
			catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException?.Message ?? e.Message, e.InnerException); }
		}
		static object[] Fitted(MethodBase m, object[] args)
		{
			var ps = m.GetParameters();
			var call = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (i == ps.Length - 1 && ps[i].IsDefined(typeof(ParamArrayAttribute), false) && !(args.Length == ps.Length && (args[i] == null || ps[i].ParameterType.IsInstanceOfType(args[i]))))
				{
					var et = ps[i].ParameterType.GetElementType(); var arr = Array.CreateInstance(et, Math.Max(0, args.Length - i));
					for (int k = i; k < args.Length; k++) arr.SetValue(Fit(args[k], et), k - i);
					call[i] = arr;
				}
				else call[i] = i < args.Length ? Fit(args[i], ps[i].ParameterType) : ps[i].DefaultValue;
			}
			return call;
		}
		internal static object Get(Type type, object target, string name, out bool found)
		{
			var flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			var f = type.GetField(name, flags); if (f != null) { found = true; return f.GetValue(target); }
			var p = type.GetProperty(name, flags); if (p != null) { found = true; return p.GetValue(target); }
			found = false; Missing(type, name); return null;
		}
		static readonly HashSet<string> s_Missing = new HashSet<string>();
		// A member the code calls that the stand-in lacks: said once, then the call answers a default as before.
		static void Missing(Type type, string name) { if (s_Missing.Add(type.FullName + "." + name)) Debug.LogWarning("[Java] no stand-in member " + type.Name + "." + name); }
		internal static void Set(Type type, object target, string name, object value)
		{
			var flags = Any | (target == null ? BindingFlags.Static : BindingFlags.Instance);
			var f = type.GetField(name, flags); if (f != null) { f.SetValue(target, Fit(value, f.FieldType)); return; }
			type.GetProperty(name, flags)?.SetValue(target, Fit(value, type.GetProperty(name, flags).PropertyType));
		}
		internal static T Result<T>(object v)
		{
			if (v is T t) return t;
			if (v == null) return default;
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)AndroidJavaObject.Wrap(v);
			if (typeof(T) == typeof(AndroidJavaObject[]) && v is Array arr) return (T)(object)arr.Cast<object>().Select(AndroidJavaObject.Wrap).ToArray();
			if (v is IJavaBoxed b) v = b.Boxed;
			if (typeof(T) == typeof(string)) return (T)(object)Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
			try { return (T)Convert.ChangeType(v, typeof(T), System.Globalization.CultureInfo.InvariantCulture); } catch { return default; }
		}
	}

	public class AndroidJavaException : Exception { public AndroidJavaException(string message, Exception inner = null) : base(message, inner) { } }

	public class AndroidJavaObject : IDisposable
	{
		internal string m_ClassName;
		internal object m_Target;
		internal Type m_Type;

		internal AndroidJavaObject() { }
		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			m_Type = JavaRegistry.Find(className);
			if (m_Type == null) return;
			m_Target = JavaRegistry.Construct(m_Type, args);
		}
		internal static AndroidJavaObject Wrap(object target)
		{
			if (target == null) return null;
			if (target is AndroidJavaObject j) return j;
			var t = target.GetType();
			var attr = t.GetCustomAttributes(typeof(JavaClassAttribute), false).OfType<JavaClassAttribute>().FirstOrDefault();
			return new AndroidJavaObject { m_Target = target, m_Type = t, m_ClassName = attr?.Name ?? t.FullName };
		}

		static readonly HashSet<string> s_Unknown = new HashSet<string>();
		// False (and said once) when no stand-in answers for this Java class.
		bool Known() { if (m_Type == null && s_Unknown.Add(m_ClassName ?? "")) Debug.LogWarning("[Java] no stand-in class " + m_ClassName); return m_Type != null; }
		internal object InvokeInstance(string methodName, object[] args, out bool found)
		{
			found = false;
			if (!Known()) return null;
			return JavaRegistry.Invoke(m_Type, m_Target, methodName, args, out found);
		}

		public void Call(string methodName, params object[] args) => InvokeInstance(methodName, args, out _);
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => JavaRegistry.Result<ReturnType>(InvokeInstance(methodName, args, out _));
		public void CallStatic(string methodName, params object[] args) { if (Known()) JavaRegistry.Invoke(m_Type, null, methodName, args, out _); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) => !Known() ? default : JavaRegistry.Result<ReturnType>(JavaRegistry.Invoke(m_Type, null, methodName, args, out _));
		public FieldType Get<FieldType>(string fieldName) => !Known() || m_Target == null ? default : JavaRegistry.Result<FieldType>(JavaRegistry.Get(m_Type, m_Target, fieldName, out _));
		public void Set<FieldType>(string fieldName, FieldType val) { if (Known() && m_Target != null) JavaRegistry.Set(m_Type, m_Target, fieldName, val); }
		public FieldType GetStatic<FieldType>(string fieldName) => !Known() ? default : JavaRegistry.Result<FieldType>(JavaRegistry.Get(m_Type, null, fieldName, out _));
		public void SetStatic<FieldType>(string fieldName, FieldType val) { if (Known()) JavaRegistry.Set(m_Type, null, fieldName, val); }
		/// <summary>
		/// Always zero here, while Unity returns the object's JNI reference.
		/// </summary>
		public IntPtr GetRawObject() => IntPtr.Zero;
		public IntPtr GetRawClass() => IntPtr.Zero;
		/// <summary>
		/// Does nothing here. Unity's Dispose releases the Java reference the object holds.
		/// </summary>
		public void Dispose() { }
		public override string ToString() => m_Target?.ToString() ?? m_ClassName;
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		/// <summary>
		/// An unknown class name is kept without a type instead of throwing as Unity does. Static
		/// calls on it then warn and return defaults.
		/// </summary>
		public AndroidJavaClass(string className) { m_ClassName = className; m_Type = JavaRegistry.Find(className); }
	}

	public class AndroidJavaProxy
	{
		public readonly AndroidJavaClass javaInterface;
		public AndroidJavaProxy(string javaInterface) : this(new AndroidJavaClass(javaInterface)) { }
		public AndroidJavaProxy(AndroidJavaClass javaInterface) { this.javaInterface = javaInterface; }
		// Called by the Java-side stand-ins as the JVM would: the method of this proxy with that name and arity.
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			args ??= new object[0];
			var ms = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == methodName && m.DeclaringType != typeof(AndroidJavaProxy) && m.DeclaringType != typeof(object));
			var m = JavaRegistry.Pick(ms, args);
			if (m == null)
			{
				if (methodName == "toString") return AndroidJavaObject.Wrap(ToString());
				if (methodName == "hashCode") return AndroidJavaObject.Wrap(GetHashCode());
				if (methodName == "equals") return AndroidJavaObject.Wrap(args.Length == 1 && ReferenceEquals(args[0], this));
				Debug.LogWarning("No such proxy method: " + GetType().Name + "." + methodName);
				return null;
			}
			var ps = m.GetParameters();
			var call = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				var a = i < args.Length ? args[i] : null;
				var pt = ps[i].ParameterType;
				if (a != null && !pt.IsInstanceOfType(a))
				{
					if (pt == typeof(AndroidJavaObject)) a = AndroidJavaObject.Wrap(a);
					else if (a is AndroidJavaObject j && j.m_Target != null && pt.IsInstanceOfType(j.m_Target)) a = j.m_Target;
					else try { if (a is IJavaBoxed b) a = b.Boxed; a = Convert.ChangeType(a, pt, System.Globalization.CultureInfo.InvariantCulture); } catch { }
				}
				call[i] = a ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null);
			}
			return AndroidJavaObject.Wrap(m.Invoke(m.IsStatic ? null : this, call));
		}
		public virtual AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs) => Invoke(methodName, javaArgs?.Cast<object>().ToArray());
		public virtual bool equals(AndroidJavaObject obj) => ReferenceEquals(obj, this);
		public virtual int hashCode() => GetHashCode();
		public virtual string toString() => ToString();
	}
}
