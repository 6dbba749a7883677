// Stand-in for Mono.Android's Android.OS.Bundle: a string-keyed map of values.
using System;
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// Keyed values passed between activities and fragments.
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle()
        {
        }

        public Bundle(Bundle other)
        {
            if (other != null)
                PutAll(other);
        }

        public int Size()
        {
            return values.Count;
        }

        public ICollection<string> KeySet()
        {
            // This returns a copy, so changes to it don't reach the bundle, unlike Android, whose
            // key set is backed by the bundle's map.
            return new List<string>(values.Keys);
        }

        public bool ContainsKey(string key)
        {
            return key != null && values.ContainsKey(key);
        }

        public void Remove(string key)
        {
            values.Remove(key);
        }

        public void Clear()
        {
            values.Clear();
        }

        public void PutAll(Bundle other)
        {
            foreach (KeyValuePair<string, object> pair in other.values)
                values[pair.Key] = pair.Value;
        }

        /// <summary>
        /// The value under key as a Java object (strings, numbers and booleans boxed).
        /// </summary>
        public Java.Lang.Object Get(string key)
        {
            object value;
            if (!values.TryGetValue(key, out value) || value == null)
                return null;
            if (value is Java.Lang.Object)
                return (Java.Lang.Object)value;
            if (value is string)
                return new Java.Lang.String((string)value);
            if (value is int)
                return new Java.Lang.Integer((int)value);
            if (value is bool)
                return new Java.Lang.Boolean((bool)value);
            // Other values, floats included, come back as a Java string of their invariant text,
            // where Android would box a float as Java.Lang.Float.
            return new Java.Lang.String(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }

        internal object GetRaw(string key)
        {
            object value;
            return key != null && values.TryGetValue(key, out value) ? value : null;
        }

        internal void PutRaw(string key, object value)
        {
            values[key] = value;
        }

        T GetValue<T>(string key, T defaultValue)
        {
            object value;
            if (key != null && values.TryGetValue(key, out value) && value is T)
                return (T)value;
            return defaultValue;
        }

        public void PutString(string key, string value) { values[key] = value; }
        public string GetString(string key) { return GetValue<string>(key, null); }
        public string GetString(string key, string defaultValue) { return GetValue(key, defaultValue); }
        public void PutInt(string key, int value) { values[key] = value; }
        public int GetInt(string key) { return GetValue(key, 0); }
        public int GetInt(string key, int defaultValue) { return GetValue(key, defaultValue); }
        public void PutBoolean(string key, bool value) { values[key] = value; }
        public bool GetBoolean(string key) { return GetValue(key, false); }
        public bool GetBoolean(string key, bool defaultValue) { return GetValue(key, defaultValue); }
        public void PutFloat(string key, float value) { values[key] = value; }
        public float GetFloat(string key) { return GetValue(key, 0f); }
        public float GetFloat(string key, float defaultValue) { return GetValue(key, defaultValue); }
        public string[] GetStringArray(string key) { return GetValue<string[]>(key, null); }
    }
}
