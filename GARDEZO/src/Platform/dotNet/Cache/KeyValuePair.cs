/*
 * Read-only key and value pair used by the cache layer. The setters are private and the
 * constructor is internal, so only code in this assembly can create instances or set their
 * contents.
 */
namespace GARDEZO.Platform.dotNet.Cache
{
    public class KeyValuePair<TKey, TValue> : Core.Common.Cache.IKeyValuePair<TKey, TValue>
    {
        #region Construction

        internal KeyValuePair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        #endregion

        #region IKeyValuePair<TKey,TValue> Members

        public TKey Key { get; private set; }

        public TValue Value { get; private set; }

        #endregion
    }
}
