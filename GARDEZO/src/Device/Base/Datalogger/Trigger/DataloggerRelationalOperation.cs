using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Common.Utils.Conversion;
using System;
using System.Globalization;

namespace GARDEZO.Device.Base.Datalogger.Trigger
{
    /// <summary>
    /// Holds the trigger constant in one of two forms and converts on demand. For data type 10 the
    /// raw form is the 32-bit integer holding the bits of a 4-byte real, the visual form is that
    /// real as text; other types are returned unchanged.
    /// </summary>
    public class DataloggerRelationalOperation : IRelationalOperation
    {
        private readonly string _constantValue;
        private readonly bool _constantInVisualFormat;
        private readonly uint _datatype;
        /// <summary>
        /// Never assigned, so conversions always use the false setting for byte order.
        /// </summary>
        private readonly bool _isLitteEndian;

        public DataloggerRelationalOperation(
            string constant, bool constantInVisualFormat, uint datatype, OperatorType relationOperation, bool bitmaskOperation, bool onFaultOperation = false)
        {
            _constantValue = constant;
            _constantInVisualFormat = constantInVisualFormat;
            _datatype = datatype;
            RelationOperation = relationOperation;
            BitmaskOperation = bitmaskOperation;
            OnFaultOperation = onFaultOperation;
        }

        /// <summary>
        /// Indicates the comparision operator
        /// </summary>
        public OperatorType RelationOperation { get;  private set; }

        /// <summary>
        /// Indicator if the connection is an bitmask
        /// </summary>
        public bool BitmaskOperation { get; private set; }

        /// <summary>
        /// Indicator if the trigger works on an occuring error
        /// </summary>
        public bool OnFaultOperation { get;}

        /// <summary>
        /// The signal which is used for the comparision
        /// </summary>
        public IDataloggerSignal Reference { get; private set; }

        /// <summary>
        /// Defines the constant value against which the referenced value is compared
        /// </summary>
        public string Constant
        {
            get
            {
                // Raw storage is converted each time the property is read; visual storage is
                // returned as given.
                if (!_constantInVisualFormat)
                {
                    return ConvertToVisualFormat(_datatype, _constantValue);
                }
                return _constantValue;
            }
        }

        /// <summary>
        /// Gets the value in a unformatted state which means that the numeric value is being inspected directly
        /// not using the visualFormat which means that the value is formatted as real value 
        /// </summary>
        public string UnformattedConstant
        {
            get
            {
                if (!_constantInVisualFormat)
                {
                    return _constantValue;
                }
                return ConvertFromVisualFormat(_datatype, _constantValue);
            }
        }

        /// <summary>
        /// Converts from the visual presentation of a value to signed integer.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        protected string ConvertFromVisualFormat(uint type, string value)
        {
            if (type == 10)
            {
                // The parsed text must use invariant culture, e.g. "1.5" rather than "1,5". Both
                // the write and the read use the same byte order flag, so only the bit pattern is
                // reinterpreted.
                var converted = CustomBitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture), _isLitteEndian, true);
                return CustomBitConverter.ToInt32(converted, 0, _isLitteEndian).ToString();
            }
            return value;
        }

        /// <summary>
        /// Converts from the value to the visual representation.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        protected string ConvertToVisualFormat(uint type, string value)
        {
            if (type == 10)
            {
                // Convert.ToInt32 throws on text that is not a whole number or is outside the int
                // range.
                var converted = CustomBitConverter.GetBytes(Convert.ToInt32(value), _isLitteEndian);
                return CustomBitConverter.ToReal4(converted,0,_isLitteEndian).ToString(CultureInfo.InvariantCulture);
            }
            return value;
        }
    }
}
