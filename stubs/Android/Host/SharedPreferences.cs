// Stands in for Android's SharedPreferences store: one JSON file per preferences name in Device.DataDirectory/shared_prefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Android.Content;

namespace Android.Host
{
    /// <summary>Typed key/value settings persisted in a file; changes reach the listeners on the UI thread.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, SharedPreferences> Opened = new Dictionary<string, SharedPreferences>();

        private readonly string _path;
        private readonly Dictionary<string, JsonElement> _values;
        /// <summary>
        /// Held strongly, unlike Android, which keeps no strong reference to its listeners.
        /// </summary>
        private readonly List<ISharedPreferencesOnSharedPreferenceChangeListener> _listeners = new List<ISharedPreferencesOnSharedPreferenceChangeListener>();

        private SharedPreferences(string path)
        {
            _path = path;
            _values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
                : new Dictionary<string, JsonElement>();
        }

        /// <summary>The preferences of the name; one instance per name, as on Android.</summary>
        internal static SharedPreferences Open(string name)
        {
            lock (Opened)
            {
                // Values are kept in a JSON file here, while Android stores each preferences name
                // as an XML file.
                var path = Path.Combine(Device.DataDirectory, "shared_prefs", name + ".json");
                if (!Opened.TryGetValue(path, out var preferences))
                    Opened[path] = preferences = new SharedPreferences(path);
                return preferences;
            }
        }

        internal bool Contains(string key) => _values.ContainsKey(key);

        public ISharedPreferencesEditor Edit() => new Editor(this);

        public bool GetBoolean(string key, bool defValue) => _values.TryGetValue(key, out var value) ? value.GetBoolean() : defValue;

        public string GetString(string key, string defValue) => _values.TryGetValue(key, out var value)
            ? value.ValueKind == JsonValueKind.String ? value.GetString() : throw new InvalidCastException(key + " is not a string")
            : defValue;

        public int GetInt(string key, int defValue) => _values.TryGetValue(key, out var value) ? value.GetInt32() : defValue;

        public void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener)
        {
            if (!_listeners.Contains(listener))
                _listeners.Add(listener);
        }

        public void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener) => _listeners.Remove(listener);

        private void Commit(Dictionary<string, object> changes)
        {
            var changed = new List<string>();
            lock (_values)
            {
                foreach (var change in changes)
                {
                    if (change.Value == null)
                    {
                        if (_values.Remove(change.Key))
                            changed.Add(change.Key);
                        continue;
                    }
                    var element = JsonSerializer.SerializeToElement(change.Value);
                    if (!_values.TryGetValue(change.Key, out var old) || old.GetRawText() != element.GetRawText())
                        changed.Add(change.Key);
                    _values[change.Key] = element;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, JsonSerializer.Serialize(_values));
            }
            foreach (var key in changed)
            {
                foreach (var listener in _listeners.ToList())
                    MainThread.Post(() => listener.OnSharedPreferenceChanged(this, key));
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();

            internal Editor(SharedPreferences owner)
            {
                _owner = owner;
            }

            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);

            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);

            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);

            public ISharedPreferencesEditor Remove(string key) => Put(key, null);

            /// <summary>
            /// Writes the file before returning, unlike Android's Apply, which writes to disk in
            /// the background.
            /// </summary>
            public void Apply() => _owner.Commit(_changes);

            private ISharedPreferencesEditor Put(string key, object value)
            {
                // The last call for a key wins, so a Remove after a Put drops the value; Android
                // applies all removals first and keeps the put value.
                _changes[key] = value;
                return this;
            }
        }
    }
}
