// Stands in for Android.OS.Build, BuildVersionCodes and Vibrator of Mono.Android.
using Android.Host;

namespace Android.OS
{
    /// <summary>API levels the app compares with.</summary>
    public enum BuildVersionCodes
    {
        Lollipop = 21,
        M = 23,
        O = 26
    }

    /// <summary>Facts about the device build.</summary>
    public static class Build
    {
        public static class VERSION
        {
            /// <summary>The device runs Android 8.0 (API 26).</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.O;
        }
    }

    /// <summary>The vibration motor: each call is counted in Device.Vibrations.</summary>
    public class Vibrator : Java.Lang.Object
    {
        public void Vibrate(long milliseconds) => Device.Vibrations++;
    }
}
