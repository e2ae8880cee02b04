// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, typed values kept in a plain text file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static readonly List<string> order = new List<string>();
        static string path;
        internal static bool dirty;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static string Path
        {
            get => path;
            set { path = value; values.Clear(); order.Clear(); dirty = false; if (value != null && File.Exists(value)) Load(value); }
        }

        static void Put(string key, object v)
        {
            if (!values.ContainsKey(key)) order.Add(key);
            values[key] = v;
            dirty = true;
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetFloat(string key, float value) => Put(key, value);
        public static void SetString(string key, string value) => Put(key, value ?? "");
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { if (values.Remove(key)) { order.Remove(key); dirty = true; } }
        public static void DeleteAll() { values.Clear(); order.Clear(); dirty = true; }
        public static void Save() => Write();

        internal static void Clear() { values.Clear(); order.Clear(); path = null; dirty = false; }

        internal static void Write()
        {
            dirty = false;
            if (path == null) return;
            var sb = new StringBuilder();
            foreach (var k in order)
            {
                object v = values[k];
                string type = v is int ? "int" : v is float ? "float" : "string";
                string text = v is int i ? i.ToString(Inv) : v is float f ? f.ToString("R", Inv) : (string)v;
                sb.Append(type).Append('\t').Append(Escape(k)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }

        static void Load(string file)
        {
            foreach (var line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Unescape(p[1]), text = Unescape(p[2]);
                object v = p[0] == "int" && int.TryParse(text, NumberStyles.Integer, Inv, out int i) ? (object)i
                    : p[0] == "float" && float.TryParse(text, NumberStyles.Float, Inv, out float f) ? (object)f
                    : p[0] == "string" ? (object)text : null;
                if (v == null) continue;
                if (!values.ContainsKey(key)) order.Add(key);
                values[key] = v;
            }
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
