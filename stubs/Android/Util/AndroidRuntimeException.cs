// Stands in for Android.Util.AndroidRuntimeException of Mono.Android (thrown by the stand-in where Android throws it).
using System;

namespace Android.Util
{
    /// <summary>A failure inside the Android framework.</summary>
    public class AndroidRuntimeException : Exception
    {
        public AndroidRuntimeException(string message) : base(message)
        {
        }
    }
}
