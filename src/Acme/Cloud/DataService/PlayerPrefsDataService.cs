using System.Globalization;
using System.Text.Json;
using UnityEngine;

namespace Acme.Cloud.DataService
{
    /// <summary>
    /// IDataService kept in PlayerPrefs, which has no long, bool or object: a long is kept as
    /// invariant text, a bool as 0 or 1, an object as JSON of its public fields and properties.
    /// A missing key gives the default.
    /// </summary>
    public class PlayerPrefsDataService : IDataService
    {
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };

        public string GetString(string key)                         { return GetString(key, string.Empty); }
        public string GetString(string key, string defaultValue)    { return Has(key) ? PlayerPrefs.GetString(key) : defaultValue; }
        public void   SetString(string key, string value)           { PlayerPrefs.SetString(key, value); }

        public int    GetInt(string key)                            { return GetInt(key, 0); }
        public int    GetInt(string key, int defaultValue)          { return Has(key) ? PlayerPrefs.GetInt(key) : defaultValue; }
        public void   SetInt(string key, int value)                 { PlayerPrefs.SetInt(key, value); }

        public long   GetLong(string key)                           { return GetLong(key, 0L); }
        public long   GetLong(string key, long defaultValue)
        {
            long value;
            return long.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }
        public void   SetLong(string key, long value)               { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

        public float  GetFloat(string key)                          { return GetFloat(key, 0f); }
        public float  GetFloat(string key, float defaultValue)      { return Has(key) ? PlayerPrefs.GetFloat(key) : defaultValue; }
        public void   SetFloat(string key, float value)             { PlayerPrefs.SetFloat(key, value); }

        public bool   GetBool(string key)                           { return GetBool(key, false); }
        public bool   GetBool(string key, bool defaultValue)        { return GetInt(key, defaultValue ? 1 : 0) != 0; }
        public void   SetBool(string key, bool value)               { SetInt(key, value ? 1 : 0); }

        public T      GetObject<T>(string key)                      { return GetObject(key, default(T)); }
        public T      GetObject<T>(string key, T defaultValue)      { return Has(key) ? JsonSerializer.Deserialize<T>(GetString(key), Json) : defaultValue; }
        public void   SetObject<T>(string key, T value)             { SetString(key, JsonSerializer.Serialize(value, Json)); }

        public bool   Has(string key)                               { return PlayerPrefs.HasKey(key); }
        public void   Delete(string key)                            { PlayerPrefs.DeleteKey(key); }

        public void   Save()                                        { PlayerPrefs.Save(); }
        public void   Clear()                                       { PlayerPrefs.DeleteAll(); }
    }
}
