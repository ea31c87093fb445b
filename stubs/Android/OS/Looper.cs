// Stands in for Android.OS.Looper and Handler of Mono.Android: both post to the one UI thread.
using System;
using Android.Host;

namespace Android.OS
{
    /// <summary>A thread's message loop; only the main one exists here.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        private Looper()
        {
        }

        public static Looper MainLooper { get; } = new Looper();
    }

    /// <summary>Posts actions to a looper's thread.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            MainThread.Post(action);
            return true;
        }
    }
}
