using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.LoggedData;
using GARDEZO.Core.Datalogger.Metadata;

namespace GARDEZO.Device.Base.Datalogger.LoggedData
{
    /// <summary>
    /// Bundles a recording with the settings in effect and its metadata; all three are kept by
    /// reference as passed.
    /// </summary>
    public class DataloggerLoggedData : IDataloggerLoggedData
    {
        public DataloggerLoggedData(IDataloggerSettings settings, IDataloggerSignalLoggedData loggedData, IDataloggerMetaData metadata)
        {
            Settings = settings;
            MetaData = metadata;
            Data = loggedData;
        }

        /// <summary>
        /// Settings at which the logging took place
        /// </summary>
        public IDataloggerSettings Settings { get; private set; }
        
        /// <summary>
        /// The logged signals
        /// </summary>
        public IDataloggerSignalLoggedData Data { get; private set; }
        
        /// <summary>
        /// Metadata of how the logging took place
        /// </summary>
        public IDataloggerMetaData MetaData { get; private set; }
    }
}
