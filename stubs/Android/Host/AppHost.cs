// Stands in for Android's activity manager and window manager: it starts the app, keeps the back stack, the dialogs and toasts on screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Views;

namespace Android.Host
{
    /// <summary>
    /// Plays Android's part for the app: creates its Application, opens the MainLauncher activity,
    /// runs activity lifecycles, keeps the back stack and shows dialogs and toasts. Everything runs
    /// on the UI thread (MainThread).
    /// </summary>
    public static class AppHost
    {
        private static readonly List<Activity> Stack = new List<Activity>();
        private static readonly List<Dialog> DialogList = new List<Dialog>();

        /// <summary>The running app's Application object.</summary>
        public static Application Application { get; private set; }

        /// <summary>The activity on top of the back stack, or null once the app has closed.</summary>
        public static Activity CurrentActivity => Stack.Count == 0 ? null : Stack[Stack.Count - 1];

        /// <summary>The activities from bottom to top.</summary>
        public static IReadOnlyList<Activity> BackStack => Stack.ToList();

        /// <summary>The dialogs shown, bottom to top.</summary>
        internal static IReadOnlyList<Dialog> Dialogs => DialogList.ToList();

        /// <summary>The dialog on top, or null.</summary>
        public static Dialog CurrentDialog => DialogList.Count == 0 ? null : DialogList[DialogList.Count - 1];

        /// <summary>The text of the last toast shown.</summary>
        public static string LastToast { get; private set; }

        /// <summary>
        /// Loads the app: creates its Application class (marked [Application], or any subclass of
        /// Application), runs OnCreate, then opens the activity marked MainLauncher. Runs on the UI thread.
        /// </summary>
        public static void Start(Assembly app)
        {
            ResourceTable.AppAssembly = app;
            // As on Android, the Personal folder is the app's own files folder on the phone.
            var files = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Device.DataDirectory, "files")).FullName;
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", files);
            MainThread.Post(() =>
            {
                Runtime.ResourceIdManager.UpdateIdValues();
                var types = app.GetTypes();
                var applicationType = types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && t.GetCustomAttribute<ApplicationAttribute>() != null)
                                      ?? types.FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract)
                                      ?? typeof(Application);
                Application = CreateApplication(applicationType);
                Application.Context = Application;
                Application.OnCreate();
                var launcher = types.FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                               ?? throw new InvalidOperationException("No activity of " + app.GetName().Name + " is marked MainLauncher");
                StartActivity(Application, new Intent(Application, launcher));
            });
        }

        private static Application CreateApplication(Type type)
        {
            var handleConstructor = type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null,
                new[] { typeof(IntPtr), typeof(Runtime.JniHandleOwnership) }, null);
            return handleConstructor != null
                ? (Application)handleConstructor.Invoke(new object[] { IntPtr.Zero, Runtime.JniHandleOwnership.DoNotTransfer })
                : (Application)Activator.CreateInstance(type, true);
        }

        /// <summary>
        /// An explicit intent opens its activity after the current UI work, as on Android; any other
        /// intent goes to another app (kept in Device.ExternalIntents).
        /// </summary>
        internal static void StartActivity(Context from, Intent intent)
        {
            if (intent.ComponentType == null)
            {
                Device.ExternalIntents.Add(intent);
                return;
            }
            MainThread.Post(() => Launch(intent));
        }

        private static void Launch(Intent intent)
        {
            var type = intent.ComponentType;
            var attribute = type.GetCustomAttribute<ActivityAttribute>();
            var top = CurrentActivity;
            if ((intent.Flags & ActivityFlags.ClearTop) != 0 && Stack.Any(a => a.GetType() == type))
            {
                var index = Stack.FindLastIndex(a => a.GetType() == type);
                foreach (var above in Stack.Skip(index + 1).Reverse().ToList())
                    Destroy(above);
                top = CurrentActivity;
                if (attribute?.LaunchMode == Content.PM.LaunchMode.SingleTop)
                {
                    if (!top.IsResumed)
                        top.PerformResume();
                    return;
                }
                Destroy(top);
                top = CurrentActivity;
            }
            else if (top != null && top.GetType() == type && attribute?.LaunchMode == Content.PM.LaunchMode.SingleTop)
            {
                return;
            }

            if (top != null && top.IsResumed)
                top.PerformPause();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            Stack.Add(activity);
            activity.PerformCreate(null);
            if (activity.IsFinishing)
                return;
            activity.PerformResume();
            if (top != null && !top.IsDestroyed && top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true)
                Destroy(top);
        }

        /// <summary>Closes the activity after the current UI work; the one below comes back.</summary>
        internal static void Finish(Activity activity)
        {
            if (activity.IsFinishing)
                return;
            activity.IsFinishing = true;
            MainThread.Post(() =>
            {
                if (!Stack.Contains(activity))
                    return;
                var wasTop = activity == CurrentActivity;
                Destroy(activity);
                if (wasTop && CurrentActivity != null && !CurrentActivity.IsResumed)
                    CurrentActivity.PerformResume();
            });
        }

        /// <summary>Destroys the activity and puts a new instance with the same intent in its place.</summary>
        internal static void Recreate(Activity activity)
        {
            var index = Stack.IndexOf(activity);
            if (index < 0)
                return;
            var resumed = activity.IsResumed;
            if (resumed)
                activity.PerformPause();
            activity.PerformDestroy();
            RemoveDialogsOf(activity);
            var fresh = (Activity)Activator.CreateInstance(activity.GetType());
            fresh.Intent = activity.Intent;
            Stack[index] = fresh;
            fresh.PerformCreate(null);
            if (resumed)
                fresh.PerformResume();
        }

        private static void Destroy(Activity activity)
        {
            activity.IsFinishing = true;
            if (activity.IsResumed)
                activity.PerformPause();
            Stack.Remove(activity);
            activity.PerformDestroy();
            RemoveDialogsOf(activity);
        }

        private static void RemoveDialogsOf(Activity activity) => DialogList.RemoveAll(d => d.Context == activity);

        internal static void ShowDialog(Dialog dialog) => DialogList.Add(dialog);

        internal static void RemoveDialog(Dialog dialog) => DialogList.Remove(dialog);

        internal static void ShowToast(string text) => LastToast = text;

        /// <summary>The back key: cancels a cancelable dialog, else goes to the activity.</summary>
        internal static void Back()
        {
            var dialog = CurrentDialog;
            if (dialog != null)
            {
                if (dialog.Cancelable)
                    dialog.Cancel();
                return;
            }
            CurrentActivity?.OnBackPressed();
        }
    }
}
