// Stands in for Android.Views.LayoutInflater of Mono.Android: builds views from the app's own layout XML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.Widget;

namespace Android.Views
{
    /// <summary>
    /// Reads a layout of the app's Resources/layout folder, creates the view class each element
    /// names and gives the views the ids of the app's Resource class. A layout that is missing, or
    /// an element naming no known view class, fails as it does on a phone.
    /// </summary>
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly string[] ShortNamePrefixes = { "Android.Widget.", "Android.Webkit.", "Android.Views." };
        private static Dictionary<string, Type> _viewTypes;

        private readonly Context _context;

        internal LayoutInflater(Context context)
        {
            _context = context;
        }

        /// <summary>
        /// Each call gives a new inflater here, while Android returns the context's own inflater
        /// service.
        /// </summary>
        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        /// <summary>Inflates the layout and, when root is given, adds it to root and returns root.</summary>
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var framework = FrameworkLayout(resource);
            if (framework != null)
                return Attach(framework, root, attachToRoot);

            var document = ResourceTable.LoadXml("layout", resource);
            if (document == null)
                throw new Resources.NotFoundException("Resource ID #0x" + resource.ToString("x")
                    + (ResourceTable.NameOf("layout", resource) is string name ? " (layout/" + name + ")" : "")
                    + " has no layout file in " + (ResourceTable.Directory ?? "the app (no Resources folder found)"));

            var element = document.Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                    throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                AddChildren(element, root);
                return root;
            }
            var view = CreateTree(element, root);
            return Attach(view, root, attachToRoot);
        }

        private static View Attach(View view, ViewGroup root, bool attachToRoot)
        {
            if (root == null || !attachToRoot)
                return view;
            root.AddView(view);
            return root;
        }

        /// <summary>android.R.layout.simple_spinner_item and simple_list_item_1: one text view.</summary>
        private View FrameworkLayout(int resource)
        {
            // Only these two framework layouts are known here, each built as a bare TextView with
            // id text1; any other android.R.layout id falls through to the app's layouts, while
            // Android inflates every framework layout.
            if (resource != Android.Resource.Layout.SimpleSpinnerItem && resource != Android.Resource.Layout.SimpleListItem1)
                return null;
            return new TextView(_context) { Id = Android.Resource.Id.Text1 };
        }

        private View CreateTree(XElement element, ViewGroup parent)
        {
            if (element.Name.LocalName == "include")
            {
                var layout = element.Attribute("layout")?.Value ?? throw Error(element, "<include /> without layout");
                // Of the include tag's own attributes, only id and visibility are applied here;
                // Android also applies the include's layout_width, layout_height and other layout
                // attributes to the included root.
                var id = ResourceTable.IdOf("layout", layout.Substring(layout.IndexOf('/') + 1));
                if (id == null)
                    throw Error(element, "no layout " + layout);
                var included = Inflate(id.Value, null, false);
                var includeId = element.Attribute(ResourceTable.AndroidNs + "id")?.Value;
                if (includeId != null)
                    included.Id = IdOf(includeId);
                var visibility = element.Attribute(ResourceTable.AndroidNs + "visibility")?.Value;
                if (visibility != null)
                    included.Visibility = Visibility(visibility);
                return included;
            }

            var className = element.Name.LocalName == "view" ? element.Attribute("class")?.Value : element.Name.LocalName;
            var type = ViewType(className) ?? throw Error(element, "Error inflating class " + className);
            View view;
            try
            {
                view = (View)Activator.CreateInstance(type, _context);
            }
            catch (TargetInvocationException e)
            {
                throw Error(element, "Error inflating class " + className, e.InnerException);
            }
            catch (MissingMethodException e)
            {
                throw Error(element, "Error inflating class " + className, e);
            }
            Apply(element, view, parent);
            if (view is ViewGroup group)
                AddChildren(element, group);
            else if (element.Elements().Any(e => e.Name.LocalName != "requestFocus" && e.Name.LocalName != "tag"))
                throw Error(element, className + " is not a ViewGroup and cannot hold children");
            return view;
        }

        private void AddChildren(XElement element, ViewGroup group)
        {
            foreach (var child in element.Elements())
            {
                if (child.Name.LocalName == "requestFocus")
                {
                    group.RequestFocus();
                    continue;
                }
                // This stub drops tag and fragment elements; Android sets a keyed tag on the
                // parent for a tag element and creates the fragment for a fragment element.
                if (child.Name.LocalName == "tag" || child.Name.LocalName == "fragment")
                    continue;
                group.AddView(CreateTree(child, group));
            }
        }

        /// <summary>The attributes that give a view its state.</summary>
        private void Apply(XElement element, View view, ViewGroup parent)
        {
            // Here the parent's type picks the params class, and a root inflated with no parent
            // still gets params; Android asks the parent to generate them and gives a root with no
            // parent none.
            view.LayoutParameters = parent is LinearLayout
                ? new LinearLayout.LayoutParams(Size(element, "layout_width"), Size(element, "layout_height"))
                : parent is RelativeLayout
                    ? new RelativeLayout.LayoutParams(Size(element, "layout_width"), Size(element, "layout_height"))
                    : new ViewGroup.MarginLayoutParams(Size(element, "layout_width"), Size(element, "layout_height"));
            // Only the attributes below are read, matched by local name in any namespace; all
            // others, such as margins, padding, gravity, text size and styles, are ignored, unlike
            // Android.
            foreach (var attribute in element.Attributes())
            {
                var value = attribute.Value;
                switch (attribute.Name.LocalName)
                {
                    case "id":
                        view.Id = IdOf(value);
                        break;
                    case "visibility":
                        view.Visibility = Visibility(value);
                        break;
                    case "enabled":
                        view.Enabled = bool.Parse(value);
                        break;
                    case "clickable":
                        view.Clickable = bool.Parse(value);
                        break;
                    case "text" when view is TextView textView:
                        textView.Text = Text(value);
                        break;
                    case "hint" when view is TextView hintView:
                        hintView.Hint = Text(value);
                        break;
                    case "checked" when view is CompoundButton button:
                        button.Checked = bool.Parse(value);
                        break;
                    case "textOn" when view is ToggleButton toggle:
                        toggle.TextOn = Text(value);
                        break;
                    case "textOff" when view is ToggleButton toggleOff:
                        toggleOff.TextOff = Text(value);
                        break;
                    case "max" when view is ProgressBar bar:
                        bar.Max = int.Parse(value);
                        break;
                    case "progress" when view is ProgressBar progress:
                        progress.Progress = int.Parse(value);
                        break;
                    case "src" when view is ImageView image:
                    case "srcCompat" when view is ImageView:
                        ((ImageView)view).ImageName = value.Substring(value.IndexOf('/') + 1);
                        break;
                    case "menu":
                        var menuProperty = view.GetType().GetProperty("Menu");
                        if (menuProperty?.GetValue(view) is Menu menu)
                            menu.Inflate(value.Substring(value.IndexOf('/') + 1));
                        break;
                }
            }
        }

        private static int Size(XElement element, string name)
        {
            var value = element.Attribute(ResourceTable.AndroidNs + name)?.Value;
            switch (value)
            {
                case null:
                case "wrap_content":
                    return ViewGroup.LayoutParams.WrapContent;
                case "match_parent":
                case "fill_parent":
                    return ViewGroup.LayoutParams.MatchParent;
                default:
                    return value.StartsWith("@") ? (int)ResourceTable.ParseDimension(ResourceTable.Value("dimen", value.Substring(value.IndexOf('/') + 1)) ?? "0")
                        : (int)ResourceTable.ParseDimension(value);
            }
        }

        /// <summary>The id of "@+id/name", "@id/name" or "@android:id/name".</summary>
        internal static int IdOf(string value)
        {
            var name = value.Substring(value.IndexOf('/') + 1);
            if (value.StartsWith("@android:"))
            {
                var field = typeof(Android.Resource.Id).GetFields().FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
                return field == null ? View.NoId : (int)field.GetValue(null);
            }
            return ResourceTable.IdOf("id", name) ?? ResourceTable.GenerateId(name);
        }

        private static ViewStates Visibility(string value) =>
            value == "gone" ? ViewStates.Gone : value == "invisible" ? ViewStates.Invisible : ViewStates.Visible;

        /// <summary>Literal text, or the value of "@string/name".</summary>
        private static string Text(string value)
        {
            if (!value.StartsWith("@string/"))
                return value.Replace("\\n", "\n");
            var name = value.Substring("@string/".Length);
            return ResourceTable.Value("string", name) ?? throw new Resources.NotFoundException("String resource " + value);
        }

        /// <summary>
        /// The view class of an element name: a short name ("Button") is looked up in Android.Widget,
        /// Android.Webkit and Android.Views; a dotted Java name in the namespace it spells.
        /// </summary>
        private static Type ViewType(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            var types = ViewTypes();
            if (!name.Contains("."))
            {
                foreach (var prefix in ShortNamePrefixes)
                {
                    if (types.TryGetValue((prefix + name).ToLowerInvariant(), out var type))
                        return type;
                }
                return null;
            }
            return types.TryGetValue(name.ToLowerInvariant(), out var named) ? named : null;
        }

        private static Dictionary<string, Type> ViewTypes()
        {
            if (_viewTypes != null)
                return _viewTypes;
            var types = new Dictionary<string, Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] exported;
                try
                {
                    exported = assembly.GetExportedTypes();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var type in exported)
                {
                    if (typeof(View).IsAssignableFrom(type) && !type.IsAbstract && type.FullName != null)
                        types[type.FullName.Replace('+', '.').ToLowerInvariant()] = type;
                }
            }
            return _viewTypes = types;
        }

        private static InflateException Error(XElement element, string message, Exception inner = null)
        {
            var line = ((IXmlLineInfo)element).HasLineInfo() ? ((IXmlLineInfo)element).LineNumber : 0;
            return new InflateException("Binary XML file line #" + line + ": " + message, inner);
        }
    }
}
