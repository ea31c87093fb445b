// Stands in for Android.App.Activity of Mono.Android: the lifecycle is driven by the host (AppHost), content comes from the app's layouts.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
    /// <summary>One screen of the app, with its window, lifecycle and fragment manager.</summary>
    public class Activity : ContextWrapper
    {
        private bool _superCalled;
        private FragmentManager _fragmentManager;

        public Activity()
        {
            Window = new Window(this);
        }

        public Window Window { get; }

        public IWindowManager WindowManager { get; } = new Views.WindowManager();

        /// <summary>The intent that started the activity.</summary>
        public Intent Intent { get; set; }

        public bool IsFinishing { get; internal set; }

        /// <summary>Set once OnDestroy has run.</summary>
        internal bool IsDestroyed { get; private set; }

        /// <summary>Set between OnResume and OnPause.</summary>
        internal bool IsResumed { get; private set; }

        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        /// <summary>The manager of the activity's android.app fragments.</summary>
        public FragmentManager FragmentManager => _fragmentManager ?? (_fragmentManager = new FragmentManager(this));

        protected virtual void OnCreate(Bundle savedInstanceState) => _superCalled = true;

        protected virtual void OnResume() => _superCalled = true;

        protected virtual void OnPause() => _superCalled = true;

        protected virtual void OnDestroy() => _superCalled = true;

        /// <summary>The back key: closes the activity.</summary>
        public virtual void OnBackPressed() => Finish();

        public virtual void OnWindowFocusChanged(bool hasFocus)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Runtime.GeneratedEnum] Permission[] grantResults)
        {
        }

        /// <summary>Inflates the layout into the window's content.</summary>
        public virtual void SetContentView(int layoutResID)
        {
            Window.SetContent(LayoutInflater.Inflate(layoutResID, Window.Content, false));
        }

        public virtual void SetContentView(View view) => Window.SetContent(view);

        public T FindViewById<T>(int id) where T : View => Window.Content.FindViewById<T>(id);

        public View FindViewById(int id) => Window.Content.FindViewById(id);

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }

        /// <summary>Runs the action now when on the UI thread, else posts it there.</summary>
        public void RunOnUiThread(Action action)
        {
            if (MainThread.IsCurrent)
                action();
            else
                MainThread.Post(action);
        }

        /// <summary>Closes the activity; the one below it comes back.</summary>
        public void Finish() => AppHost.Finish(this);

        /// <summary>Destroys the activity and creates it again with the same intent.</summary>
        public void Recreate() => MainThread.Post(() => AppHost.Recreate(this));

        public override void StartActivity(Intent intent) => AppHost.StartActivity(this, intent);

        internal void PerformCreate(Bundle savedInstanceState)
        {
            Call(() => OnCreate(savedInstanceState), nameof(OnCreate));
            DispatchFragments(FragmentState.ActivityCreated);
        }

        internal void PerformResume()
        {
            IsResumed = true;
            Call(OnResume, nameof(OnResume));
            DispatchFragments(FragmentState.Resumed);
            OnWindowFocusChanged(true);
        }

        internal void PerformPause()
        {
            OnWindowFocusChanged(false);
            DispatchFragments(FragmentState.Started);
            IsResumed = false;
            Call(OnPause, nameof(OnPause));
        }

        internal void PerformDestroy()
        {
            DestroyFragments();
            IsDestroyed = true;
            Call(OnDestroy, nameof(OnDestroy));
        }

        /// <summary>Moves the fragments of the activity's managers to the state.</summary>
        internal virtual void DispatchFragments(FragmentState state) => FragmentManager.Engine.Dispatch(state);

        internal virtual void DestroyFragments() => FragmentManager.Engine.DispatchDestroy();

        /// <summary>Runs a lifecycle method; as on Android, an override must call the base method.</summary>
        private void Call(Action method, string name)
        {
            _superCalled = false;
            method();
            if (!_superCalled)
                throw new SuperNotCalledException("Activity " + GetType().FullName + " did not call through to super." + name + "()");
        }
    }

    /// <summary>A lifecycle override did not call its base method.</summary>
    public class SuperNotCalledException : Util.AndroidRuntimeException
    {
        public SuperNotCalledException(string message) : base(message)
        {
        }
    }
}
