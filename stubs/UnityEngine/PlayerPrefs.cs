// Stand-in for Unity's PlayerPrefs: typed values kept in a plain text file, written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string _path;
        private static Dictionary<string, (char Type, string Value)> _data;

        // One line per key: type (i, f or s), key and value, tab separated, URI-escaped.
        public static string FilePath
        {
            get { return _path ?? (_path = Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt")); }
            set { (_path, _data) = (value, null); }
        }

        private static Dictionary<string, (char Type, string Value)> Data
        {
            get
            {
                if (_data != null) return _data;
                _data = new Dictionary<string, (char, string)>();
                if (File.Exists(FilePath))
                    foreach (var p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 3 && p[0].Length == 1))
                        _data[Uri.UnescapeDataString(p[1])] = (p[0][0], Uri.UnescapeDataString(p[2]));
                return _data;
            }
        }

        public static int GetInt(string key) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static float GetFloat(string key) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : 0f;
        public static string GetString(string key) => Get(key, 's') ?? "";
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static bool HasKey(string key) => Data.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            if (Data.Remove(key)) Save();
        }

        public static void DeleteAll()
        {
            Data.Clear();
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllLines(FilePath, Data.Select(e => e.Value.Type + "\t" + Uri.EscapeDataString(e.Key) + "\t" + Uri.EscapeDataString(e.Value.Value)));
        }

        private static string Get(string key, char type) => Data.TryGetValue(key, out var e) && e.Type == type ? e.Value : null;

        /// <summary>
        /// Unlike Unity, which keeps changes in memory until Save is called or the application
        /// quits, this stub rewrites the whole file on every Set, and DeleteKey and DeleteAll write
        /// it at once too.
        /// </summary>
        private static void Set(string key, char type, string value)
        {
            Data[key] = (type, value);
            Save();
        }
    }
}
