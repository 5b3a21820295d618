// Stand-in for the engine's PlayerPrefs: values in memory, saved to playerprefs.txt in Application.persistentDataPath.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new();
        private static bool _loaded;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.txt");

        public static int GetInt(string key, int default_value = 0) => Get(key) is int value ? value : default_value;
        public static float GetFloat(string key, float default_value = 0f) => Get(key) is float value ? value : default_value;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        private static object Get(string key)
        {
            Load();
            return _values.TryGetValue(key, out object value) ? value : null;
        }

        // One line per key: key, tab, "int" or "float", tab, value.
        private static void Set(string key, object value)
        {
            Load();
            _values[key] = value;
            // Every Set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save is called or the application quits.
            File.WriteAllLines(FilePath, _values.Select(pair =>
                $"{pair.Key}\t{(pair.Value is int ? "int" : "float")}\t{((System.IFormattable)pair.Value).ToString(null, CultureInfo.InvariantCulture)}"));
        }

        private static void Load()
        {
            if (_loaded)
                return;
            _loaded = true;
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3)
                    continue;
                if (parts[1] == "int" && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
                    _values[parts[0]] = i;
                else if (parts[1] == "float" && float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
                    _values[parts[0]] = f;
            }
        }

        // Forgets the values in memory; they are read again from the (new) data folder at next use.
        internal static void Reset()
        {
            _values.Clear();
            _loaded = false;
        }
    }
}
