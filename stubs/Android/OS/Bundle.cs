// Stands in for Android.OS.Bundle, IParcelable, IBinder and Binder of Mono.Android.
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>A map of saved values handed to fragments and activities.</summary>
    public sealed class Bundle : Java.Lang.Object
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public void PutBoolean(string key, bool value) => _values[key] = value;

        /// <summary>False when the key is missing.</summary>
        public bool GetBoolean(string key) => _values.TryGetValue(key, out var value) && value is bool b && b;
    }

    /// <summary>An object that can be put in an Intent (android.os.Parcelable).</summary>
    public interface IParcelable
    {
    }

    /// <summary>A remote object's interface, returned by Service.OnBind.</summary>
    public interface IBinder
    {
    }

    /// <summary>The base of a local service binder.</summary>
    public class Binder : Java.Lang.Object, IBinder
    {
    }
}
