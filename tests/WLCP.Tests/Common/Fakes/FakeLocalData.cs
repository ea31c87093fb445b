using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WLCP.Common.Source.Adapter.Settings;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Platform_features;

namespace WLCP.Tests.Common.Fakes
{
    /// <summary>
    /// Stands in for the Android LocalData (shared preferences): a JSON file of key-value pairs,
    /// read on every call, so a new instance over the same file sees what an earlier one saved.
    /// </summary>
    public class FakeLocalData : ILocalData
    {
        private readonly string _path;

        public FakeLocalData(string path)
        {
            _path = path;
        }

        public void Save(bool value, string key) => Put(key, value.ToString());

        public bool Read(string key) => Get(key) == bool.TrueString;

        public string ReadLanguage() => Get("key_language") ?? "en_GB";

        public void SaveLanguage(string language) => Put("key_language", language);

        public void SaveStatusParamOrder(ICollection<string> value, string key) => Put(key, JsonConvert.SerializeObject(value));

        public ICollection<string> LoadStatusParamOrder(string key)
        {
            var json = Get(key);
            return json == null ? null : JsonConvert.DeserializeObject<List<string>>(json);
        }

        public void SaveStatusGraphStyle(GraphStyle value, string key) => Put(key, ((int)value).ToString());

        public GraphStyle LoadStatusGraphStyle(string key) => (GraphStyle)int.Parse(Get(key) ?? "0");

        public void SetStatusGraphStyleNew(IList<IStatusParameterSortHelper> items, string key) => Put(key, JsonConvert.SerializeObject(items));

        public List<IStatusParameterSortHelper> GetStatusGraphStyleNew(string key)
        {
            var json = Get(key);
            return json == null ? null : JsonConvert.DeserializeObject<List<StatusParameterSortHelper>>(json).Cast<IStatusParameterSortHelper>().ToList();
        }

        private Dictionary<string, string> Load()
        {
            return File.Exists(_path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path))
                : new Dictionary<string, string>();
        }

        private string Get(string key)
        {
            return Load().TryGetValue(key, out var value) ? value : null;
        }

        private void Put(string key, string value)
        {
            var values = Load();
            values[key] = value;
            File.WriteAllText(_path, JsonConvert.SerializeObject(values));
        }
    }
}
