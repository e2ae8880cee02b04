// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, typed values kept in a plain text file,
// one line a key: type, key and value, separated by tabs.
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

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0f;
        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetFloat(string key, float value) => Put(key, value);
        public static bool HasKey(string key) => values.ContainsKey(key);

        internal static void Clear() { values.Clear(); order.Clear(); path = null; dirty = false; }

        /// <summary>
        /// Set calls here only store the value and mark it dirty; nothing reaches the file until
        /// the host calls this. Unity also saves on its own at quit and offers a public Save, which
        /// this stub lacks.
        /// </summary>
        internal static void Write()
        {
            dirty = false;
            if (path == null) return;
            var sb = new StringBuilder();
            foreach (var k in order)
            {
                object v = values[k];
                string text = v is int i ? "int\t" + k + "\t" + i.ToString(Inv) : "float\t" + k + "\t" + ((float)v).ToString("R", Inv);
                sb.Append(text).Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }

        static void Load(string file)
        {
            foreach (var line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                if (p[0] == "int" && int.TryParse(p[2], NumberStyles.Integer, Inv, out int i)) Put(p[1], i);
                else if (p[0] == "float" && float.TryParse(p[2], NumberStyles.Float, Inv, out float f)) Put(p[1], f);
            }
            dirty = false;
        }
    }
}
