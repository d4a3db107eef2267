// Stand-in for SickDev's Dev Console (static DevConsole.Console API) and its command system (SickDev.CommandSystem): [Command] static methods are found by reflection and run by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace SickDev.CommandSystem
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class CommandAttribute : Attribute
    {
        public string alias;
        public string description;
        public CommandAttribute() { }
    }
}

namespace DevConsole
{
    public static class Console
    {
        static Dictionary<string, MethodInfo> commands;
        public static bool isOpen { get; private set; }
        public static event Action<string> onLog;

        /// <summary>
        /// Open and Close only set isOpen and write a log line; no console window appears, unlike
        /// the Dev Console plugin, which shows its UI.
        /// </summary>
        public static void Open() { isOpen = true; Debug.Log("[DevConsole] opened"); }
        public static void Close() { isOpen = false; Debug.Log("[DevConsole] closed"); }
        public static void Log(object message) => Write(message, null);
        public static void Log(object message, Color color) => Write(message, color);

        static void Write(object message, Color? color)
        {
            // The color argument is ignored; the message only goes to the Unity log and to onLog.
            Debug.Log("[DevConsole] " + message);
            onLog?.Invoke(message?.ToString());
        }

        public static IEnumerable<string> Commands { get { Discover(); return commands.Keys.OrderBy(k => k); } }

        static void Discover()
        {
            if (commands != null) return;
            commands = new Dictionary<string, MethodInfo>(StringComparer.OrdinalIgnoreCase);
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types)
                    foreach (var m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        SickDev.CommandSystem.CommandAttribute a;
                        try { a = m.GetCustomAttribute<SickDev.CommandSystem.CommandAttribute>(); } catch (TypeLoadException) { continue; } // another attribute of a host assembly can't load
                        if (a != null) commands[string.IsNullOrEmpty(a.alias) ? m.Name : a.alias] = m;
                    }
            }
        }

        // Runs "Name arg1 arg2 ..." as typed in the console; returns false if no such command or its arguments do not fit.
        public static bool ExecuteCommand(string line)
        {
            Discover();
            var parts = (line ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return false;
            if (!commands.TryGetValue(parts[0], out var m)) { Log("Command not found: " + parts[0], Color.red); return false; }
            var ps = m.GetParameters();
            if (parts.Length - 1 > ps.Length) { Log("Too many arguments for " + m.Name, Color.red); return false; }
            var args = new object[ps.Length];
            try
            {
                for (int i = 0; i < ps.Length; i++)
                {
                    if (i + 1 < parts.Length) args[i] = ps[i].ParameterType.IsEnum ? Enum.Parse(ps[i].ParameterType, parts[i + 1], true) : Convert.ChangeType(parts[i + 1], ps[i].ParameterType, CultureInfo.InvariantCulture);
                    else if (ps[i].HasDefaultValue) args[i] = ps[i].DefaultValue;
                    else { Log("Missing argument " + ps[i].Name + " for " + m.Name, Color.red); return false; }
                }
            }
            catch (Exception) { Log("Wrong arguments for " + m.Name, Color.red); return false; }
            try
            {
                var result = m.Invoke(null, args);
                if (m.ReturnType != typeof(void)) Log(result);
                return true;
            }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException?.ToString()); return false; }
        }
    }
}
