// Stands in for Java.IO.File of Mono.Android.
namespace Java.IO
{
    /// <summary>A path on the device's file system.</summary>
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = System.IO.Path.GetFullPath(path);
        }

        public string AbsolutePath { get; }
    }
}
