// Stand-in for the Unity engine: the log, saved preferences (in memory) and random numbers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Writes to the console and to Host.Logs; safe from any thread.</summary>
    public static class Debug
    {
        public static void Log(object message) { Write("Log", message); }
        public static void LogFormat(string format, params object[] args) { Write("Log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning", string.Format(format, args)); }
        public static void LogError(object message) { Write("Error", message); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error", string.Format(format, args)); }

        private static void Write(string kind, object message)
        {
            string line = "[" + kind + "] " + message;
            Console.WriteLine(line);
            lock (Host.Logs) { Host.Logs.Add(line); }
        }
    }

    /// <summary>Preferences kept in memory for the run; safe from any thread.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> Prefs = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { object v = Get(key); return v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Get(key) as string ?? defaultValue; }
        public static void SetInt(string key, int value) { lock (Prefs) { Prefs[key] = value; } }
        public static void SetString(string key, string value) { lock (Prefs) { Prefs[key] = value; } }
        public static bool HasKey(string key) { lock (Prefs) { return Prefs.ContainsKey(key); } }
        public static void DeleteAll() { lock (Prefs) { Prefs.Clear(); } }
        private static object Get(string key) { object v; lock (Prefs) { Prefs.TryGetValue(key, out v); } return v; }
        internal static void HostReset() { DeleteAll(); }
    }

    public static class Random
    {
        private const int Seed = 12345;
        private static System.Random Rng = new System.Random(Seed);

        /// <summary>A float in [min, max], both ends included.</summary>
        public static float Range(float min, float max) { return min + (float)(Rng.Next() / (double)(int.MaxValue - 1)) * (max - min); }
        /// <summary>An int in [min, max): max excluded.</summary>
        public static int Range(int min, int max) { return Rng.Next(min, max); }
        internal static void HostReset() { Rng = new System.Random(Seed); }
    }
}
