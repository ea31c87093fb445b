/*
 * Presents one measured quantity from an alarm log entry as a fault element with three children:
 * help text, unit and a series of values labelled with time offsets. The element type chooses
 * which snapshot field is read. Each value is scaled by a decimal count taken from the
 * description's metadata. The series is rebuilt on every read from the two snapshot arrays.
 * Children are found by position or by name, and the count is fixed at three.
 */
using System;
using System.Globalization;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Transport.DDCP.Alarms;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Device.Base.Fault;
using GARDEZO.Device.VLT.Common.Drive.Fault;

namespace GARDEZO.Device.VLT.DDCP.Drive.Fault
{
    public class VLTDDCPFaultLogElement : IFaultElement, ICollection<IFaultElement>
    {

        private readonly FaultLogElemntType _type;
        private readonly ILanguageService _languageService;
        private readonly ILogAlarmDescription _alarmDescription;
        private readonly IAlarmSnapshot[] _firstSecond;
        private readonly IAlarmSnapshot[] _nextTenSeconds;
        
        private const string TextStr = "Text";
        private const string HelpTextStr = "HelpText";
        private const string ValueStr = "Value";
        private const string UnitStr = "Unit";

        public VLTDDCPFaultLogElement(FaultLogElemntType type, 
                                    ILanguageService languageService,
                                    ILogAlarmDescription alarmDescription,
                                    IAlarmSnapshot[] firstSecond,
                                    IAlarmSnapshot[] nextTenSeconds)
        {
            _type = type;
            _languageService = languageService;
            _alarmDescription = alarmDescription;
            _firstSecond = firstSecond;
            _nextTenSeconds = nextTenSeconds;
        }
        
        

        public string Value { get; }


        public string Name => _languageService.GetText(_alarmDescription.TextId, false);

        /// <summary>
        /// Positions map 0 to help text, 1 to unit and 2 to values. Any other index throws
        /// IndexOutOfRangeException.
        /// </summary>
        public IFaultElement this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return this[HelpTextStr];
                    case 1:
                        return this[UnitStr];
                    case 2:
                        return this[ValueStr];
                }
                throw new IndexOutOfRangeException();
            }
        }

        public IFaultElement this[string name]
        {
            get
            {
                switch(name)
                {
                    case HelpTextStr:
                        return new ValueToFaultElementConveter(HelpTextStr, _languageService.GetText(_alarmDescription.HelpId, false));
                    case ValueStr:

                        // A new list is built on each access; nothing is cached.
                        var elem = new VLTFaultListElement();

                        // Labels start at -11.0 and step by 0.2 for each ten-second snapshot, then
                        // by 0.02 for each first-second snapshot, carrying on from where the first
                        // loop stopped. For example, with 50 snapshots in each array, the labels
                        // run -11.0 to -1.2, then -1.00 to -0.02. F1 and F2 formatting round away
                        // the drift from repeated addition.
                        var pos = -11.0;
                        var remoteSnapshots = _nextTenSeconds;
                        for (int i = 0; i < remoteSnapshots.Length; i++)
                        {
                            var source = remoteSnapshots[i];
                            // Labels and values use invariant culture, so decimals always print
                            // with a dot, for example "-10.8".
                            elem.Add(new ValueToFaultElementConveter(pos.ToString("F1", CultureInfo.InvariantCulture) ,GetValue(source).ToString(CultureInfo.InvariantCulture)));
                            pos += 0.2;
                        }

                        remoteSnapshots = _firstSecond;
                        for (int i = 0; i < remoteSnapshots.Length; i++)
                        {
                            var source = remoteSnapshots[i];
                            elem.Add(new ValueToFaultElementConveter(pos.ToString("F2", CultureInfo.InvariantCulture), GetValue(source).ToString(CultureInfo.InvariantCulture)));
                            pos += 0.02;
                        }

                        return elem;
                    case UnitStr:
                        return new ValueToFaultElementConveter(UnitStr, _alarmDescription.UnitText);
                    default:
                        // Any name other than the three constants throws.
                        throw new ArgumentOutOfRangeException(string.Format("Element {0} not found!", name));
                }
            }
        }

        /// <summary>
        /// Divides the raw field chosen by _type by 10 raised to the decimal count. For example, a
        /// raw value of 4005 with two decimals gives 40.05. A type outside the five handled cases
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        private double GetValue(IAlarmSnapshot alarmSnapshot)
        {
            var numberOfDecimals = Math.Pow(10, GetNumberOfDecimals());

            switch (_type)
            {
                case FaultLogElemntType.ExternalReference:
                    return alarmSnapshot.ExternalReference / numberOfDecimals;
                case FaultLogElemntType.MotorFrequency:
                    return alarmSnapshot.MotorFrequency / numberOfDecimals;
                case FaultLogElemntType.MotorCurrent:
                    return alarmSnapshot.MotorCurrent / numberOfDecimals;
                case FaultLogElemntType.MotorVoltage:
                    return alarmSnapshot.MotorVoltage / numberOfDecimals;
                case FaultLogElemntType.DcLinkVoltage:
                    return alarmSnapshot.DcLinkVoltage / numberOfDecimals;
            }
            throw new ArgumentOutOfRangeException();
        }

        private int GetNumberOfDecimals()
        {
            // Only the low two bits of MetaData count, giving 0 to 3 decimals and a divisor of 1,
            // 10, 100 or 1000.
            return (byte) (_alarmDescription.MetaData & 0x3);
        }

        public int Count => 3;

        /// <summary>
        /// Accepts exactly the three names the string indexer resolves, so Contains and the indexer
        /// agree.
        /// </summary>
        public bool Contains(string name)
        {
            if(name == HelpTextStr || name == ValueStr || name == UnitStr) return true;
            return false;
        }
    }
}
