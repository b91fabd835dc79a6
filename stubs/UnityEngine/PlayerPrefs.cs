// Stand-in for UnityEngine.PlayerPrefs: int, float and string values by key, kept in the file
// PlayerPrefs.txt under Application.persistentDataPath. The file is read on first use (and again
// when persistentDataPath changes) and written on each change and on Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        private static Dictionary<string, object> values;
        private static string loadedFile;

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return Prefs().TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object value;
            return Prefs().TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            object value;
            return Prefs().TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs()[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Prefs()[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Prefs()[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Prefs().ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Prefs().Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Prefs().Clear();
            Save();
        }

        // One line per key: type letter (i, f or s), key and value, tab-separated, key and value
        // escaped.
        public static void Save()
        {
            Dictionary<string, object> prefs = Prefs();
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in prefs)
            {
                string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
            }
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFile));
            File.WriteAllLines(loadedFile, lines);
        }

        private static Dictionary<string, object> Prefs()
        {
            string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
            if (values == null || file != loadedFile)
            {
                values = new Dictionary<string, object>();
                loadedFile = file;
                if (File.Exists(file))
                {
                    foreach (string line in File.ReadAllLines(file))
                    {
                        string[] parts = line.Split('\t');
                        string key = Uri.UnescapeDataString(parts[1]);
                        string text = Uri.UnescapeDataString(parts[2]);
                        if (parts[0] == "i")
                            values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                        else if (parts[0] == "f")
                            values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                        else
                            values[key] = text;
                    }
                }
            }
            return values;
        }
    }
}
