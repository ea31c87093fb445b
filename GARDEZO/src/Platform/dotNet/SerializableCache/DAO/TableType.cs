using System.Xml.Serialization;

namespace GARDEZO.Platform.dotNet.SerializableCache.DAO
{
    /// <summary>
    /// Cached table types
    /// </summary>
    public enum TableType
    {
        /// <summary>
        /// The XmlEnum names fix the text written to the cache, so renaming a member does not break
        /// cache files that already exist.
        /// </summary>
        [XmlEnum(Name = "Vbn")] 
        Vbn,       // static database

        [XmlEnum(Name = "Vdb")] 
        Vdb        // application and firmware text cache database
    }
}
