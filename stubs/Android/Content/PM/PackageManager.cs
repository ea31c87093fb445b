// Stands in for Android.Content.PM (PackageManager, PackageInfo and the manifest enums) of Mono.Android.
using Android.Host;

namespace Android.Content.PM
{
    /// <summary>Information about installed packages; only the app itself is installed.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != ResourceTable.PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo { VersionName = ResourceTable.VersionName };
        }

        /// <summary>No package of that name is installed.</summary>
        public class NameNotFoundException : System.Exception
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }

    /// <summary>Facts from a package's manifest.</summary>
    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
    }

    /// <summary>What GetPackageInfo adds.</summary>
    [System.Flags]
    public enum PackageInfoFlags
    {
        None = 0
    }

    /// <summary>Screen orientation of an activity.</summary>
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Portrait = 1
    }

    /// <summary>Configuration changes an activity handles itself.</summary>
    [System.Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    /// <summary>How an activity is launched.</summary>
    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1
    }

    /// <summary>Result of a permission check.</summary>
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
