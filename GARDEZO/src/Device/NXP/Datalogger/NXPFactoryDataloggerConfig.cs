using GARDEZO.Core.Datalogger;
using GARDEZO.Device.Base.Datalogger;

namespace GARDEZO.Device.NXP.Datalogger
{
    /// <summary>
    /// Datalogger configuration built by the factory for new settings. Overwrite and memory type are
    /// not part of the NXP settings and report the fixed values of the default datalogger.
    /// </summary>
    public class NXPFactoryDataloggerConfig : DataloggerConfigBase
    {
        public NXPFactoryDataloggerConfig(ushort sampleRate, byte triggerPosition, byte logLength, TriggerMode triggerMode, SettingsStored settingsStored)
            : base(sampleRate, triggerPosition, triggerMode, OverWriteType.Yes, MemoryType.RAM)
        {
            LogLength = logLength;
            SettingsStored = settingsStored;
        }
    }
}
