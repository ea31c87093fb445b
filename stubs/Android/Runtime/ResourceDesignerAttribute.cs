// Stands in for Android.Runtime.ResourceDesignerAttribute and ResourceIdManager of Mono.Android.
using System;
using System.Reflection;

namespace Android.Runtime
{
    /// <summary>Names the assembly's Resource class (Resource.designer.cs).</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName)
        {
            FullName = fullName;
        }

        public string FullName { get; }

        public bool IsApplication { get; set; }
    }

    /// <summary>
    /// Copies the application's resource ids into the libraries' Resource classes, once, by calling
    /// the static UpdateIdValues of the Resource class that the application's ResourceDesigner names.
    /// </summary>
    public static class ResourceIdManager
    {
        private static bool _updated;

        public static void UpdateIdValues()
        {
            if (_updated)
                return;
            _updated = true;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var attribute = assembly.GetCustomAttribute<ResourceDesignerAttribute>();
                if (attribute == null || !attribute.IsApplication)
                    continue;
                assembly.GetType(attribute.FullName)?.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
                return;
            }
        }
    }
}
