namespace GARDEZO.Core.Datalogger.Config
{
    /// <summary>
    /// Service providing all DataloggerConfig-Objects.
    /// </summary>
    public interface IDataloggerConfigFactory
    {
        /// <summary>
        /// Creates a DataloggerConfig with custom configuration.
        /// </summary>
        /// <param name="sampleRate">Sample Rate of Datalogger.</param>
        /// <param name="triggerPosition">Trigger Position of Datalogger.</param>
        /// <param name="triggerMode">Trigger Mode of the Datalogger.</param>
        /// <param name="overWrite">value indication of overwriting</param>
        /// <param name="memoryType">memory type to store settings with triggging</param>
        /// <param name="settingsStored">value, if some signal combinations can be stored</param>
        /// <param name="logLength">Log length in percent</param>
        /// <returns>Newly created DataloggerConfig.</returns>
        IDataloggerConfig CreateConfig(ushort sampleRate, byte triggerPosition, TriggerMode triggerMode,
                                       OverWriteType overWrite = OverWriteType.Yes, MemoryType memoryType = MemoryType.Flash, SettingsStored settingsStored = SettingsStored.Stored, byte logLength = 0);
    }
}
