// Stands in for Android.Views.Animations of Mono.Android: imported by the app, nothing in it is used.
namespace Android.Views.Animations
{
    /// <summary>A view animation.</summary>
    public abstract class Animation : Java.Lang.Object
    {
    }
}
