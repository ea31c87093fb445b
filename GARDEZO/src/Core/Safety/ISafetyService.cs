using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Safety.ActivityLog;
using System;
using System.Collections.Generic;

namespace GARDEZO.Core.Safety {
    /// <summary>
    /// Contract for one safety option board. It is disposable, so callers own the instance and
    /// release it when the session ends.
    /// </summary>
    public interface ISafetyService : IDisposable {
        /// <summary>
        /// Change user password.
        /// </summary>
        IServiceReturn ChangeUserPassword(string password, UserLevel user, string newPassword);

        /// <summary>
        /// Reads the states of the safety board outputs and inputs.
        /// </summary>
        IServiceReturn<IBoardState> GetBoardState();

        /// <summary>
        /// Reads the safety information from the board.
        /// </summary>
        IServiceReturn<ISafetyInfo> GetSafetyInfo();

        /// <summary>
        /// Reads the version information from the board.
        /// </summary>
        IServiceReturn<IVersionInfo> GetVersionInfo();

        /// <summary>
        /// Read Runtime monitoring data.
        /// </summary>
        IServiceReturn<IMonitoringData> GetRunTimeMonitoringData();

        /// <summary>
        /// Starts the parameterization of the board.
        /// </summary>
        IServiceReturn<IConfigurationDataContainer> StartParameterization(string password, IConfigurationDataContainer container);

        /// <summary>
        /// Requests sealing of the configured container.
        /// </summary>
        IServiceReturn RequestSealedingOfContainer();

        /// <summary>
        /// Requests the sealed config container.
        /// </summary>
        IServiceReturn<IConfigurationDataContainer> RequestSealedContainer(bool fromControl = false);

        /// <summary>
        /// Ends the parameterization session.
        /// </summary>
        IServiceReturn EndParameterization();

        /// <summary>
        /// Transfers the sealed container into the board.
        /// </summary>
        IServiceReturn TransferSealedContainer(string password, IConfigurationDataContainer container, bool clearValidationInfo = false);

        /// <summary>
        /// Create container.
        /// </summary>
        IConfigurationDataContainer CreateContainer(byte[] data = null, bool initDefaults = false, int offset = 0);

        /// <summary>
        /// Requests the content of activity log. Counting the entries starts with 0.
        /// </summary>
        /// <param name="entryCount">Number of requested entries.</param>
        IServiceReturn<IList<IActivityLogItem>> ReadActivityLog(short entryCount);

        /// <summary>
        /// Requests the current mask for activity log.
        /// </summary>
        IServiceReturn<IActivityLogMask> ReadActivityLogMask();

        /// <summary>
        /// Writes the activity log mask.
        /// </summary>
        IServiceReturn<IActivityLogMask> WriteActivityLogMask(IActivityLogMask newMask);
    }

    /// <summary>
    /// Numeric values are fixed, so they can be sent as codes; Service is 1 and Admin is 2, and 0
    /// has no member.
    /// </summary>
    public enum UserLevel {
        Service = 1,
        Admin = 2
    }
}
