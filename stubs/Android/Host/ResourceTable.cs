// Stands in for the compiled resource table of an Android package: the app's Resource class ids and its Resources folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Runtime;

namespace Android.Host
{
    /// <summary>
    /// Maps the ids of the app's Resource class (found through its ResourceDesigner attribute) to
    /// names, and names to the files and values of the app's Resources folder.
    /// </summary>
    public static class ResourceTable
    {
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        private static readonly Dictionary<string, string> ClassOfType = new Dictionary<string, string>
        {
            ["id"] = "Id", ["layout"] = "Layout", ["string"] = "String", ["color"] = "Color", ["dimen"] = "Dimension",
            ["bool"] = "Boolean", ["drawable"] = "Drawable", ["mipmap"] = "Mipmap", ["menu"] = "Menu", ["xml"] = "Xml",
            ["anim"] = "Animation", ["integer"] = "Integer", ["array"] = "Array", ["style"] = "Style"
        };

        private static readonly object Lock = new object();
        private static Assembly _appAssembly;
        private static Type _resourceType;
        private static string _directory;
        private static Dictionary<string, Dictionary<int, string>> _names;
        private static Dictionary<string, string> _values;
        private static readonly Dictionary<string, int> GeneratedIds = new Dictionary<string, int>();

        /// <summary>The app's assembly: the one whose ResourceDesigner attribute says IsApplication.</summary>
        public static Assembly AppAssembly
        {
            get
            {
                if (_appAssembly == null)
                    _appAssembly = AppDomain.CurrentDomain.GetAssemblies()
                        .FirstOrDefault(a => a.GetCustomAttribute<ResourceDesignerAttribute>()?.IsApplication == true);
                return _appAssembly;
            }
            set
            {
                lock (Lock)
                {
                    _appAssembly = value;
                    _resourceType = null;
                    _directory = null;
                    _names = null;
                    _values = null;
                }
            }
        }

        /// <summary>The app's Resource class.</summary>
        internal static Type ResourceType
        {
            get
            {
                if (_resourceType == null && AppAssembly != null)
                {
                    var attribute = AppAssembly.GetCustomAttribute<ResourceDesignerAttribute>();
                    _resourceType = attribute == null ? null : AppAssembly.GetType(attribute.FullName);
                }
                return _resourceType;
            }
        }

        /// <summary>The app's Resources folder (layout, values, menu, xml).</summary>
        public static string Directory
        {
            get
            {
                if (_directory == null)
                    _directory = FindDirectory();
                return _directory;
            }
        }

        /// <summary>The package name from the app's manifest, or the assembly name.</summary>
        public static string PackageName => Manifest?.Attribute("package")?.Value ?? AppAssembly?.GetName().Name ?? "app";

        /// <summary>The version name from the app's manifest.</summary>
        public static string VersionName => Manifest?.Attribute(AndroidNs + "versionName")?.Value ?? "1.0";

        private static XElement Manifest
        {
            get
            {
                if (Directory == null)
                    return null;
                var path = Path.Combine(Path.GetDirectoryName(Directory), "Properties", "AndroidManifest.xml");
                return File.Exists(path) ? XDocument.Load(path).Root : null;
            }
        }

        /// <summary>The name of the resource id of the type ("id", "layout", ...), or null.</summary>
        public static string NameOf(string type, int id)
        {
            if ((id >> 24) == 0x01)
                return FrameworkName(type, id);
            lock (Lock)
            {
                if (_names == null)
                    _names = new Dictionary<string, Dictionary<int, string>>();
                if (!_names.TryGetValue(type, out var map))
                {
                    map = new Dictionary<int, string>();
                    var nested = ResourceType?.GetNestedType(ClassOfType[type]);
                    if (nested != null)
                    {
                        foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                        {
                            if (field.FieldType == typeof(int))
                                map[(int)field.GetValue(null)] = field.Name.TrimStart('@');
                        }
                    }
                    if (type == "id")
                    {
                        foreach (var generated in GeneratedIds)
                            map[generated.Value] = generated.Key;
                    }
                    _names[type] = map;
                }
                return map.TryGetValue(id, out var name) ? name : null;
            }
        }

        /// <summary>The id of the named resource, or null when the Resource class lacks it.</summary>
        public static int? IdOf(string type, string name)
        {
            var nested = ResourceType?.GetNestedType(ClassOfType[type]);
            var field = nested?.GetField(name, BindingFlags.Public | BindingFlags.Static) ?? nested?.GetField("@" + name, BindingFlags.Public | BindingFlags.Static);
            if (field != null)
                return (int)field.GetValue(null);
            if (type == "id")
            {
                lock (Lock)
                {
                    return GeneratedIds.TryGetValue(name, out var generated) ? generated : (int?)null;
                }
            }
            return null;
        }

        /// <summary>
        /// The id of an "@+id/name" that the Resource class lacks: aapt would give it one, so the
        /// stand-in makes one up and remembers its name.
        /// </summary>
        internal static int GenerateId(string name)
        {
            lock (Lock)
            {
                if (!GeneratedIds.TryGetValue(name, out var id))
                {
                    id = 0x7f7f0001 + GeneratedIds.Count;
                    GeneratedIds[name] = id;
                    if (_names != null && _names.TryGetValue("id", out var map))
                        map[id] = name;
                }
                return id;
            }
        }

        /// <summary>The resource XML file (layout, menu, xml) of the id, or null when there is none.</summary>
        internal static XDocument LoadXml(string type, int id)
        {
            var name = NameOf(type, id);
            if (name == null || Directory == null)
                return null;
            var folder = Path.Combine(Directory, type);
            if (!System.IO.Directory.Exists(folder))
                return null;
            var file = System.IO.Directory.GetFiles(folder)
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase)
                                     && (f.EndsWith(".xml", StringComparison.OrdinalIgnoreCase) || f.EndsWith(".axml", StringComparison.OrdinalIgnoreCase)));
            return file == null ? null : XDocument.Load(file, LoadOptions.SetLineInfo);
        }

        /// <summary>The value text of a resource in values/*.xml ("string", "color", "dimen", "bool", "integer"), or null.</summary>
        internal static string Value(string type, string name)
        {
            lock (Lock)
            {
                if (_values == null)
                    _values = LoadValues();
            }
            if (!_values.TryGetValue(type + "/" + name, out var value))
                return null;
            // A value may refer to another: "@color/name".
            return value.StartsWith("@") && value.Contains("/") && !value.StartsWith("@android:")
                ? Value(value.Substring(1, value.IndexOf('/') - 1), value.Substring(value.IndexOf('/') + 1))
                : value;
        }

        private const string ArraySeparator = "\u001f";

        /// <summary>The items of a string-array in values/*.xml, or null.</summary>
        internal static string[] Array(string name)
        {
            var value = Value("array", name);
            return value?.Split(ArraySeparator[0]).Select(item => item.StartsWith("@string/") ? Value("string", item.Substring(8)) ?? item : item).ToArray();
        }

        /// <summary>Reads "#RGB", "#ARGB", "#RRGGBB" or "#AARRGGBB".</summary>
        internal static int ParseColor(string text)
        {
            switch (text)
            {
                case "@android:color/black": return unchecked((int)0xff000000);
                case "@android:color/white": return unchecked((int)0xffffffff);
                case "@android:color/transparent": return 0;
            }
            var hex = text.TrimStart('#');
            if (hex.Length <= 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6)
                hex = "ff" + hex;
            return unchecked((int)uint.Parse(hex, NumberStyles.HexNumber));
        }

        /// <summary>Reads "12dp", "14sp", "3px" as pixels at density 1.</summary>
        internal static float ParseDimension(string text)
        {
            var number = new string(text.TakeWhile(c => char.IsDigit(c) || c == '.' || c == '-').ToArray());
            return float.Parse(number, CultureInfo.InvariantCulture);
        }

        private static Dictionary<string, string> LoadValues()
        {
            var values = new Dictionary<string, string>();
            var folder = Directory == null ? null : Path.Combine(Directory, "values");
            if (folder == null || !System.IO.Directory.Exists(folder))
                return values;
            foreach (var file in System.IO.Directory.GetFiles(folder, "*.xml"))
            {
                foreach (var element in XDocument.Load(file).Root.Elements())
                {
                    var type = element.Name.LocalName == "item" ? element.Attribute("type")?.Value : element.Name.LocalName;
                    var name = element.Attribute("name")?.Value;
                    if (type == "string-array" || type == "array")
                        values["array/" + name] = string.Join(ArraySeparator, element.Elements().Select(e => e.Value.Trim()));
                    else if (type != null && name != null)
                        values[type + "/" + name] = element.Value.Trim();
                }
            }
            return values;
        }

        private static string FrameworkName(string type, int id)
        {
            var nested = typeof(Resource).GetNestedType(ClassOfType[type]);
            var field = nested?.GetFields().FirstOrDefault(f => (int)f.GetValue(null) == id);
            return field == null ? null : "android:" + char.ToLowerInvariant(field.Name[0]) + field.Name.Substring(1);
        }

        /// <summary>
        /// The Resources folder: ANDROID_STUB_RESOURCES, else "Resources" beside the app assembly or
        /// in a folder above it, else the Resources folder of the app's project found above it.
        /// </summary>
        private static string FindDirectory()
        {
            if (!string.IsNullOrEmpty(Device.ResourceDirectory))
                return Path.GetFullPath(Device.ResourceDirectory);
            var location = AppAssembly?.Location;
            if (string.IsNullOrEmpty(location))
                return null;
            var name = AppAssembly.GetName().Name;
            for (var dir = new DirectoryInfo(Path.GetDirectoryName(location)); dir != null; dir = dir.Parent)
            {
                var beside = Path.Combine(dir.FullName, "Resources");
                if (System.IO.Directory.Exists(Path.Combine(beside, "layout")) || System.IO.Directory.Exists(Path.Combine(beside, "values")))
                    return beside;
                foreach (var project in dir.GetDirectories())
                {
                    if (File.Exists(Path.Combine(project.FullName, name + ".csproj")) && System.IO.Directory.Exists(Path.Combine(project.FullName, "Resources")))
                        return Path.Combine(project.FullName, "Resources");
                }
            }
            return null;
        }
    }
}
