// Stands in for Org.Json.JSONArray of Mono.Android (strings only, as the app stores them).
using System.Collections.Generic;
using System.Text.Json;

namespace Org.Json
{
    /// <summary>A JSON array of strings; ToString writes real JSON that the string constructor reads back.</summary>
    public class JSONArray : Java.Lang.Object
    {
        private readonly List<string> _items = new List<string>();

        public JSONArray()
        {
        }

        public JSONArray(string json)
        {
            using (var document = JsonDocument.Parse(json))
            {
                foreach (var element in document.RootElement.EnumerateArray())
                    _items.Add(element.ValueKind == JsonValueKind.String ? element.GetString() : element.GetRawText());
            }
        }

        public JSONArray Put(string value)
        {
            _items.Add(value);
            return this;
        }

        public int Length() => _items.Count;

        /// <summary>The item at index, or "" when there is none.</summary>
        public string OptString(int index) => index >= 0 && index < _items.Count && _items[index] != null ? _items[index] : "";

        public override string ToString() => JsonSerializer.Serialize(_items);
    }
}
