using GARDEZO.Core.Datalogger.Trigger;
using System.Collections.Generic;

namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// All Datalogger settings for one datalogger cycle.
    /// </summary>
    public interface IDataloggerSettings
    {
        /// <summary>
        /// Gets or sets all Datalogger signals.
        /// </summary>
        IList<IDataloggerSignal> Signals { get; set; }

        /// <summary>
        /// Gets or sets the Datalogger trigger and its operations.
        /// </summary>
        IDataloggerTrigger Trigger { get; set; }

        /// <summary>
        /// Gets the Datalogger configuration of the datalogger.
        /// </summary>
        IDataloggerConfig Config { get; }

        /// <summary>
        /// Gets settings in native device format.
        /// </summary>
        byte[] InNativeFormat { get; }
    }
}
