// Stands in for Java.Lang.Object and Java.Lang.ICharSequence of Mono.Android: the root of every Android object.
using System;

namespace Java.Lang
{
    /// <summary>
    /// Root of every Android object. Plain .NET values (int, string) convert to it implicitly, as in
    /// Mono.Android, so they can be stored in a view's Tag or added to an adapter.
    /// </summary>
    public class Object : IDisposable
    {
        /// <summary>True once Dispose has run.</summary>
        internal bool IsDisposed { get; private set; }

        public void Dispose()
        {
            Dispose(true);
            IsDisposed = true;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public static implicit operator Object(int value) => new Value(value);

        public static implicit operator Object(string value) => value == null ? null : new Value(value);

        public static explicit operator int(Object value) => (int)((Value)value).Boxed;

        public static explicit operator string(Object value) => value?.ToString();

        /// <summary>A boxed .NET value (java.lang.Integer, java.lang.String).</summary>
        internal sealed class Value : Object, ICharSequence
        {
            internal Value(object boxed)
            {
                Boxed = boxed;
            }

            internal object Boxed { get; }

            public override string ToString() => Boxed.ToString();

            public override bool Equals(object obj) => obj is Value other && Equals(Boxed, other.Boxed);

            public override int GetHashCode() => Boxed.GetHashCode();
        }
    }

    /// <summary>Readable character sequence (java.lang.CharSequence).</summary>
    public interface ICharSequence
    {
        string ToString();
    }
}
