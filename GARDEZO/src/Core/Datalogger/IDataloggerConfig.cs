namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Service providing all DataloggerConfigs.
    /// </summary>
    public interface IDataloggerConfig
    {
        /// <summary>
        /// Gets or sets SampleRate of the datalogger.
        /// </summary>
        ushort SampleRate { get; set; }

        /// <summary>
        /// Gets or sets the operator type of the datalogger.
        /// </summary>
        OperatorType? OperatorType { get; set; }

        /// <summary>
        /// Gets or sets the trigger position of the datalogger in % (0-100).
        /// </summary>
        byte TriggerPosition { get; set; }

        /// <summary>
        /// Gets or sets length of log data in % (0-100).
        /// </summary>
        byte LogLength { get; set; }

        /// <summary>
        /// Gets or sets the trigger mode of the datalogger.
        /// </summary>
        TriggerMode Mode { get; set; }

        /// <summary>
        /// Gets or sets value if history of log data can be stored.
        /// </summary>
        SettingsStored SettingsStored { get; set; }

        /// <summary>
        /// Gets or sets value if log data can be overwritten by new logging.
        /// </summary>
        OverWriteType OverWrite { get; set; }

        /// <summary>
        /// Gets or sets the type of memory where settings where stored with triggging.
        /// </summary>
        MemoryType Disk { get; set; }
    }
}
