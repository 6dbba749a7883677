// The stand-in's own resource table (no Android counterpart as such; it plays aapt's compiled
// resources): resource ids <-> names by reflection over the app's generated Resource class and
// over Android.Resource, and the XML of Resources/layout, menu and values read on demand.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace Android.Content.Res
{
    internal sealed class ResourceTable
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        internal static readonly XNamespace AppNs = "http://schemas.android.com/apk/res-auto";

        // Nested class of the generated Resource class -> the kind used in "@kind/name".
        static readonly Dictionary<string, string> kinds = new Dictionary<string, string>
        {
            { "Id", "id" }, { "Layout", "layout" }, { "String", "string" }, { "Color", "color" },
            { "Drawable", "drawable" }, { "Mipmap", "mipmap" }, { "Menu", "menu" }, { "Array", "array" },
            { "Style", "style" }, { "Dimension", "dimen" }, { "Animation", "anim" }, { "Animator", "animator" },
            { "Attribute", "attr" }, { "Boolean", "bool" }, { "Integer", "integer" }, { "Xml", "xml" },
            { "Raw", "raw" }, { "Plurals", "plurals" }, { "Font", "font" }
        };

        readonly string folder;
        readonly Dictionary<string, Dictionary<string, int>> ids = new Dictionary<string, Dictionary<string, int>>();
        readonly Dictionary<int, KeyValuePair<string, string>> names = new Dictionary<int, KeyValuePair<string, string>>();
        readonly Dictionary<string, XElement> xml = new Dictionary<string, XElement>();
        Dictionary<string, XElement> values;
        int nextDynamicId = 0x7e000000;

        public ResourceTable(Type resourceType, string folder)
        {
            this.folder = folder;
            Register(typeof(Android.Resource), "android:");
            if (resourceType != null)
                Register(resourceType, "");
        }

        void Register(Type resourceType, string prefix)
        {
            foreach (Type nested in resourceType.GetNestedTypes())
            {
                string kind;
                if (!kinds.TryGetValue(nested.Name, out kind))
                    continue;
                foreach (FieldInfo field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int))
                        continue;
                    Add(kind, prefix + field.Name, (int)field.GetValue(null));
                }
            }
        }

        void Add(string kind, string name, int value)
        {
            Dictionary<string, int> byName;
            if (!ids.TryGetValue(kind, out byName))
            {
                byName = new Dictionary<string, int>();
                ids[kind] = byName;
            }
            byName[name] = value;
            if (!names.ContainsKey(value) || kind == "id")
                names[value] = new KeyValuePair<string, string>(kind, name);
        }

        /// <summary>
        /// The name of a resource id ("android:" before Android's own), or null.
        /// </summary>
        public string NameOf(int id)
        {
            KeyValuePair<string, string> entry;
            return names.TryGetValue(id, out entry) ? entry.Value : null;
        }

        /// <summary>
        /// The id of kind/name (Android's own with an "android:" prefix), or 0. Exact names
        /// first, then ignoring case (Android's file names are lower case).
        /// </summary>
        public int IdOf(string kind, string name)
        {
            Dictionary<string, int> byName;
            if (!ids.TryGetValue(kind, out byName))
                return 0;
            int value;
            if (byName.TryGetValue(name, out value))
                return value;
            // Falls back to a case-insensitive match, which Android's resource lookup does not do;
            // there, names must match exactly.
            foreach (KeyValuePair<string, int> pair in byName)
            {
                if (string.Equals(pair.Key, name, StringComparison.OrdinalIgnoreCase))
                    return pair.Value;
            }
            return 0;
        }

        /// <summary>
        /// The id an XML reference names: "@+id/x", "@id/x", "@android:id/x", "@string/x" ...
        /// An "@+id/x" the Resource class lacks gets a new id of its own.
        /// </summary>
        public int IdOfReference(string reference)
        {
            if (string.IsNullOrEmpty(reference) || reference[0] != '@')
                return 0;
            bool create = reference.StartsWith("@+", StringComparison.Ordinal);
            string body = reference.Substring(create ? 2 : 1);
            string prefix = "";
            if (body.StartsWith("android:", StringComparison.Ordinal))
            {
                prefix = "android:";
                body = body.Substring(8);
            }
            int slash = body.IndexOf('/');
            if (slash < 0)
                return 0;
            string kind = body.Substring(0, slash);
            string name = prefix + body.Substring(slash + 1).Replace('.', '_');
            int value = IdOf(kind, name);
            if (value == 0 && kind == "id")
            {
                // aapt gives every "@+id" name an id at build time. Here, a name missing from the
                // generated class gets the next nextDynamicId number when it is first referenced,
                // so its value depends on the order of references.
                value = nextDynamicId++;
                Add(kind, name, value);
            }
            return value;
        }

        /// <summary>
        /// The root element of Resources/KIND/NAME.xml for the resource id (layouts, menus), or
        /// of the built-in layout for Android's own.
        /// </summary>
        public XElement Xml(int id)
        {
            KeyValuePair<string, string> entry;
            if (!names.TryGetValue(id, out entry))
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            string key = entry.Key + "/" + entry.Value;
            XElement root;
            if (xml.TryGetValue(key, out root))
                return root;
            if (entry.Value.StartsWith("android:", StringComparison.Ordinal))
                root = XElement.Parse(BuiltIn(entry.Value.Substring(8)));
            else
            {
                string path = FindFile(entry.Key, entry.Value);
                if (path == null)
                    throw new Resources.NotFoundException("Resources/" + entry.Key + "/" + entry.Value + ".xml not found");
                root = XDocument.Load(path, LoadOptions.SetLineInfo).Root;
            }
            xml[key] = root;
            return root;
        }

        string FindFile(string kind, string name)
        {
            string dir = Path.Combine(folder, kind);
            if (!Directory.Exists(dir))
                return null;
            string exact = Path.Combine(dir, name + ".xml");
            if (File.Exists(exact))
                return exact;
            foreach (string file in Directory.GetFiles(dir, "*.xml"))
            {
                if (string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
                    return file;
            }
            return null;
        }

        /// <summary>
        /// Android's own list item layouts the app uses: one TextView with the id text1.
        /// </summary>
        static string BuiltIn(string name)
        {
            // Every Android layout name gets this same one-TextView layout, whereas Android's own
            // layouts differ; for example, simple_list_item_2 also holds a TextView with the id
            // text2.
            return "<TextView xmlns:android=\"http://schemas.android.com/apk/res/android\" android:id=\"@android:id/text1\"/>";
        }

        // values/*.xml

        Dictionary<string, XElement> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, XElement>();
                    // Only the unqualified values folder is read, so variants such as values-de or
                    // values-night, which Android picks by device configuration, are never used.
                    string dir = Path.Combine(folder, "values");
                    if (Directory.Exists(dir))
                    {
                        foreach (string file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                        {
                            foreach (XElement e in XDocument.Load(file).Root.Elements())
                            {
                                string kind = e.Name.LocalName;
                                if (kind == "item" && e.Attribute("type") != null)
                                    kind = (string)e.Attribute("type");
                                else if (kind == "string-array" || kind == "integer-array")
                                    kind = "array";
                                string name = (string)e.Attribute("name");
                                if (name != null)
                                    values[kind + "/" + name.Replace('.', '_')] = e;
                            }
                        }
                    }
                }
                return values;
            }
        }

        XElement Value(string kind, int id)
        {
            KeyValuePair<string, string> entry;
            if (!names.TryGetValue(id, out entry) || IdOf(kind, entry.Value) != id)
                throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x"));
            return Value(kind, entry.Value);
        }

        XElement Value(string kind, string name)
        {
            XElement e;
            if (Values.TryGetValue(kind + "/" + name, out e))
                return e;
            foreach (KeyValuePair<string, XElement> pair in Values)
            {
                if (string.Equals(pair.Key, kind + "/" + name, StringComparison.OrdinalIgnoreCase))
                    return pair.Value;
            }
            throw new Resources.NotFoundException("@" + kind + "/" + name + " is not in Resources/values");
        }

        public string GetString(int id)
        {
            return Text(Value("string", id).Value);
        }

        public string[] GetStringArray(int id)
        {
            return Value("array", id).Elements("item").Select(i => Text(i.Value)).ToArray();
        }

        /// <summary>
        /// A colour as ARGB; Android's own Transparent, White and Black are known.
        /// </summary>
        public int GetColor(int id)
        {
            string name = NameOf(id);
            if (name != null && name.StartsWith("android:", StringComparison.Ordinal))
                return BuiltInColor(name.Substring(8));
            return ParseColor(Value("color", id).Value.Trim());
        }

        static int BuiltInColor(string name)
        {
            switch (name)
            {
                case "Transparent": return 0;
                case "White": return unchecked((int)0xffffffff);
                // Any Android colour other than Transparent and White comes out as this one opaque
                // grey, while Android gives each of its colours its own value.
                default: return unchecked((int)0xff888888);
            }
        }

        public int ParseColor(string text)
        {
            if (text.StartsWith("@", StringComparison.Ordinal))
                return GetColor(IdOfReference(text));
            return Android.Graphics.Color.ParseColor(text).ToArgb();
        }

        /// <summary>
        /// A dimension in pixels ("12dp", "14sp", "3px"); dp and sp scale by the density.
        /// </summary>
        public static float ParseDimension(string text)
        {
            string number = new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            float value;
            if (!float.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                return 0;
            string unit = text.Substring(number.Length);
            // Android scales sp by the user's font scale as well as by density, and converts pt,
            // in and mm by the screen's dpi. Here sp uses density alone, and those other units
            // pass through as the bare number.
            return unit == "dp" || unit == "dip" || unit == "sp" ? value * Android.Util.DisplayMetrics.DeviceDensity : value;
        }

        /// <summary>
        /// A text attribute or resource value: "@string/x" resolved, Android's escapes undone.
        /// </summary>
        public string Text(string raw)
        {
            if (raw == null)
                return null;
            if (raw.StartsWith("@string/", StringComparison.Ordinal) || raw.StartsWith("@android:string/", StringComparison.Ordinal))
                return GetString(IdOfReference(raw));
            string s = raw.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"')
                s = s.Substring(1, s.Length - 2);
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 't' ? '\t' : c);
                }
                else
                    sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
