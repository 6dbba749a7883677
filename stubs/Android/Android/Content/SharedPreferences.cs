// Stand-in for Mono.Android's ISharedPreferences / ISharedPreferencesEditor: key-value
// preferences kept in an XML file under the app's data folder (shared_prefs/NAME.xml, as on
// Android), written on Commit/Apply.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using Android.App;

namespace Android.Content
{
    public interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        bool GetBoolean(string key, bool defValue);
        float GetFloat(string key, float defValue);
        int GetInt(string key, int defValue);
        string GetString(string key, string defValue);
    }

    public interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        void Apply();
        ISharedPreferencesEditor Clear();
        bool Commit();
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Remove(string key);
    }

    /// <summary>
    /// One preferences file. Instances are shared per name for the loaded app.
    /// </summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        static readonly Dictionary<string, SharedPreferences> open = new Dictionary<string, SharedPreferences>();
        static string openFor;

        readonly string path;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        readonly object sync = new object();

        SharedPreferences(string path)
        {
            this.path = path;
            if (File.Exists(path))
                Read();
        }

        internal static SharedPreferences Open(string name)
        {
            lock (open)
            {
                if (openFor != Host.DataPath)
                {
                    open.Clear();
                    openFor = Host.DataPath;
                }
                SharedPreferences prefs;
                if (!open.TryGetValue(name, out prefs))
                {
                    prefs = new SharedPreferences(Path.Combine(Host.DataPath, "shared_prefs", name + ".xml"));
                    open[name] = prefs;
                }
                return prefs;
            }
        }

        void Read()
        {
            foreach (XElement e in XDocument.Load(path).Root.Elements())
            {
                string key = (string)e.Attribute("name");
                string value = (string)e.Attribute("value");
                switch (e.Name.LocalName)
                {
                    case "string": values[key] = e.Value; break;
                    case "int": values[key] = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "long": values[key] = long.Parse(value, CultureInfo.InvariantCulture); break;
                    case "float": values[key] = float.Parse(value, CultureInfo.InvariantCulture); break;
                    case "boolean": values[key] = value == "true"; break;
                    case "set":
                        List<string> set = new List<string>();
                        foreach (XElement item in e.Elements())
                            set.Add(item.Value);
                        values[key] = set;
                        break;
                }
            }
        }

        void Write()
        {
            XElement root = new XElement("map");
            foreach (KeyValuePair<string, object> pair in values)
            {
                object v = pair.Value;
                XElement e;
                if (v is string)
                    e = new XElement("string", v);
                else if (v is int)
                    e = new XElement("int", new XAttribute("value", ((int)v).ToString(CultureInfo.InvariantCulture)));
                else if (v is long)
                    e = new XElement("long", new XAttribute("value", ((long)v).ToString(CultureInfo.InvariantCulture)));
                else if (v is float)
                    e = new XElement("float", new XAttribute("value", ((float)v).ToString("R", CultureInfo.InvariantCulture)));
                else if (v is bool)
                    e = new XElement("boolean", new XAttribute("value", (bool)v ? "true" : "false"));
                else
                {
                    e = new XElement("set");
                    foreach (string item in (ICollection<string>)v)
                        e.Add(new XElement("string", item));
                }
                e.SetAttributeValue("name", pair.Key);
                root.Add(e);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XDocument(root).Save(path);
        }

        T Get<T>(string key, T defValue)
        {
            lock (sync)
            {
                object value;
                if (key == null || !values.TryGetValue(key, out value))
                    return defValue;
                if (value is T)
                    return (T)value;
                // A stored value of another type throws InvalidCastException here; Android throws
                // a Java ClassCastException.
                throw new InvalidCastException("Preference " + key + " is not a " + typeof(T).Name);
            }
        }

        public IDictionary<string, object> All
        {
            get { lock (sync) return new Dictionary<string, object>(values); }
        }

        public bool Contains(string key)
        {
            lock (sync) return key != null && values.ContainsKey(key);
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        public bool GetBoolean(string key, bool defValue) { return Get(key, defValue); }
        public float GetFloat(string key, float defValue) { return Get(key, defValue); }
        public int GetInt(string key, int defValue) { return Get(key, defValue); }
        public string GetString(string key, string defValue) { return Get(key, defValue); }
        /// <summary>
        /// Collects changes; Commit or Apply writes them (removals and clear first, as Android).
        /// </summary>
        sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly Dictionary<string, object> changes = new Dictionary<string, object>();
            readonly List<string> removed = new List<string>();
            bool clear;

            public Editor(SharedPreferences prefs)
            {
                this.prefs = prefs;
            }

            ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null)
                    return Remove(key);
                changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Put(key, value); }
            public ISharedPreferencesEditor PutFloat(string key, float value) { return Put(key, value); }
            public ISharedPreferencesEditor PutInt(string key, int value) { return Put(key, value); }
            public ISharedPreferencesEditor PutString(string key, string value) { return Put(key, value); }
            public ISharedPreferencesEditor Remove(string key)
            {
                changes.Remove(key);
                removed.Add(key);
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                clear = true;
                return this;
            }

            public bool Commit()
            {
                lock (prefs.sync)
                {
                    if (clear)
                        prefs.values.Clear();
                    foreach (string key in removed)
                        prefs.values.Remove(key);
                    foreach (KeyValuePair<string, object> pair in changes)
                        prefs.values[pair.Key] = pair.Value;
                    clear = false;
                    removed.Clear();
                    changes.Clear();
                    // A failed write throws out of Commit here, while Android's commit reports it
                    // by returning false.
                    prefs.Write();
                }
                return true;
            }

            public void Apply()
            {
                // Writes the file synchronously; Android's apply updates memory at once and writes
                // the file in the background.
                Commit();
            }
        }
    }
}
