// Stands in for Android.Content.Res.Resources (with Theme and NotFoundException) of Mono.Android.
using System;
using Android.Graphics;
using Android.Host;

namespace Android.Content.Res
{
    /// <summary>The app's resource values, read from its Resources/values folder by the ids of its Resource class.</summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources App = new Resources();
        internal static readonly Theme AppTheme = new Theme();

        private Resources()
        {
        }

        public float GetDimension(int id) => ResourceTable.ParseDimension(Value("dimen", id));

        /// <summary>The dimension in whole pixels, at least 1 for a non-zero size, as on Android.</summary>
        public int GetDimensionPixelSize(int id)
        {
            var value = GetDimension(id);
            var size = (int)(value + 0.5f);
            return size != 0 ? size : value == 0 ? 0 : value > 0 ? 1 : -1;
        }

        /// <summary>The id of the named resource, or 0.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (defPackage != ResourceTable.PackageName)
                return 0;
            return ResourceTable.IdOf(defType, name) ?? 0;
        }

        public bool GetBoolean(int id) => bool.Parse(Value("bool", id));

        public Color GetColor(int id, Theme theme) => new Color(ResourceTable.ParseColor(Value("color", id)));

        public string GetString(int id)
        {
            switch (id)
            {
                case Android.Resource.String.Ok: return "OK";
                case Android.Resource.String.Cancel: return "Cancel";
            }
            return Value("string", id);
        }

        private static string Value(string type, int id)
        {
            var name = ResourceTable.NameOf(type, id);
            var value = name == null ? null : ResourceTable.Value(type, name);
            if (value == null)
                throw new NotFoundException("Resource ID #0x" + id.ToString("x") + (name == null ? "" : " (" + type + "/" + name + ")"));
            return value;
        }

        /// <summary>The set of style values that resources are resolved with.</summary>
        public class Theme : Java.Lang.Object
        {
        }

        /// <summary>The requested resource does not exist.</summary>
        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
