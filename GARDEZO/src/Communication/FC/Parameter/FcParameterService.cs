/*
 * Reads and writes device parameters through IFcProtocol. Each call turns a parameter description
 * into a ParameterCommandBlock, with the command chosen from the data type, computes the checksum
 * last, sends it and maps the reply into an FcReturn. Numeric values are scaled by powers of ten
 * given by the conversion index; reads multiply and writes divide, so each undoes the other. A
 * read reports device errors, unsupported types and formatting exceptions as Ok = false. A write
 * lets exceptions from command selection or value parsing reach the caller.
 */
using System;
using System.Globalization;

using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.FC.Model;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Transport.FC;
using GARDEZO.Core.Transport.FC.DataModel;
using GARDEZO.Core.Transport.FC.Parameter;
using GARDEZO.Core.Transport.FC.Protocol;
using GARDEZO.Core.Variable;

namespace GARDEZO.Communication.FC.Parameter
{
    public class FcParameterService : IFcParameterService
    {
        private readonly IFcProtocol _protocol;
        private readonly ILogger _logger;
        /// <summary>
        /// Byte order used only for the RawValue bytes built when a read is formatted.
        /// </summary>
        private readonly bool _isLittleEndian;

        public FcParameterService(IFcProtocol protocol, ILogger logger, bool isLittleEndian = false)
        {
            _protocol = protocol;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
        }

        public IFcReturn ReadParameterValue(IFcParameter parameterDescription, int timeout = 0)
        {
            // Block of 12 bytes: PKE, IND, the 4-byte PWE and two further words, sent with large
            // address type to address 1.
            var payload = new ParameterCommandBlock(12)
            {
                ParameterNumber = parameterDescription.ParameterNumber,
                ParameterIndex = parameterDescription.ParameterIndex,
                Command = GetCommand(parameterDescription, false),
                AddresType = AddressType.NoBroadcastLargeAddress,
                Address = 1
            };

            // Only ByteString turns on ReadText, which overwrites the AK from Command with 0x0F
            // and puts 4 in the IND high byte. Text keeps the command chosen by GetCommand.
            if (parameterDescription.DataType == (byte)FcDataType.ByteString)
            {
                payload.ReadText = true;
            }

            // Computed after every field is set, because none of the setters above update the
            // checksum.
            payload.CalculateChecksum();

            var result = _protocol.ExecuteParameterCommand(payload, timeout);

            // The device's error code comes from PWELow and is passed on as Error.
            if (result.Response == ParameterResponse.Error)
            {
                _logger.Error($"Error in read for parameter: {(int)parameterDescription.DataType} for parameter number: {parameterDescription.ParameterNumber}, response: {result.FaultReport}, {result.Response}");

                return new FcReturn
                {
                    Ok = false,
                    Response = result.Response,
                    Error = result.FaultReport
                };
            }

            // Checked only after the round trip, so an unsupported type still sends a request.
            // Floatingpoint is the listed type that fails here.
            if (!IsSupported(parameterDescription.DataType))
            {
                _logger.Error($"Unsupported datatype: {(int)parameterDescription.DataType} for parameter number: {parameterDescription.ParameterNumber}");

                return new FcReturn
                    {
                        Ok = false,
                        Response = result.Response,
                        Error = ErrorCode.WrongDataType
                    };
            }

            // FormatValue can throw here. It does so for types it does not handle, such as
            // TimeDifference, which passes IsSupported, and Convert throws when a value is out of
            // range for UInt8 or UInt16. Each such exception is logged and returned as OtherError.
            try
            {
                byte[] rawValue = null;

                var returnObject = new FcReturn
                               {
                                   Ok = true,
                                   Value = FormatValue(parameterDescription, result, out rawValue),
                                   RawValue = rawValue
                               };

                return returnObject;
            }
            catch (Exception e)
            {
                _logger.Error($"Error in formatting parameter number: {parameterDescription.ParameterNumber}, dataType: {parameterDescription.DataType}", e);

                return new FcReturn { Ok = false, Response = result.Response, Error = ErrorCode.OtherError };
            }
        }

        public IFcReturn WriteParameterValue(IFcParameter parameterDescription, string value, byte[] rawValue = null)
        {
            // Resolved first, so a type GetCommand rejects throws NotImplementedException before
            // any block is built or sent.
            var command = GetCommand(parameterDescription, true);

            ParameterCommandBlock payload;
            // Text types send rawValue and ignore value, so rawValue must be non-null on this
            // path.
            if (parameterDescription.DataType == (byte)FcDataType.Text || parameterDescription.DataType == (byte)FcDataType.ByteString)
            {
                // Raw length plus 8, never below 12: 3 bytes gives 11, raised to 12, and 20 bytes
                // gives 28.
                var payloadLength = rawValue.Length + 8;

                if (payloadLength < 12)
                {
                    payloadLength = 12;
                }

                // SetText is assigned last, so AK ends as 0x0F with 5 in the IND high byte
                // whatever Command held. Number and index survive because SetText touches only AK
                // and the IND high byte.
                payload = new ParameterCommandBlock(payloadLength)
                {
                    ParameterNumber = parameterDescription.ParameterNumber,
                    ParameterIndex = parameterDescription.ParameterIndex,
                    Command = command,
                    AddresType = AddressType.NoBroadcastLargeAddress,
                    Address = 1,
                    StringValueInBytes = rawValue,
                    SetText = true
                };
            }
            else
            {
                // Numeric types: FormatValue scales the text and packs it into the 32-bit PWE,
                // throwing on input it cannot convert.
                payload = new ParameterCommandBlock(12)
                              {
                                  ParameterNumber = parameterDescription.ParameterNumber,
                                  ParameterIndex = parameterDescription.ParameterIndex,
                                  Command = command,
                                  AddresType = AddressType.NoBroadcastLargeAddress,
                                  Address = 1,
                                  Value = FormatValue(parameterDescription, value)
                              };
            }

            payload.CalculateChecksum();

            // Writes always pass a timeout of 0 to the protocol.
            var result = _protocol.ExecuteParameterCommand(payload, 0);

            // Only an Error response counts as failure; any other response is reported as success,
            // with no value returned.
            if (result.Response == ParameterResponse.Error)
            {
                var returnObject = new FcReturn
                                   {
                                       Ok = false,
                                       Response = result.Response,
                                       Error = result.FaultReport
                                   };

                return returnObject;
            }

            return new FcReturn() { Ok = true };
        }

        /// <summary>
        /// For writes, 8- and 16-bit types get the word command and 32-bit types the double-word
        /// command, with ram choosing the RAM-only code over the RAM-and-EEPROM one. Reads use
        /// ReadParameterValue for every type except the two text types.
        /// </summary>
        private ParameterCommand GetCommand(IFcParameter parameterDescription, bool isWrite, bool ram = false)
        {
            if (isWrite)
            {
                switch ((FcDataType)parameterDescription.DataType)
                {
                    case FcDataType.Int8:
                    case FcDataType.Int16:
                    case FcDataType.UInt8:
                    case FcDataType.UInt16:
                    case FcDataType.NormValueN2:
                        return ram ? ParameterCommand.WriteParameterRamWord : ParameterCommand.WriteParameterRamEEpromWord;

                    case FcDataType.Int32:
                    case FcDataType.UInt32:
                    case FcDataType.NormValueN4:
                    case FcDataType.TimeDifferenceWithoutDateIndication:
                        return ram ? ParameterCommand.WriteParameterRamDWord : ParameterCommand.WriteParameterRamEEpromDWord;

                    case FcDataType.Text:
                    case FcDataType.ByteString:
                        return ParameterCommand.ReadWriteText;

                    case FcDataType.TimeDifference:
                    case FcDataType.BitSequence:
                    default:
                        throw new NotImplementedException($"Datatype {parameterDescription.DataType} not implemented!");
                }
            }

            if (parameterDescription.DataType == (byte)FcDataType.Text || parameterDescription.DataType == (byte)FcDataType.ByteString)
            {
                return ParameterCommand.ReadWriteText;
            }

            return ParameterCommand.ReadParameterValue;
        }

        /// <summary>
        /// Lists the types a read may go on to format; anything not listed, including
        /// Floatingpoint, gives false.
        /// </summary>
        private bool IsSupported(byte dataType)
        {
            var fcDataType = (FcDataType)dataType;
            switch (fcDataType)
            {
                case FcDataType.Int8:
                case FcDataType.Int16:
                case FcDataType.Int32:
                case FcDataType.UInt8:
                case FcDataType.UInt16:
                case FcDataType.UInt32:
                case FcDataType.Text:
                case FcDataType.ByteString:
                case FcDataType.Timeofday:
                case FcDataType.TimeDifference:
                case FcDataType.NormValueN2:
                case FcDataType.NormValueN4:
                case FcDataType.BitSequence:
                case FcDataType.TimeofdayWithoutDate:
                case FcDataType.TimeDifferenceWithDateIndication:
                case FcDataType.TimeDifferenceWithoutDateIndication:
                    return true;

                case FcDataType.Floatingpoint: // 32-bit float
                default:
                    return false;
            }
        }

        /// <summary>
        /// Converts user text into the PWE value for a write. The invariant culture is used, so a
        /// dot is the decimal separator whatever the machine's locale.
        /// </summary>
        private uint FormatValue(IFcParameter parameterDescription, string value)
        {
            double formated = double.Parse(value, CultureInfo.InvariantCulture);

            // Indexes 1 to 6 divide, and -1 to -7 multiply, by the matching power of ten, undoing
            // the read scaling. Any other index leaves the parsed number as is. With index -2,
            // "12.5" becomes 1250.
            if (parameterDescription.ConversionIndex > 0 && parameterDescription.ConversionIndex <= 6)
            {
                formated /= Math.Pow(10, parameterDescription.ConversionIndex);
            }

            if (parameterDescription.ConversionIndex < 0 && parameterDescription.ConversionIndex >= -7)
            {
                formated *= Math.Pow(10, Math.Abs(parameterDescription.ConversionIndex));
            }

            switch ((FcDataType)parameterDescription.DataType)
            {
                // Int8, Int16 and NormValueN2 are rounded by Convert.ToInt16, with halves going to
                // even; it throws outside -32768..32767. The same bytes are then read back as
                // unsigned, so -1 is sent as 65535.
                case FcDataType.Int8:
                case FcDataType.Int16:
                case FcDataType.NormValueN2:
                    return CustomBitConverter.ToUInt16(CustomBitConverter.GetBytes(Convert.ToInt16(formated), CustomBitConverter.IsLittleEndian), 0, CustomBitConverter.IsLittleEndian);

                // Same reinterpretation at 32 bits, so -1 is sent as 4294967295.
                case FcDataType.Int32:
                case FcDataType.NormValueN4:
                    return CustomBitConverter.ToUInt32(CustomBitConverter.GetBytes(Convert.ToInt32(formated), CustomBitConverter.IsLittleEndian), 0, CustomBitConverter.IsLittleEndian);

                // Printed with 15 significant digits so binary noise drops out, e.g.
                // 114.99999999999999 prints as 115. The text is then parsed as an unsigned
                // integer, which throws for a fraction or a negative number.
                case FcDataType.UInt8:
                case FcDataType.UInt16:
                case FcDataType.UInt32:
                case FcDataType.TimeDifferenceWithoutDateIndication:
                    return Convert.ToUInt32(formated.ToString("G15", CultureInfo.InvariantCulture));

                case FcDataType.TimeDifference:
                case FcDataType.BitSequence:
                default:
                    throw new NotImplementedException($"Datatype {parameterDescription.DataType} not implemented!");

            }
        }

        /// <summary>
        /// Turns a reply into display text and RawValue bytes. Numeric types reinterpret the 32-bit
        /// Value at the type's width, scale it and print it with the invariant culture. Text types
        /// return the string unscaled. The time-of-day and date-indication types return an empty
        /// string with only the raw bytes.
        /// </summary>
        private string FormatValue(IFcParameter parameterDescription, IParameterResponseBlock value, out byte[] rawValue)
        {
            rawValue = null;
            double formated = 0;

            switch ((FcDataType)parameterDescription.DataType)
            {
                case FcDataType.Int16:
                case FcDataType.NormValueN2:
                    {
                        // The low 16 bits are read as signed, so a Value of 0x0000FFFE gives -2.
                        var parsed = CustomBitConverter.ToInt16((ushort)value.Value);
                        rawValue = CustomBitConverter.GetBytes(parsed, _isLittleEndian);
                        formated = parsed;
                        break;
                    }

                case FcDataType.Int32:
                case FcDataType.NormValueN4:
                    {
                        var parsed = CustomBitConverter.ToInt32(value.Value);
                        rawValue = CustomBitConverter.GetBytes(parsed, _isLittleEndian);
                        formated = parsed;
                        break;
                    }
                case FcDataType.UInt8:
                    {
                        // Convert throws OverflowException when Value exceeds the type's range,
                        // e.g. 300 for UInt8, and the caller reports it as OtherError.
                        byte parsed = Convert.ToByte(value.Value);
                        rawValue = CustomBitConverter.GetBytes(parsed, _isLittleEndian);
                        formated = parsed;
                        break;
                    }

                case FcDataType.UInt16:
                    {
                        var parsed = Convert.ToUInt16(value.Value);
                        rawValue = CustomBitConverter.GetBytes(parsed, _isLittleEndian);
                        formated = parsed;
                        break;
                    }

                case FcDataType.UInt32:
                    {
                        var parsed = Convert.ToUInt32(value.Value);
                        rawValue = CustomBitConverter.GetBytes(parsed, _isLittleEndian);
                        formated = parsed;
                        break;
                    }

                case FcDataType.Int8:
                    {
                        // The cast keeps only the low byte as signed, so 0xFF gives -1.
                        var parsed = Convert.ToSByte((sbyte)value.Value);
                        rawValue = CustomBitConverter.GetBytes(parsed, _isLittleEndian);
                        formated = parsed;
                        break;
                    }

                case FcDataType.Text:
                case FcDataType.ByteString:
                    {
                        rawValue = value.StringValueInBytes;
                        return value.StringValue;
                    }

                case FcDataType.BitSequence:
                    {
                        // BitSequence is shown as its plain number and still goes through the
                        // scaling below.
                        formated = Convert.ToUInt32(value.Value);
                        rawValue = CustomBitConverter.GetBytes(Convert.ToUInt32(value.Value), _isLittleEndian);
                        break;
                    }

                case FcDataType.Timeofday:
                case FcDataType.TimeofdayWithoutDate:
                case FcDataType.TimeDifferenceWithDateIndication:
                case FcDataType.TimeDifferenceWithoutDateIndication:
                    {
                        rawValue = value.StringValueInBytes;
                        return "";
                    }
                case FcDataType.Floatingpoint:
                case FcDataType.TimeDifference:
                default:
                    throw new NotImplementedException($"Datatype {parameterDescription.DataType} not implemented!");
            }

            // Reads multiply for indexes 1 to 6 and divide for -1 to -7: raw 1234 prints as 123.4
            // with index -1 and as 1234000 with index 3.
            if (parameterDescription.ConversionIndex > 0 && parameterDescription.ConversionIndex <= 6)
            {
                formated *= Math.Pow(10, parameterDescription.ConversionIndex);
            }

            if (parameterDescription.ConversionIndex < 0 && parameterDescription.ConversionIndex >= -7)
            {
                formated /= Math.Pow(10, Math.Abs(parameterDescription.ConversionIndex));
            }

            return formated.ToString(CultureInfo.InvariantCulture);
        }

    }
}
