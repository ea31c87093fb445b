/*
 * Thread-safe key-value cache backed by a dictionary, with every access taken under one lock. An
 * optional comparer decides key equality, for example one of the reference comparers, so keys with
 * equal fields match. Adding is first-wins: a key already present keeps its value. Reading a
 * missing key returns default(TValue), which cannot be told apart from a stored default. The
 * listing methods return copies built under the lock.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Platform.dotNet.Cache
{
    public class RuntimeDataCache<TKey, TValue> : IDataCache<TKey, TValue>, IDisposable
    {
        private readonly Dictionary<TKey, TValue> _valuesDictionary;
        private readonly object _lock = new object();
        private readonly ILogger _logger;

        public RuntimeDataCache(ILogger logger, IEqualityComparer<TKey> equalityComparer = null)
        {
            _logger = logger;
            _valuesDictionary = equalityComparer == null
                ? new Dictionary<TKey, TValue>()
                : new Dictionary<TKey, TValue>(equalityComparer);
        }

        public TValue GetValueFromCache(TKey key)
        {
            lock (_lock)
            {
                // ContainsKey and the indexer both run inside the lock, so no other thread can
                // remove the key between them. A null key makes ContainsKey throw
                // ArgumentNullException.
                if (_valuesDictionary.ContainsKey(key))
                {
                    return _valuesDictionary[key];
                }
            }

            return default(TValue);
        }

        public void AddValueToCache(TKey key, TValue value)
        {
            lock (_lock)
            {
                // Duplicate adds are ignored silently, without logging.
                if (!_valuesDictionary.ContainsKey(key))
                {
                    _valuesDictionary.Add(key, value);
                    _logger.DebugWithFormat("Stored {0} type value to with key {1}.", typeof (TValue), key.ToString());
                }
            }
        }

        public void ClearValueFromCache(TKey key)
        {
            lock (_lock)
            {
                if (_valuesDictionary.ContainsKey(key))
                {
                    _logger.DebugWithFormat("Removed {0} type value to with key {1}.", typeof(TValue), key.ToString());
                    _valuesDictionary.Remove(key);
                }
            }
        }

        public void ClearValuesFromCache()
        {
            lock (_lock)
            {
                // Unlike single removals, clearing everything is not logged.
                _valuesDictionary.Clear();
            }
        }

        /// <summary>
        /// Copies the values while holding the lock, so the returned list stays stable after later
        /// changes to the cache.
        /// </summary>
        public IEnumerable<TValue> GetCachedValues()
        {
            lock (_lock)
            {
                return _valuesDictionary == null ? null : new List<TValue>(_valuesDictionary.Values);
            }
        }

        public IEnumerable<IKeyValuePair<TKey, TValue>> GetKeyValuePairs()
        {
            // The pairs are copied under the lock, so callers can enumerate the result while the
            // cache keeps changing.
            List<IKeyValuePair<TKey, TValue>> keyValues = new List<IKeyValuePair<TKey, TValue>>();

            lock (_lock)
            {
                foreach (TKey key in _valuesDictionary.Keys)
                {
                    keyValues.Add(new GARDEZO.Platform.dotNet.Cache.KeyValuePair<TKey, TValue>(key, _valuesDictionary[key]));
                }
            }

            return keyValues;
        }

        public void Dispose()
        {
            // Disposing only empties the dictionary; the cache stays usable afterwards.
            ClearValuesFromCache();
        }
    }
}
