// Stands in for Android.Views.View of Mono.Android: keeps its state and raises its events; nothing is drawn.
using System;
using Android.Content;
using Android.Content.Res;
using Android.OS;

namespace Android.Views
{
    /// <summary>The base of every widget: state, ids, tag, parent and the touch/click/key events.</summary>
    public class View : Java.Lang.Object
    {
        /// <summary>The id of a view that has none.</summary>
        public const int NoId = -1;

        private ViewStates _visibility = ViewStates.Visible;
        private bool _enabled = true;
        private EventHandler _click;

        public View(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public Resources Resources => Context?.Resources ?? Resources.App;

        public int Id { get; set; } = NoId;

        public Java.Lang.Object Tag { get; set; }

        public IViewParent Parent { get; internal set; }

        public virtual ViewStates Visibility
        {
            get => _visibility;
            set => _visibility = value;
        }

        public virtual bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public bool Clickable { get; set; }

        public bool Focusable { get; set; }

        public bool Activated { get; set; }

        public TouchDelegate TouchDelegate { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public int Left { get; internal set; }

        public int Top { get; internal set; }

        public int Right { get; internal set; }

        public int Bottom { get; internal set; }

        public int Width => Right - Left;

        public int MeasuredWidth => Width;

        public int MeasuredHeight => Bottom - Top;

        public float ScaleX { get; set; } = 1;

        public float ScaleY { get; set; } = 1;

        public float Alpha { get; set; } = 1;

        public float Rotation { get; set; }

        private float _x;
        private float _y;

        public float GetX() => _x;

        public float GetY() => _y;

        public void SetX(float x) => _x = x;

        public void SetY(float y) => _y = y;

        public void SetMinimumHeight(int height)
        {
        }

        public void SetMinimumWidth(int width)
        {
        }

        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        /// <summary>True when this view and all its ancestors are visible and it sits in a shown window.</summary>
        public bool IsShown
        {
            get
            {
                View view = this;
                while (true)
                {
                    if (view.Visibility != ViewStates.Visible)
                        return false;
                    if (view.Parent is View parent)
                        view = parent;
                    else
                        return view.Parent is ViewRoot;
                }
            }
        }

        /// <summary>The token of the window the view is attached to.</summary>
        public IBinder WindowToken => RootToken;

        private IBinder RootToken => RootWindow?.Root.Token;

        /// <summary>The window the view is attached to, or null.</summary>
        private Window RootWindow
        {
            get
            {
                View view = this;
                while (view.Parent is View parent)
                    view = parent;
                return (view.Parent as ViewRoot)?.Window;
            }
        }

        /// <summary>Whether the view has focus; set by RequestFocus.</summary>
        internal bool HasFocus { get; private set; }

        public bool RequestFocus()
        {
            HasFocus = true;
            return true;
        }

        public bool HasOnClickListeners => _click != null;

        public event EventHandler Click
        {
            add
            {
                _click += value;
                Clickable = true;
            }
            remove => _click -= value;
        }

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<KeyEventArgs> KeyPress;

        /// <summary>Runs the click listeners, as a tap does.</summary>
        public virtual bool PerformClick()
        {
            if (_click == null)
                return false;
            _click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// A finger's tap: the touch listeners see the press and the release; unless they handle
        /// them, the view takes it as a click.
        /// </summary>
        internal void PerformTap()
        {
            if (Touch != null)
            {
                var down = new TouchEventArgs(true, new MotionEvent(MotionEventActions.Down));
                Touch(this, down);
                var up = new TouchEventArgs(true, new MotionEvent(MotionEventActions.Up));
                Touch(this, up);
                if (down.Handled || up.Handled)
                    return;
            }
            PerformClick();
        }

        /// <summary>A key press and release, given to the key listeners first.</summary>
        internal bool PerformKey(Keycode keyCode)
        {
            var handled = false;
            foreach (var action in new[] { KeyEventActions.Down, KeyEventActions.Up })
            {
                if (KeyPress == null)
                    break;
                var args = new KeyEventArgs(true, keyCode, new KeyEvent(action, keyCode));
                KeyPress(this, args);
                handled |= args.Handled;
            }
            return handled;
        }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        /// <summary>This view or the first descendant with the id, or null.</summary>
        public View FindViewById(int id) => id == NoId ? null : FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        private bool _layoutPending;

        /// <summary>
        /// Asks for a layout pass: views that take their content from an adapter fill themselves
        /// then, on the UI thread after the current work, as Android does on its next frame.
        /// </summary>
        internal void RequestLayoutPass()
        {
            if (_layoutPending)
                return;
            _layoutPending = true;
            Host.MainThread.Post(() =>
            {
                _layoutPending = false;
                // The window of a destroyed activity is gone and gets no more frames.
                if ((RootWindow?.Context as App.Activity)?.IsDestroyed != true)
                    OnLayoutPass();
            });
        }

        /// <summary>Fills the view from its adapter.</summary>
        internal virtual void OnLayoutPass()
        {
        }

        /// <summary>Arguments of the Touch event.</summary>
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        /// <summary>Arguments of the KeyPress event.</summary>
        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }
    }

    /// <summary>A view's parent (android.view.ViewParent).</summary>
    public interface IViewParent
    {
    }

    /// <summary>Whether a view is shown and takes space.</summary>
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    /// <summary>A key press.</summary>
    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }

        public Keycode KeyCode { get; }
    }

    /// <summary>Key press or release.</summary>
    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    /// <summary>Key codes.</summary>
    public enum Keycode
    {
        Back = 4,
        Enter = 66
    }

    /// <summary>A touch event.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action)
        {
            Action = action;
        }

        public MotionEventActions Action { get; }
    }

    /// <summary>Touch press or release.</summary>
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1
    }

    /// <summary>Gravity values.</summary>
    [Flags]
    public enum GravityFlags
    {
        Left = 3
    }

    /// <summary>Widens the touch area of a view; kept, not used for hit testing.</summary>
    public class TouchDelegate : Java.Lang.Object
    {
        public TouchDelegate(Graphics.Rect bounds, View delegateView)
        {
        }
    }
}
