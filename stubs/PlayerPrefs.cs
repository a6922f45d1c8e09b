// Replacement for the PreviewLabs.PlayerPrefs store: keys and values in one text file under
// Application.persistentDataPath; each Get reads the file and each Set writes it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace PreviewLabs {
    public static class PlayerPrefs {
        static string FilePath {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Read() {
            if (!File.Exists(FilePath)) {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(kv => kv[0], kv => kv[1]);
        }

        static string Get(string key) {
            string value;
            return Read().TryGetValue(key, out value) ? value : null;
        }

        static void Set(string key, string value) {
            Dictionary<string, string> values = Read();
            values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(kv => kv.Key + "=" + kv.Value));
        }

        public static int GetInt(string key, int defaultValue) {
            string value = Get(key);
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value) {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static Color GetColor(string key, Color defaultValue) {
            string value = Get(key);
            if (value == null) {
                return defaultValue;
            }
            float[] c = value.Split(',').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray();
            return new Color(c[0], c[1], c[2], c[3]);
        }

        public static void SetColor(string key, Color value) {
            Set(key, string.Join(",", new[] { value.r, value.g, value.b, value.a }.Select(f => f.ToString(CultureInfo.InvariantCulture))));
        }
    }
}
