using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Metadata;
using GARDEZO.Device.Base.Datalogger.LoggedData;
using GARDEZO.Device.NXP.Datalogger.Transport;

namespace GARDEZO.Device.NXP.Datalogger
{
    /// <summary>
    /// Model class for a logged dataset
    /// </summary>
    public class NXPDataloggerLoggedData : DataloggerLoggedData
    {
        /// <summary>
        /// The logged data trigger information
        /// </summary>
        private NXPDataloggerTriggInfoStruct TriggInfo;
        /// <summary>
        /// Logged data signals information
        /// </summary>
        private NXPDataloggerObject.SignalRecord[] Signals;

        /// <summary>
        /// Trigger info and signal records are kept only to build the NCDrive export. They are not
        /// passed to the base class.
        /// </summary>
        public NXPDataloggerLoggedData(IDataloggerSettings settings, NXPDataloggerSignalLoggedData loggedData, 
            IDataloggerMetaData metadata, NXPDataloggerTriggInfoStruct triggInfo, NXPDataloggerObject.SignalRecord[] signals) : 
            base(settings, loggedData, metadata)
        {
            TriggInfo = triggInfo;
            Signals = signals;
        }

        /// <summary>
        /// Generates the logged data in NCDrive format
        /// </summary>
        /// <returns>NCDrive formatted string</returns>
        public string GetNCDriveFormat()
        {
            // The file is rebuilt from the stored trigger info and signals on every call, and
            // nothing is cached.
            return NXPDataloggerNCDrive.GetFile(TriggInfo, Signals);
        }
    }
}
