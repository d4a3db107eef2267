// Stand-in for the java.lang / java.util / java.io classes the code builds through AndroidJavaObject (boxes, ArrayList, HashMap, System, Runtime.exec with a reader): plain C# collections and values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace AndroidStandIn
{
	public abstract class JavaBox<T> : IJavaBoxed
	{
		public readonly T value;
		protected JavaBox(T v) { value = v; }
		object IJavaBoxed.Boxed => value;
		public override string ToString() => Convert.ToString(value, CultureInfo.InvariantCulture);
		public override bool Equals(object o) => o is JavaBox<T> b && Equals(b.value, value);
		public override int GetHashCode() => value?.GetHashCode() ?? 0;
		protected static N Parse<N>(string s) => (N)Convert.ChangeType(s, typeof(N), CultureInfo.CurrentCulture);
	}
	[JavaClass("java.lang.Integer")] public class JavaInteger : JavaBox<int> { public JavaInteger(int v) : base(v) { } public JavaInteger(string s) : base(Parse<int>(s)) { } public int intValue() => value; }
	[JavaClass("java.lang.Long")] public class JavaLong : JavaBox<long> { public JavaLong(long v) : base(v) { } public JavaLong(string s) : base(Parse<long>(s)) { } }
	[JavaClass("java.lang.Float")] public class JavaFloat : JavaBox<float> { public JavaFloat(float v) : base(v) { } public JavaFloat(string s) : base(Parse<float>(s)) { } }
	[JavaClass("java.lang.Double")] public class JavaDouble : JavaBox<double> { public JavaDouble(double v) : base(v) { } public JavaDouble(string s) : base(Parse<double>(s)) { } }
	[JavaClass("java.lang.Boolean")] public class JavaBoolean : JavaBox<bool> { public JavaBoolean(bool v) : base(v) { } public JavaBoolean(string s) : base(string.Equals(s, "true", StringComparison.OrdinalIgnoreCase)) { } }

	[JavaClass("java.util.ArrayList")]
	public class JavaArrayList
	{
		public readonly List<object> items = new List<object>();
		public JavaArrayList() { }
		public JavaArrayList(IEnumerable<object> items) { this.items.AddRange(items); }
		public bool add(object o) { items.Add(o); return true; }
		public int size() => items.Count;
		public object get(int i) => items[i];
		public JavaIterator iterator() => new JavaIterator(items);
		public override string ToString() => "[" + string.Join(", ", items) + "]";
	}

	[JavaClass("java.util.HashMap")]
	public class JavaHashMap
	{
		public readonly Dictionary<object, object> map = new Dictionary<object, object>();
		public object put(object k, object v) { map.TryGetValue(k, out var old); map[k] = v; return old; }
		public object get(object k) => k != null && map.TryGetValue(k, out var v) ? v : null;
		public int size() => map.Count;
		public JavaArrayList keySet() => new JavaArrayList(map.Keys);
		public override string ToString() => "{" + string.Join(", ", map.Select(p => p.Key + "=" + p.Value)) + "}";
	}

	[JavaClass("java.util.Iterator")]
	public class JavaIterator
	{
		readonly List<object> items; int next_;
		public JavaIterator(IEnumerable<object> items) { this.items = items.ToList(); }
		public bool hasNext() => next_ < items.Count;
		public object next() => items[next_++];
	}

	// System properties of a phone on a plain network: no HTTP proxy set.
	[JavaClass("java.lang.System")]
	public class JavaSystem
	{
		public static readonly Dictionary<string, string> Properties = new Dictionary<string, string> { ["java.vm.name"] = "Dalvik", ["os.arch"] = "aarch64" };
		public static string getProperty(string key) => key != null && Properties.TryGetValue(key, out var v) ? v : null;
	}

	// Runtime.exec answers the few shell commands the code runs (getprop, cat) as a real ARM phone would.
	[JavaClass("java.lang.Runtime")]
	public class JavaRuntime
	{
		public static readonly Dictionary<string, string> Outputs = new Dictionary<string, string>
		{
			["getprop ro.kernel.qemu"] = "",
			["getprop ro.product.model"] = "Phone 9",
			["getprop ro.product.cpu.abi"] = "arm64-v8a",
			["cat /proc/cpuinfo"] = "Processor\t: AArch64 Processor rev 14 (aarch64)\nHardware\t: Qualcomm Technologies, Inc SM8150",
		};
		static readonly JavaRuntime s_Runtime = new JavaRuntime();
		public static JavaRuntime getRuntime() => s_Runtime;
		public JavaProcess exec(string cmd) => new JavaProcess(Outputs.TryGetValue(cmd ?? "", out var o) ? o : "");
	}

	[JavaClass("java.lang.Process")]
	public class JavaProcess
	{
		readonly string output;
		public JavaProcess(string output) { this.output = output; }
		public JavaInputStream getInputStream() => new JavaInputStream(output);
	}

	[JavaClass("java.io.InputStream")]
	public class JavaInputStream { public readonly string text; public JavaInputStream(string text) { this.text = text ?? ""; } }

	[JavaClass("java.io.InputStreamReader")]
	public class JavaInputStreamReader { public readonly string text; public JavaInputStreamReader(JavaInputStream s) { text = s?.text ?? ""; } }

	[JavaClass("java.io.BufferedReader")]
	public class JavaBufferedReader
	{
		readonly Queue<string> lines;
		public JavaBufferedReader(JavaInputStreamReader r) { lines = new Queue<string>((r?.text ?? "").Split('\n').Where(l => l.Length > 0)); }
		public string readLine() => lines.Count > 0 ? lines.Dequeue() : null;
		public void close() => lines.Clear();
	}
}
