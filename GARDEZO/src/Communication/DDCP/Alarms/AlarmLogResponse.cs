using System.Collections.Generic;
using GARDEZO.Core.Transport.DDCP.Alarms;

namespace GARDEZO.Communication.DDCP.Alarms
{
    /// <summary>
    /// Short term Log Data reading. This class controls the reading of the short term log data 
    /// for alarm and trip logging. This is a special log service (for the reduced Log on the Active 
    /// Control module concerning THYRISTOR and EARTH FAULT alarms).
    /// </summary>
    public class AlarmLogResponse : IAlarmLogResponse
    {
        /// <summary>
        /// Holds references exactly as assigned. Either property may be null until it is set.
        /// </summary>
        private IList<ILogAlarmDescription> _descriptions;
        private ILogAlarmData _loggedData;

        /// <summary>
        /// Gets or sets the alarm descriptions.
        /// </summary>
        public IList<ILogAlarmDescription> Descriptions
        {
            get { return _descriptions; }
            set { _descriptions = value; }
        }

        /// <summary>
        /// Gets or sets the logged data.
        /// </summary>
        public ILogAlarmData LoggedData
        {
            get { return _loggedData; }
            set { _loggedData = value; }
        }
    }
}
