// Stands in for Android.Runtime.CharSequence, GeneratedEnumAttribute and JniHandleOwnership of Mono.Android.
using System;
using System.Linq;
using Java.Lang;

namespace Android.Runtime
{
    /// <summary>Conversions between .NET strings and Java character sequences.</summary>
    public static class CharSequence
    {
        public static ICharSequence[] ArrayFromStringArray(string[] values)
        {
            return values?.Select(v => (ICharSequence)(Java.Lang.Object.Value)(Java.Lang.Object)v).ToArray();
        }
    }

    /// <summary>Marks an int parameter that Java passes as an enum.</summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>How a wrapper takes over a Java handle (used by the Application constructor).</summary>
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }
}
