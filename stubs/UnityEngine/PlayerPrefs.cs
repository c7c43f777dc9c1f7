// Stand-in for Unity's PlayerPrefs (the engine is not on this machine): ints kept in a "key=value" per line file.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string file;
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        // Called by EngineHost.Reset: use this file (null = "<dataPath>/PlayerPrefs.txt") and read it (missing = empty).
        internal static void Open(string path)
        {
            file = path ?? Path.Combine(Application.dataPath, "PlayerPrefs.txt");
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                int eq = line.LastIndexOf('=');
                if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) values[line.Substring(0, eq)] = v;
            }
        }

        static Dictionary<string, int> Values { get { if (file == null) Open(null); return values; } }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }
}
