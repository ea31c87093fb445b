// Stands in for Android.App.Application and the manifest attributes (Application, Activity, Service, IntentFilter) of Mono.Android.
using System;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>The app's process-wide context; its OnCreate runs before any activity.</summary>
    public class Application : ContextWrapper
    {
        public Application()
        {
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        /// <summary>The running app's Application instance.</summary>
        public static Context Context { get; internal set; }

        public virtual void OnCreate()
        {
        }
    }

    /// <summary>Marks the app's Application class.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }

        public string Icon { get; set; }

        public string Theme { get; set; }
    }

    /// <summary>Declares an activity in the manifest.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }

        public string Icon { get; set; }

        public bool NoHistory { get; set; }

        public LaunchMode LaunchMode { get; set; }

        public string Theme { get; set; }

        public SoftInput WindowSoftInputMode { get; set; }

        public ConfigChanges ConfigurationChanges { get; set; }
    }

    /// <summary>Declares a service in the manifest.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Enabled { get; set; }

        public bool Exported { get; set; }
    }

    /// <summary>The intents a component answers.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    /// <summary>A background component.</summary>
    public abstract class Service : ContextWrapper
    {
        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId) => StartCommandResult.Sticky;

        public abstract OS.IBinder OnBind(Intent intent);

        public virtual void OnTaskRemoved(Intent rootIntent)
        {
        }
    }

    /// <summary>What the system does when a started service is killed.</summary>
    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1
    }

    /// <summary>How a service start was delivered.</summary>
    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
    }
}
