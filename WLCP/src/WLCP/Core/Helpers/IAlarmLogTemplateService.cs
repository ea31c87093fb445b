using System.Collections.Generic;
using System.Threading.Tasks;
using WLCP.Core.Device;

namespace WLCP.Core.Helpers
{
    /// <summary>
    /// Writes the text (HTML) of a shared alarm log or of one shared alarm.
    /// </summary>
    public interface IAlarmLogTemplateService
    {
        /// <summary>
        /// Subject of the shared message.
        /// </summary>
        string MessageSubject { get; }

        /// <summary>
        /// The text of an alarm log: every alarm of the list.
        /// </summary>
        Task<string> GenerateAlarmLogTemplateListAsync(IList<IDeviceAlarm> alarmList);

        /// <summary>
        /// The text of one alarm: the values recorded with it.
        /// </summary>
        string GenerateAlarmLogTemplate(IList<IDeviceAlarmParameter> alarm);
    }
}
