using System.Collections.Generic;

using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Trigger;

namespace GARDEZO.Device.V100.Datalogger
{
    /// <summary>
    /// This settings class is provided to CreateSignal interface when creating the config or datatype.
    /// It is not used by the own serializing or deserializing classes but only upper layers.
    /// </summary>
    public class V100FactoryDataloggerSettings : IDataloggerSettings
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="signals"></param>
        /// <param name="trigger"></param>
        /// <param name="config"></param>
        public V100FactoryDataloggerSettings(IList<IDataloggerSignal> signals, IDataloggerTrigger trigger, IDataloggerConfig config)
        {
            // The given lists are stored as passed, so callers and this object share them.
            Signals = signals;
            Trigger = trigger;
            Config = config;
        }
        
        /// <summary>
        /// Type is unspecified in native factory settings.
        /// </summary>
        public DataloggerType? Type { get; }

        /// <summary>
        /// Signals that shall be dumped in a datalogger session.
        /// </summary>
        public IList<IDataloggerSignal> Signals { get; set; }

        /// <summary>
        /// A run/stop trigger for the datalogger session.
        /// </summary>
        public IDataloggerTrigger Trigger { get; set; }

        /// <summary>
        /// Device specific configuration data.
        /// </summary>
        public IDataloggerConfig Config { get; }

        /// <summary>
        /// This is not supported for a V100 device type because the datalogger does not upload native format log files.
        /// </summary>
        public byte[] InNativeFormat { get; }
    }
}
