using GARDEZO.Core.Datalogger.Config;
using GARDEZO.Core.Datalogger.Settings;
using GARDEZO.Core.Datalogger.Signal;
using GARDEZO.Core.Datalogger.Trigger;

namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Service providing all DataloggerService-Objects.
    /// </summary>
    public interface IDataloggerServiceFactory : IDataloggerTriggerFactory, IDataloggerSignalFactory, IDataloggerConfigFactory, IDataloggerSettingsFactory
    {
        /// <summary>
        /// Creates a DataloggerService for a device in specified datalogger type. 
        /// </summary>
        /// <param name="dataloggerType">Datalogger type.</param>
        /// <returns>Newly created DataloggerService.</returns>
        IDataloggerService Create(DataloggerType dataloggerType);
    }
}
