/*
 * Presents one drive alarm, or one coded fault entry, as a set of named fault elements that can be
 * read by name or by position. Each lookup builds a fresh ValueToFaultElementConveter holding one
 * field, so nothing is cached. Repeated reads of the help text therefore query the language
 * service again. Which constructor was used, and so which fields are null, decides what each entry
 * contains. A list type is also provided so that several elements can act as a single
 * IFaultElement.
 */
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Transport.DDCP.Alarms;
using GARDEZO.Core.Transport.DDCP.Language;
using GARDEZO.Device.Base.Fault;
using System;
using System.Collections;
using System.Collections.Generic;

namespace GARDEZO.Device.VLT.Common.Drive.Fault
{
    public class VLTFaultElement : FaultElementConverterBase
    {
        readonly IAlarmDescription _alarmDescription;
        readonly string _value;
        readonly string _time;
        readonly string _code;
        private readonly AlarmType _type;
        private readonly ILanguageService _languageService;
        private readonly IFaultElement _details;
        const string NumberStr = "Number";
        const string TypeStr = "Type";
        const string HelpTextStr = "HelpText";
        const string ValueStr = "Value";
        const string TimeStr = "Time";
        const string DetailsStr = "Details";

        /// <summary>
        /// Code-only form: Number reports the given code and HelpText resolves to null. No alarm
        /// description or language service is stored.
        /// </summary>
        internal VLTFaultElement(string code = null, string value = null, string time = null) 
            : base(null, null)
        {
            _code = code;
            _value = value;
            _time = time;
        }

        /// <summary>
        /// Alarm form: Number comes from the description's alarm number, and HelpText and Name are
        /// looked up through the language service. Both the description and the service are
        /// dereferenced on those reads.
        /// </summary>
        internal VLTFaultElement(IAlarmDescription alarmDescription, ILanguageService languageService, 
            IFaultElement details = null, AlarmType type = AlarmType.Unknown, string value = null, string time = null) 
            : base(null, null)
        {
            _alarmDescription = alarmDescription;
            _value = value;
            _time = time;
            _type = type;
            _languageService = languageService;
            _details = details;
        }
        /// <summary>
        /// Positions follow the fixed order Number, Type, HelpText, Value, Time, Details. Index 5
        /// is accepted even when Count is 5, and it then yields the null details.
        /// </summary>
        public override IFaultElement this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return this[NumberStr];
                    case 1:
                        return this[TypeStr];
                    case 2:
                        return this[HelpTextStr];
                    case 3:
                        return this[ValueStr];
                    case 4:
                        return this[TimeStr];
                    case 5:
                        return this[DetailsStr];
                    default:
                        throw new IndexOutOfRangeException();
                }
            }
        }

        public override IFaultElement this[string name]
        {
            get
            {
                switch (name)
                {
                    // A supplied code string always takes priority over the alarm number.
                    case NumberStr:
                        if (_code == null)
                            return new ValueToFaultElementConveter(NumberStr, _alarmDescription.AlarmNumber.ToString());
                        return new ValueToFaultElementConveter(NumberStr, _code);
                    case TypeStr:
                        return new ValueToFaultElementConveter(TypeStr, GetTypeName(_type));
                    case HelpTextStr:
                        if (_code == null)
                            return new ValueToFaultElementConveter(HelpTextStr,
                                _languageService.GetText(_alarmDescription.HelpTextId, false));
                        // When a code is present there is no help text. Breaking out reaches the
                        // null return below rather than throwing.
                        break;
                    case ValueStr:
                        return new ValueToFaultElementConveter(ValueStr, _value);
                    case TimeStr:
                        return new ValueToFaultElementConveter(TimeStr, _time);
                    case DetailsStr:
                        // Returns the stored details element itself, which may be null.
                        return _details;
                    default:
                        // Unknown names throw, so call Contains first when a name may be absent.
                        throw new ArgumentOutOfRangeException(string.Format("Element {0} not found!", name));
                }

                return null;
            }
        }

        /// <summary>
        /// With no details the count is 5, so iterating from 0 to Count - 1 never reaches index 5.
        /// </summary>
        public override int Count
        {
            get
            {
                if (_details != null)
                    return 6;
                return 5;
            }
        }

        public override bool Contains(string name)
        {
            // Details is only reported when _details is set.
            return name == NumberStr || name == TypeStr || name == HelpTextStr ||
                name == ValueStr || name == TimeStr || (name == DetailsStr && _details != null);
        }

        /// <summary>
        /// Resolved on every read by passing the alarm's text id to the language service.
        /// </summary>
        public override string Name => _languageService.GetText(_alarmDescription.TextId, false);

        /// <summary>
        /// Unknown, and any value outside the enum, falls through to "n/a".
        /// </summary>
        private string GetTypeName(AlarmType type)
        {
            switch (type)
            {
                case AlarmType.Trip: return "Trip";
                case AlarmType.TripLock: return "TripLock";
                case AlarmType.Warning: return "Warning";
                case AlarmType.Unknown:
                default:
                    return "n/a";
            }            
        }

        public enum AlarmType
        {
            Unknown, TripLock, Trip, Warning
        }
    }

    /// <summary>
    /// A list of fault elements that is itself an IFaultElement and an ICollection, so several
    /// elements can stand where a single element is expected.
    /// </summary>
    public class VLTFaultListElement : List<IFaultElement>, IFaultElement, GARDEZO.Core.Platform.Data.Collection.ICollection<IFaultElement>
    {
        string GARDEZO.Core.Platform.Data.Collection.ICollection<IFaultElement>.Name { get; }

        public string Value { get; }

        string IFaultElement.Name { get; }

        public IFaultElement this[string name] => throw new NotImplementedException();

        public bool Contains(string name)
        {
            throw new NotImplementedException();
        }
    }
}
