/*
 * Decodes and encodes a drive variable's raw bytes through FcTypeConverter and
 * VLTTimeTypeFormatter, with DefaultFormatter steering the presentation. A numeric
 * DefaultFormatter is a conversion index for the double members. "HEX" and "BIN" select
 * hexadecimal or binary text, and time types use the short date codes of VLTTimeTypeFormatter.
 * String reads go through GetFormattedValue and writes through SetFormattedValue, which both check
 * time types and byte strings first and fall back to numeric conversion last.
 */
using GARDEZO.Common.Utils;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Variable;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace GARDEZO.Device.VLT.Common.Variable
{
    public class VLTVariableValue : VariableValueBase
    {
        /// <summary>
        /// Zero means the size is taken from the data type, except for strings.
        /// </summary>
        private readonly int _size;
        public VLTVariableValue(ushort dataType, bool isLittleEndian, byte[] data = null,
            int offset = 0, int size = 0, string defaultFormatter = null, string name = null)
            : base(dataType, isLittleEndian, data, offset,
            size, defaultFormatter)
        {
            _size = size;
            Name = name;
        }
        /// <summary>
        /// Any non-empty DefaultFormatter, numeric or not, routes ValueAsString through the
        /// formatted paths.
        /// </summary>
        protected override bool IsFormattedType => !string.IsNullOrEmpty(DefaultFormatter);

        protected override bool IsString => FcTypeConverter.IsStringType(DataType);
        protected override bool IsDouble => false;

        public override object UnformattedValue
        {
            get { return FcTypeConverter.GetValue(RawData, RawDataOffset, DataType, IsLittleEndian, Size); }
            set { FcTypeConverter.SetValue(RawData, RawDataOffset, DataType, IsLittleEndian, value, Size); }
        }

        /// <summary>
        /// DefaultFormatter is parsed as the conversion index. A null formatter gives 0, while
        /// "HEX" or "BIN" makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public override double ValueAsDouble
        {
            get
            {
                return GetValueAsDouble(Convert.ToInt32(DefaultFormatter));
            }
            set
            {
                SetValueAsDouble(value, Convert.ToInt32(DefaultFormatter));
            }
        }

        public override DateTime? ValueAsDateTime
        {
            get
            {
                // Only calendar time types convert; difference types use ValueAsTimeSpan, and
                // every other type gives null.
                if (FcTypeConverter.IsTimeType(DataType) && !FcTypeConverter.IsTimeDifferenceType(DataType))
                {
                    return new VLTTimeTypeFormatter(ValueAsBinary, DataType, IsLittleEndian).ToDateTime();
                }
                return null;
            }
            set
            {
                // Null values and non-calendar types are ignored silently.
                if (FcTypeConverter.IsTimeType(DataType) && !FcTypeConverter.IsTimeDifferenceType(DataType) && value != null)
                {
                    ValueAsBinary = new VLTTimeTypeFormatter(ValueAsBinary, DataType, IsLittleEndian).FromDateTime((DateTime)value);
                }
            }
        }

        public override TimeSpan? ValueAsTimeSpan
        {
            get
            {
                if (FcTypeConverter.IsTimeDifferenceType(DataType))
                {
                    return new VLTTimeTypeFormatter(ValueAsBinary, DataType, IsLittleEndian).ToTimeSpan();
                }
                return null;
            }
            set
            {
                if (FcTypeConverter.IsTimeDifferenceType(DataType) && value != null)
                {
                    ValueAsBinary = new VLTTimeTypeFormatter(ValueAsBinary, DataType, IsLittleEndian).FromTimespan((TimeSpan)(value));
                }
            }
        }

        /// <summary>
        /// Because of the check order, a time type is never shown as hex or binary, even when that
        /// formatter is requested.
        /// </summary>
        public override string GetFormattedValue(string formatter = null)
        {
            if (FcTypeConverter.IsTimeType(DataType))
            {
                var timeTypeFormatter = new VLTTimeTypeFormatter(ValueAsBinary, DataType, IsLittleEndian);
                return timeTypeFormatter.ToString(formatter);
            }
            // Each byte is printed in decimal followed by the formatter as a separator, and the
            // trailing separator is then dropped. Example: bytes 1, 20, 3 with "." give "1.20.3".
            // A null formatter joins the digits with nothing between them.
            if (DataType == (ushort) FcDataType.ByteString)
            {
                
                string buf = String.Empty;
                foreach (var bt in ValueAsBinary)
                {
                    buf += bt.ToString("D") + formatter;
                }
                if (buf.Length > 1 && formatter != null)
                {
                    buf = buf.Remove(buf.Length - formatter.Length, formatter.Length);
                }

                return buf;
            }
            
            if (formatter == "HEX")
            {
                // X2 pads to at least two hex digits; for example, 10 gives "0A" and 4096 gives
                // "1000".
                return String.Format("{0:X2}", UnformattedValue);
            }

            if (formatter == "BIN")
            {
                // Binary text has no leading zeros, so 5 gives "101"; only 1-, 2- and 4-byte types
                // are supported.
                string ret = String.Empty;
                switch (FcTypeConverter.GetSize(DataType))
                {
                    case 1:
                        ret += Convert.ToString(Convert.ToByte(UnformattedValue), 2);
                        break;
                    case 2:
                        ret += Convert.ToString(Convert.ToUInt16(UnformattedValue), 2);
                        break;
                    case 4:
                        ret += Convert.ToString(Convert.ToUInt32(UnformattedValue), 2);
                        break;
                    default:
                        throw new FormatException(String.Format("Unable to convert DataType {0} Value {1} to binary", DataType, UnformattedValue));
                }
                return ret;
            }
            
            if (UnformattedValue is string)
            {
                return UnformattedValue as string;
            }
            // The formatter acts as the conversion index, with null giving 0, and the result uses
            // the invariant culture.
            return GetValueAsDouble(Convert.ToInt32(formatter)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Used only when DefaultFormatter is set, and it always formats with DefaultFormatter
        /// rather than a value chosen by the caller.
        /// </summary>
        private void SetFormattedValue(string value)
        {
            if (FcTypeConverter.IsTimeType(DataType))
            {
                var timeConverter = new VLTTimeTypeFormatter(ValueAsBinary, DataType, IsLittleEndian);
                var binVal = timeConverter.FromString(value, DefaultFormatter);
                if (binVal != null)
                {
                    ValueAsBinary = binVal;
                    return;
                }
                
                // A time string that matched no pattern ends here, because FromString returns null
                // for it.
                throw new Exception(String.Format("Failed to set value {0} with formatter {1}", value, DefaultFormatter));
            }

            if (DataType == (ushort) FcDataType.ByteString)
            {
                throw new NotImplementedException("Writing of ByteString variables not yet implemented");                
            }

            if (IsString)
            {
                UnformattedValue = value;
                return;
            }

            if (DefaultFormatter == "HEX")
            {
                ValueAsBinary = FcTypeConverter.GetBinaryValue(value, this.DataType, IsLittleEndian);
                return;
            }
            if (DefaultFormatter == "BIN")
            {
                throw new NotImplementedException("Not implemented VLT does not contain writable parameters with this formatter");
            }
            // Parsed as an invariant-culture double, so the decimal separator must be a point.
            ValueAsDouble = Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }

        public override string ValueAsString
        {
            get
            {
                if (IsFormattedType)
                {
                    return GetFormattedValue(DefaultFormatter);
                }
                // Unformatted time types get default display codes: Timeofday shows the date with
                // hours and minutes, and the next three types use hours and minutes.
                switch ((FcDataType)DataType)
                {
                    case FcDataType.Timeofday:
                        return GetFormattedValue("DHM");
                    case FcDataType.TimeofdayWithoutDate:
                    case FcDataType.TimeDifferenceWithoutDateIndication:
                    case FcDataType.TimeDifference:
                        return GetFormattedValue("HM");
                    case FcDataType.TimeDifferenceWithDateIndication:
                        return GetFormattedValue();
                    default:
                        return base.ValueAsString;
                }
            }
            set
            {
                // Only formatted types are parsed here; all others use the base class conversion.
                if (IsFormattedType)
                {
                    SetFormattedValue(value);
                    return;
                }
                base.ValueAsString = value;
            }
        }

        protected override int Size => GetSize();

        private int GetSize()
        {
            // Strings never fall back to the type size, so a string built with size 0 keeps size
            // 0.
            if(_size !=0 || IsString) return _size;

            return FcTypeConverter.GetSize(DataType);
        }

        /// <summary>
        /// Index 1 to 6 passes the index with true, and -1 to -7 passes its absolute value with
        /// false. Anything else, including 0, passes 0 with false. Example: "-3" calls
        /// SetValueAsDouble(value, 3, false).
        /// </summary>
        private void SetValueAsDouble(double value, int conversionIndex)
        {
            if (conversionIndex > 0 && conversionIndex <= 6)
            {
                SetValueAsDouble(value, conversionIndex, true);
            }
            else if (conversionIndex < 0 && conversionIndex >= -7)
            {
                SetValueAsDouble(value, Math.Abs(conversionIndex), false);
            }
            else
            {
                SetValueAsDouble(value, 0, false);
            }
        }
        /// <summary>
        /// Index 0 to 6 reads with false, and -1 to -7 reads its absolute value with true. Anything
        /// else reads index 0 with true. Example: "-2" calls GetValueAsDouble(2, true).
        /// </summary>
        private double GetValueAsDouble(int conversionIndex)
        {
            if (conversionIndex >= 0 && conversionIndex <= 6)
            {
                return GetValueAsDouble(conversionIndex, false);
            }
            if (conversionIndex < 0 && conversionIndex >= -7)
            {
                return GetValueAsDouble(Math.Abs(conversionIndex), true);
            }
            return GetValueAsDouble(0, true);
        }
    }
}
