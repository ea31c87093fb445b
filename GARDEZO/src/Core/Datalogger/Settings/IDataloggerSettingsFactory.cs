using GARDEZO.Core.Datalogger.Trigger;
using System.Collections.Generic;

namespace GARDEZO.Core.Datalogger.Settings
{
    /// <summary>
    /// Service providing all DataloggerSettings-Objects.
    /// </summary>
    public interface IDataloggerSettingsFactory
    {
        /// <summary>
        /// Create datalogger settings with custom configuration for connected datalogger type.
        /// </summary>
        /// <param name="signals">List of DataloggerSignals.</param>
        /// <param name="trigger">DataloggerTrigger with LogicalOperations.</param>
        /// <param name="config">Configuration for DataloggerSettings.</param>
        /// <param name="type">Datalogger type.</param>
        /// <returns>New DataloggerSettings object.</returns>
        IDataloggerSettings CreateSettings(IList<IDataloggerSignal> signals, IDataloggerTrigger trigger, IDataloggerConfig config, DataloggerType type);
    }
}
