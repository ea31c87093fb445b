// Stands in for Android.Views.Window, IWindowManager, Display and the window flags of Mono.Android.
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    /// <summary>The top-level window of an activity or dialog; holds the content view tree.</summary>
    public class Window : Java.Lang.Object
    {
        private bool _contentAdded;

        internal Window(Context context)
        {
            Context = context;
            Root = new ViewRoot(this);
            Content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            Content.Parent = Root;
        }

        /// <summary>The activity (or the dialog's context) the window belongs to.</summary>
        internal Context Context { get; }

        /// <summary>The content frame (android.R.id.content) that SetContentView fills.</summary>
        internal FrameLayout Content { get; }

        internal ViewRoot Root { get; }

        internal WindowManagerFlags Flags { get; private set; }

        internal Color StatusBarColor { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;

        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;

        public void SetStatusBarColor(Color color) => StatusBarColor = color;

        public void SetLayout(int width, int height)
        {
        }

        /// <summary>Must come before content is added, as on Android.</summary>
        public bool RequestFeature(WindowFeatures feature)
        {
            if (_contentAdded)
                throw new AndroidRuntimeException("requestFeature() must be called before adding content");
            return true;
        }

        /// <summary>Replaces the content with the view.</summary>
        internal void SetContent(View view)
        {
            Content.RemoveAllViews();
            if (view != null)
                Content.AddView(view);
            _contentAdded = true;
        }
    }

    /// <summary>Joins a window's view tree to the window (android.view.ViewRootImpl).</summary>
    internal sealed class ViewRoot : IViewParent
    {
        internal ViewRoot(Window window)
        {
            Window = window;
        }

        internal Window Window { get; }

        internal IBinder Token { get; } = new Binder();
    }

    /// <summary>Window flags the app sets.</summary>
    [Flags]
    public enum WindowManagerFlags
    {
        TranslucentStatus = 0x04000000,
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    /// <summary>Window layout constants.</summary>
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent)
        {
        }
    }

    /// <summary>Window features.</summary>
    public enum WindowFeatures
    {
        NoTitle = 1
    }

    /// <summary>How the window reacts to the soft keyboard (an [Activity] attribute value).</summary>
    [Flags]
    public enum SoftInput
    {
        StateAlwaysHidden = 3,
        AdjustResize = 16,
        AdjustPan = 32
    }

    /// <summary>The window manager of an activity.</summary>
    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    /// <summary>The screen.</summary>
    public class Display : Java.Lang.Object
    {
        /// <summary>A 1080 x 1920 screen at density 1.</summary>
        public void GetMetrics(DisplayMetrics metrics)
        {
            metrics.Density = 1;
            metrics.WidthPixels = 1080;
            metrics.HeightPixels = 1920;
        }
    }

    internal sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    /// <summary>A layout that could not be inflated (android.view.InflateException).</summary>
    public class InflateException : Exception
    {
        public InflateException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
