namespace WLCP.Core.Device.Backup
{
    /// <summary>
    /// One metadata entry of a parameter backup.
    /// </summary>
    public class MetaData
    {
        public MetaDataType Type { get; set; }

        public string Value { get; set; }
    }
}
