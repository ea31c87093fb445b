/*
 * Exposes a drive's safety functions: user passwords, board, safety, version and run-time
 * monitoring information, parameterization with sealed configuration containers, and the activity
 * log. Each method forwards to ISafetyService and returns its IServiceReturn unchanged, so success
 * or failure must be read from that result.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Safety;
using GARDEZO.Core.Safety.ActivityLog;
using System.Collections.Generic;

namespace GARDEZO.API.V0
{
    public class SafetyService : MappableBase<ISafetyService>
    {
        public SafetyService(ISafetyService original) : base(original)
        { }

        public IServiceReturn ChangeUserPassword(string password, UserLevel user, string newPassword)
            => OriginalObject.ChangeUserPassword(password, user, newPassword);

        public IServiceReturn<IBoardState> GetBoardState() => OriginalObject.GetBoardState();
        public IServiceReturn<ISafetyInfo> GetSafetyInfo() => OriginalObject.GetSafetyInfo();
        public IServiceReturn<IVersionInfo> GetVersionInfo() => OriginalObject.GetVersionInfo();
        public IServiceReturn<IMonitoringData> GetRunTimeMonitoringData() => OriginalObject.GetRunTimeMonitoringData();

        /// <summary>
        /// The wrapper enforces no order among StartParameterization, RequestSealedContainer,
        /// RequestSealedingOfContainer, TransferSealedContainer and EndParameterization; any
        /// required sequence is left to the wrapped service.
        /// </summary>
        public IServiceReturn<IConfigurationDataContainer> StartParameterization(string password, IConfigurationDataContainer container)
            => OriginalObject.StartParameterization(password, container);

        /// <summary>
        /// Defaults: fromControl = false here and clearValidationInfo = false in
        /// TransferSealedContainer.
        /// </summary>
        public IServiceReturn<IConfigurationDataContainer> RequestSealedContainer(bool fromControl = false)
            => OriginalObject.RequestSealedContainer(fromControl);

        public IServiceReturn RequestSealedingOfContainer() => OriginalObject.RequestSealedingOfContainer();

        public IServiceReturn EndParameterization() => OriginalObject.EndParameterization();

        public IServiceReturn TransferSealedContainer(string password, IConfigurationDataContainer container, bool clearValidationInfo = false)
            => OriginalObject.TransferSealedContainer(password, container, clearValidationInfo);

        /// <summary>
        /// Forwards data, initDefaults and offset as given; with no arguments it passes null, false
        /// and 0.
        /// </summary>
        public IConfigurationDataContainer CreateContainer(byte[] data = null, bool initDefaults = false, int offset = 0)
            => OriginalObject.CreateContainer(data, initDefaults, offset);

        /// <summary>
        /// entryCount is forwarded without any range check in this wrapper.
        /// </summary>
        public IServiceReturn<IList<IActivityLogItem>> ReadActivityLog(short entryCount) => OriginalObject.ReadActivityLog(entryCount);
        public IServiceReturn<IActivityLogMask> ReadActivityLogMask() => OriginalObject.ReadActivityLogMask();

        public IServiceReturn<IActivityLogMask> WriteActivityLogMask(IActivityLogMask newMask)
            => OriginalObject.WriteActivityLogMask(newMask);
    }
}
