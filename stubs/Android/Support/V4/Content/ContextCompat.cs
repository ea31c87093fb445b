// Stands in for Android.Support.V4.Content (ContextCompat, PermissionChecker) and V4.Content.Res.ResourcesCompat of the Xamarin support library.
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Host;

namespace Android.Support.V4.Content
{
    /// <summary>Resource helpers.</summary>
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id) => context.Resources.GetColor(id, context.Theme);

        /// <summary>The drawable of the id; an id the app's Resource class lacks fails as on a phone.</summary>
        public static Drawable GetDrawable(Context context, int id) =>
            new Drawable { Name = ResourceTable.NameOf("drawable", id) ?? throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x")) };
    }

    /// <summary>Permission checks.</summary>
    public static class PermissionChecker
    {
        public const int PermissionGranted = 0;
        public const int PermissionDenied = -1;

        public static int CheckSelfPermission(Context context, string permission) =>
            Device.GrantedPermissions.Contains(permission) ? PermissionGranted : PermissionDenied;
    }
}

namespace Android.Support.V4.Content.Res
{
    /// <summary>Resource helpers.</summary>
    public static class ResourcesCompat
    {
        public static int GetColor(Resources res, int id, Resources.Theme theme) => res.GetColor(id, theme);
    }
}
