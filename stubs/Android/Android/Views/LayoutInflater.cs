// Stand-in for Mono.Android's Android.Views.LayoutInflater: builds view objects from the app's
// Resources/layout XML. The element name is the view class (simple names from Android.Widget,
// Android.Views, Android.Webkit; dotted names as Java class or C# type names, matched without
// regard to case); android:id, text, hint, visibility, checked, enabled, inputType, src and
// background are applied; <include> and <merge> work as on Android.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        static Dictionary<string, Type> viewTypes;
        static Assembly viewTypesFor;

        readonly Context context;

        protected LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public Context Context
        {
            get { return context; }
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        /// <summary>
        /// Builds the layout's views. With a root and attachToRoot the views are added to root
        /// and root is returned; else the layout's own root view is returned.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            XElement element = Host.Table.Xml(resource);
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                InflateChildren(element, root);
                return root;
            }
            View view = CreateTree(element, root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            // Root is not used to build the returned view's layout parameters; those come only
            // from the element's own layout_width and layout_height, where Android asks root to
            // generate them.
            return view;
        }

        View CreateTree(XElement element, ViewGroup parent)
        {
            if (element.Name.LocalName == "include")
            {
                int layout = Host.Table.IdOfReference((string)element.Attribute("layout"));
                XElement included = Host.Table.Xml(layout);
                View view = CreateTree(included, parent);
                // Only id and visibility on <include> override the included root view, while
                // Android also applies layout_width and layout_height given on the tag.
                string id = (string)element.Attribute(ResourceTable.AndroidNs + "id");
                if (id != null)
                    view.Id = Host.Table.IdOfReference(id);
                string visibility = (string)element.Attribute(ResourceTable.AndroidNs + "visibility");
                if (visibility != null)
                    view.Visibility = ParseVisibility(visibility);
                return view;
            }
            XmlAttributeSet attrs = new XmlAttributeSet(element);
            View created = CreateView(element, attrs);
            Apply(created, element);
            ViewGroup group = created as ViewGroup;
            if (group != null)
                InflateChildren(element, group);
            else if (element.Elements().Any(e => e.Name.LocalName != "requestFocus" && e.Name.LocalName != "tag"))
                throw new InflateException(Where(element) + ": " + element.Name.LocalName + " is not a ViewGroup and cannot hold child views");
            created.FinishInflate();
            return created;
        }

        void InflateChildren(XElement element, ViewGroup parent)
        {
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                // requestFocus and tag children are skipped, while Android requests focus for the
                // parent or sets a keyed tag on it.
                if (name == "requestFocus" || name == "tag")
                    continue;
                if (name == "merge")
                    throw new InflateException("<merge /> must be the root element");
                if (child.Name.LocalName == "include" && Host.Table.Xml(Host.Table.IdOfReference((string)child.Attribute("layout"))).Name.LocalName == "merge")
                {
                    InflateChildren(Host.Table.Xml(Host.Table.IdOfReference((string)child.Attribute("layout"))), parent);
                    continue;
                }
                View view = CreateTree(child, parent);
                parent.AddView(view);
            }
        }

        View CreateView(XElement element, XmlAttributeSet attrs)
        {
            string name = element.Name.LocalName;
            if (name == "view")
                name = (string)element.Attribute("class");
            Type type = ResolveViewType(name);
            if (type == null)
                throw new InflateException(Where(element) + ": Error inflating class " + name);
            ConstructorInfo withAttrs = type.GetConstructor(new Type[] { typeof(Context), typeof(IAttributeSet) });
            try
            {
                if (withAttrs != null)
                    return (View)withAttrs.Invoke(new object[] { context, attrs });
                // A type without a (Context, IAttributeSet) constructor falls back to one taking
                // only Context, while Android requires the two-argument constructor.
                ConstructorInfo plain = type.GetConstructor(new Type[] { typeof(Context) });
                if (plain != null)
                    return (View)plain.Invoke(new object[] { context });
            }
            catch (TargetInvocationException e)
            {
                throw new InflateException(Where(element) + ": Error inflating class " + name + ": " + e.InnerException.Message, e.InnerException);
            }
            throw new InflateException(Where(element) + ": " + name + " has no (Context, IAttributeSet) constructor");
        }

        static string Where(XElement element)
        {
            IXmlLineInfo info = element;
            return "layout line " + (info.HasLineInfo() ? info.LineNumber : 0);
        }

        /// <summary>
        /// The view type an element names: a simple name from Android.Widget, Android.Views or
        /// Android.Webkit; a dotted name as the full name of a view type of a loaded assembly,
        /// ignoring case (so Java names of the Support library match too).
        /// </summary>
        internal static Type ResolveViewType(string name)
        {
            if (name.IndexOf('.') < 0)
            {
                foreach (string ns in new string[] { "Android.Widget.", "Android.Views.", "Android.Webkit." })
                {
                    Type simple = typeof(View).Assembly.GetType(ns + name);
                    if (simple != null && typeof(View).IsAssignableFrom(simple))
                        return simple;
                }
                return null;
            }
            Type type;
            return ViewTypes.TryGetValue(name.Replace('$', '.').ToLowerInvariant(), out type) ? type : null;
        }

        static Dictionary<string, Type> ViewTypes
        {
            get
            {
                if (viewTypes == null || viewTypesFor != Host.AppAssembly)
                {
                    Dictionary<string, Type> map = new Dictionary<string, Type>();
                    List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
                    if (Host.AppAssembly != null)
                    {
                        foreach (AssemblyName reference in Host.AppAssembly.GetReferencedAssemblies())
                        {
                            try
                            {
                                assemblies.Add(Assembly.Load(reference));
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    foreach (Assembly assembly in assemblies.Distinct())
                    {
                        Type[] types;
                        try
                        {
                            types = assembly.GetTypes();
                        }
                        catch (ReflectionTypeLoadException e)
                        {
                            types = e.Types.Where(t => t != null).ToArray();
                        }
                        foreach (Type t in types)
                        {
                            if (t.FullName != null && typeof(View).IsAssignableFrom(t))
                                map[t.FullName.Replace('+', '.').ToLowerInvariant()] = t;
                        }
                    }
                    viewTypes = map;
                    viewTypesFor = Host.AppAssembly;
                }
                return viewTypes;
            }
        }

        /// <summary>
        /// Applies the attributes the stand-in reads at run time.
        /// </summary>
        internal static void Apply(View view, XElement element)
        {
            ResourceTable table = Host.Table;
            XNamespace android = ResourceTable.AndroidNs;
            string value;
            if ((value = (string)element.Attribute(android + "id")) != null)
                view.Id = table.IdOfReference(value);
            if ((value = (string)element.Attribute(android + "visibility")) != null)
                view.Visibility = ParseVisibility(value);
            if ((value = (string)element.Attribute(android + "enabled")) != null)
                view.Enabled = value != "false";
            if ((value = (string)element.Attribute(android + "tag")) != null)
                view.Tag = table.Text(value);
            // Only @ references set a background, so a color literal such as #ff0000, which
            // Android accepts, is left unapplied.
            if ((value = (string)element.Attribute(android + "background")) != null && value.StartsWith("@", StringComparison.Ordinal))
                view.BackgroundResource = table.IdOfReference(value);
            string width = (string)element.Attribute(android + "layout_width");
            string height = (string)element.Attribute(android + "layout_height");
            if (width != null || height != null)
                view.LayoutParameters = new ViewGroup.MarginLayoutParams(ParseSize(width), ParseSize(height));
            if ((value = (string)element.Attribute(android + "layout_gravity")) != null)
            {
                if (view.LayoutParameters == null)
                    view.LayoutParameters = new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
                view.LayoutParameters.GravityName = value;
            }
            TextView text = view as TextView;
            if (text != null)
            {
                if ((value = (string)element.Attribute(android + "inputType")) != null)
                    text.InputTypeName = value;
                if ((value = (string)element.Attribute(android + "hint")) != null)
                    text.Hint = table.Text(value);
                if ((value = (string)element.Attribute(android + "text")) != null)
                    text.Text = table.Text(value);
                CompoundButton compound = view as CompoundButton;
                if (compound != null && (value = (string)element.Attribute(android + "checked")) != null)
                    compound.Checked = value == "true";
            }
            ImageView image = view as ImageView;
            if (image != null && (value = (string)element.Attribute(android + "src") ?? (string)element.Attribute(XNamespace.Get("http://schemas.android.com/apk/res-auto") + "srcCompat")) != null && value.StartsWith("@", StringComparison.Ordinal))
                image.SetImageResource(table.IdOfReference(value));
            Android.Widget.LinearLayout linear = view as Android.Widget.LinearLayout;
            if (linear != null && (value = (string)element.Attribute(android + "orientation")) != null)
                linear.Orientation = value == "vertical" ? Android.Widget.Orientation.Vertical : Android.Widget.Orientation.Horizontal;
            if ((value = (string)element.Attribute(android + "entries")) != null)
            {
                AbsSpinner spinner = view as AbsSpinner;
                string[] items = table.GetStringArray(table.IdOfReference(value));
                if (spinner != null)
                    spinner.Adapter = new ArrayAdapter<string>(view.Context, Android.Resource.Layout.SimpleSpinnerItem, items);
                ListView list = view as ListView;
                if (list != null)
                    list.Adapter = new ArrayAdapter<string>(view.Context, Android.Resource.Layout.SimpleListItem1, items);
            }
        }

        internal static ViewStates ParseVisibility(string value)
        {
            switch (value)
            {
                case "gone": return ViewStates.Gone;
                case "invisible": return ViewStates.Invisible;
                default: return ViewStates.Visible;
            }
        }

        static int ParseSize(string value)
        {
            // A missing size counts as wrap_content, while Android throws a RuntimeException
            // asking for layout_width or layout_height when the parent builds the parameters.
            if (value == null || value == "wrap_content")
                return ViewGroup.LayoutParams.WrapContent;
            if (value == "match_parent" || value == "fill_parent")
                return ViewGroup.LayoutParams.MatchParent;
            // A @dimen reference gives 0 here, while Android resolves the resource to its pixel
            // size.
            if (value.StartsWith("@", StringComparison.Ordinal))
                return 0;
            return (int)ResourceTable.ParseDimension(value);
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }

        /// <summary>
        /// The inner exception is dropped, so the cause is not kept as it is on Android.
        /// </summary>
        public InflateException(string message, Exception inner) : base(message)
        {
        }
    }

    /// <summary>
    /// The attributes of one layout element.
    /// </summary>
    internal sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
    {
        readonly List<XAttribute> attributes;

        public XmlAttributeSet(XElement element)
        {
            attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
        }

        public int AttributeCount
        {
            get { return attributes.Count; }
        }

        public string IdAttribute
        {
            get { return GetAttributeValue(ResourceTable.AndroidNs.NamespaceName, "id"); }
        }

        public string GetAttributeName(int index)
        {
            return attributes[index].Name.LocalName;
        }

        public string GetAttributeValue(int index)
        {
            return attributes[index].Value;
        }

        public string GetAttributeValue(string namespaceUri, string name)
        {
            XAttribute a = attributes.FirstOrDefault(x => x.Name.LocalName == name && (namespaceUri == null || x.Name.NamespaceName == namespaceUri));
            return a == null ? null : a.Value;
        }

        public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
        {
            string value = GetAttributeValue(namespaceUri, attribute);
            int id = value == null ? 0 : Host.Table.IdOfReference(value);
            return id == 0 ? defaultValue : id;
        }

        public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue)
        {
            string value = GetAttributeValue(namespaceUri, attribute);
            return value == null ? defaultValue : value == "true";
        }

        public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue)
        {
            string value = GetAttributeValue(namespaceUri, attribute);
            int result;
            return value != null && int.TryParse(value, out result) ? result : defaultValue;
        }
    }
}
