/*
 * Keeps app settings in the default shared preferences: booleans, the UI language, string lists
 * stored as JSON arrays, a graph style stored as an int, and sort-helper lists serialized with
 * Newtonsoft. Every save opens an editor and applies it, and every load supplies a fallback when
 * the key is missing.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Preferences;
using Newtonsoft.Json;
using Org.Json;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Platform_features;

namespace WLCP.Android.Adapter.Files
{
    public class LocalData : ILocalData
    {
        /// <summary>
        /// Taken from the application context, so every instance uses the same store.
        /// </summary>
        private readonly ISharedPreferences _preferences;

        public LocalData()
        {
            _preferences = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context);
        }

        public void Save(bool value, string key)
        {
            var editor = _preferences.Edit();
            editor.PutBoolean(key, value);
            editor.Apply();
        }

        public bool Read(string key)
        {
            // A missing key reads as false.
            return _preferences.GetBoolean(key, false);
        }

        public string ReadLanguage()
        {
            // Falls back to "en_GB" when no language has been saved.
            return _preferences.GetString("key_language", "en_GB");
        }

        public void SaveLanguage(string language)
        {
            var editor = _preferences.Edit();
            editor.PutString("key_language", language);
            editor.Apply();
        }

        public void SaveStatusParamOrder(ICollection<string> value, string key)
        {
            var editor = _preferences.Edit();

            // The strings become one JSON array text, e.g. {"a","b"} is stored as ["a","b"].
            var jsonArray = new JSONArray();
            foreach (var s in value)
            {
                jsonArray.Put(s);
            }

            // The remove and the put are applied one after the other on the same editor, so the
            // key ends up holding the new array.
            editor.Remove(key);
            editor.Apply();

            editor.PutString(key, jsonArray.ToString());
            editor.Apply();
        }

        public ICollection<string> LoadStatusParamOrder(string key)
        {
            var json = _preferences.GetString(key, "");

            // A missing key returns null, not an empty list. A saved empty collection is stored as
            // "[]", which loads as an empty list.
            if (string.IsNullOrEmpty(json))
                return null;

            var array = new JSONArray(json);
            var items = new List<string>();

            for (var i = 0; i < array.Length(); i++)
            {
                // Each array element is read as a string, in the saved order.
                items.Add(array.OptString(i));
            }

            return items;
        }

        public void SaveStatusGraphStyle(GraphStyle value, string key)
        {
            var editor = _preferences.Edit();

            // The enum is stored as its underlying int. A missing key loads as 0, which maps to
            // the GraphStyle member with value 0.
            editor.PutInt(key, (int) value);
            editor.Apply();
        }

        public GraphStyle LoadStatusGraphStyle(string key)
        {
            return (GraphStyle) _preferences.GetInt(key, 0);
        }

        public void SetStatusGraphStyleNew(IList<IStatusParameterSortHelper> items, string key)
        {
            var editor = _preferences.Edit();

            string value = JsonConvert.SerializeObject(items);

            editor.Remove(key);
            editor.Apply();

            editor.PutString(key, value);
            editor.Apply();
        }

        public List<IStatusParameterSortHelper> GetStatusGraphStyleNew(string key)
        {
            // Reads the same default preferences that _preferences refers to.
            var json = PreferenceManager.GetDefaultSharedPreferences(global::Android.App.Application.Context)
                .GetString(key, "");

            if (string.IsNullOrEmpty(json))
                return null;

            // Deserializes into the concrete StatusParameterSortHelper because an interface type
            // cannot be instantiated, then casts each item to the interface.
            var cached = JsonConvert.DeserializeObject<List<StatusParameterSortHelper>>(json);

            return cached.Cast<IStatusParameterSortHelper>().ToList();
        }
    }
}
