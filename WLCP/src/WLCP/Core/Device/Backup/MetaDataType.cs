namespace WLCP.Core.Device.Backup
{
    /// <summary>
    /// Kind of a backup metadata entry; the names are those written with the backup.
    /// </summary>
    public enum MetaDataType
    {
        name,
        device_type,
        timestamp,
        version,
        software_id,
        product_code,
        product_serial_number,
        power_card,
        application
    }
}
