// Stands in for Android.Support.V4.Content.FileProvider of the Xamarin support library: content URIs for the app's own files.
using System;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Host;

namespace Android.Support.V4.Content
{
    /// <summary>
    /// Names a file of the app's private storage by a content URI, content://AUTHORITY/ and the file's path under
    /// that storage, which another app reads only when the intent that carries it grants it.
    /// </summary>
    public class FileProvider : Java.Lang.Object
    {
        /// <summary>The content URI of the file; a file outside the app's private storage is refused, as on a phone.</summary>
        public static Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var relative = Path.GetRelativePath(Path.GetFullPath(Device.DataDirectory), file.AbsolutePath);
            if (relative.StartsWith("..") || Path.IsPathRooted(relative))
                throw new ArgumentException("Failed to find configured root that contains " + file.AbsolutePath);
            return Net.Uri.Parse("content://" + authority + "/" + string.Join("/", relative.Split(Path.DirectorySeparatorChar).Select(Uri.EscapeDataString)));
        }
    }
}
