/*
 * Passes values straight to Newtonsoft.Json's JsonConvert with no settings of its own. Deserialize
 * throws on malformed text, and LCPBackupStorage.Parse catches that.
 */
using Newtonsoft.Json;
using WLCP.Core.Serialization;

namespace WLCP.Common.Source.Helpers.Utility.JSON
{
    /// <summary>
    /// ISerializer over Newtonsoft.Json.
    /// </summary>
    public class JsonSerializer : ISerializer
    {
        public string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public T Deserialize<T>(string text)
        {
            return JsonConvert.DeserializeObject<T>(text);
        }
    }
}
