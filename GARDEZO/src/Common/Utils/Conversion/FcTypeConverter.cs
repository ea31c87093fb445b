/*
 * Translates between object values and binary fields identified by a ushort type code, and leaves
 * the byte layout to CustomBitConverter. SetValue turns a value into bytes through the private
 * GetBinaryValue and copies them to the destination, zero-filling up to an optional field size.
 * GetValue switches on the same codes to read a value back, and uses size only for the string and
 * address codes. GetSize gives the byte width of each fixed-size code and sets the field width for
 * the hex-string GetBinaryValue. The Is* methods group codes into categories. Byte order follows
 * the isLittleEndian argument, as interpreted against CustomBitConverter.IsLittleEndian.
 */
namespace GARDEZO.Common.Utils.Conversion
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class FcTypeConverter
    {
        /// <summary>
        /// Converts value with GetBinaryValue(object) and copies all of its bytes at offset. When
        /// size exceeds that length, the gap up to offset + size is zeroed, so a 2-byte string in a
        /// 5-byte field ends in three zeros. A size at or below the length changes nothing, and
        /// longer data is never cut.
        /// </summary>
        public static void SetValue(byte[] destination, int offset, ushort typeNumber, bool isLittleEndian, object value, int size = 0)
        {
            var binaryValue = GetBinaryValue(value, typeNumber, isLittleEndian);
            Buffer.BlockCopy(binaryValue, 0, destination, offset, binaryValue.Length);

            // write null termination
            if (size > binaryValue.Length)
            {
                for (int index = offset + binaryValue.Length; index < offset + size; index++)
                {
                    destination[index] = 0x0;
                }
            }
        }

        /// <summary>
        /// Reads one value at offset according to its type code and returns it boxed. With matching
        /// flags, code 0x03 on 34 12 gives (short)4660. Any code without a case throws
        /// NotImplementedException, including 0x08, 0x32 and 0x41 to 0x43, which GetSize does size.
        /// </summary>
        public static object GetValue(byte[] data, int offset, ushort typeNumber, bool isLittleEndian, int size = 0)
        {
            switch (typeNumber)
            {
                case 0x02: // SINT
                    return CustomBitConverter.ToSByte(data, offset, isLittleEndian);

                case 0x01: // AC1R
                case 0x05: // USINT
                    return CustomBitConverter.ToByte(data, offset, isLittleEndian);

                case 0x03: // INT
                case 0x21: // UNSIGN_BIT_SHIFTED
                    return CustomBitConverter.ToInt16(data, offset, isLittleEndian);

                case 0x06: // UINT
                    return CustomBitConverter.ToUInt16(data, offset, isLittleEndian);

                case 0x04: // DINT
                case 0x22: // UNSIGN_DW_BIT_SHIFTED
                    return CustomBitConverter.ToInt32(data, offset, isLittleEndian);

                case 0x07: // UDINT
                case 0x0D: // BT_UDINT_MS
                case 0x23: // SIGN_DW_BIT_SHIFTED
                case 0x34: // BT_UDINT_STAMP
                case 0x36: // BT_REL_STAMP
                    return CustomBitConverter.ToUInt32(data, offset, isLittleEndian);
                
                case 0x09: // STRING
                    // With size 0 the string is bounded only by its terminator or the end of the
                    // array.
                    return CustomBitConverter.ToString(data, offset, size);

                // size is the number of bytes joined; 0 gives an empty string.
                case 0x0A: // IPADDRESS
                    // The bytes as SetValue writes them from "192.168.0.1", one number each.
                    return string.Join(".", CustomBitConverter.ToByteArray(data, offset, size));

                case 0x0C: // BT_UDINT_BOOL
                case 0x35: // HARDWARE_ADDR
                    // The field holds 6 bytes, copied into an 8-byte buffer so the result is
                    // below 2^48: into the first six places with little-endian order, else into
                    // the last six.
                    var bytes = new byte[8];
                    // With isLittleEndian true and IsLittleEndian at its default, 01 02 03 04 05
                    // 06 reads as 0x060504030201.
                    Buffer.BlockCopy(data, offset, bytes, isLittleEndian ? 0 : 2, 6);
                    return CustomBitConverter.ToUInt64(bytes, 0, isLittleEndian);                

                default:
                    throw new NotImplementedException(string.Format("FCDatatype {0} not implemented!", typeNumber));
            }
        }

        /// <summary>
        /// Returns the byte width of a fixed-size code, or 0 for any code not listed, which
        /// includes the variable-length 0x09 and 0x0A.
        /// </summary>
        public static int GetSize(ushort type)
        {
            switch (type)
            {
                case 0x01: // AC1R
                case 0x02: // SINT
                case 0x05: // USINT
                case 0x41: // UNSIGN_BYTE_SHIFTED_65
                    return 1;

                case 0x03: // INT
                case 0x06: // UINT
                case 0x21: // UNSIGN_BIT_SHIFTED
                case 0x42: // UNSIGN_WORD_SHIFTED_66
                    return 2;

                case 0x04: // DINT
                case 0x07: // UDINT
                case 0x08: // REAL
                case 0x0D: // BT_UDINT_MS
                case 0x22: // SIGN_DW_BIT_SHIFTED
                case 0x23: // UNSIGN_DW_BIT_SHIFTED
                case 0x34: // BT_UDINT_STAMP
                case 0x36: // BT_REL_STAMP
                case 0x43: // SIGN_DW_SHIFTED
                    return 4;

                case 0x0C: // BT_UDINT_BOOL
                case 0x32: // BT_TIMESTAMP
                case 0x35: // HARDWARE_ADDR
                    return 6;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds a field of GetSize bytes from hex text. PadLeft adds zeros up to two digits per
        /// byte but never shortens the text, so it must not have more digits than that. "1F4" for
        /// code 0x06 becomes "01F4" and is written as F4 01 when the flags match.
        /// </summary>
        public static byte[] GetBinaryValue(string hexValue, ushort typeNumber, bool isLittleEndian)
        {
            var byteSize = GetSize(typeNumber);
            var result = new byte[byteSize];
            var hexRepLength = byteSize * 2;
            hexValue = hexValue.PadLeft(hexRepLength, '0'); // ensures leading zeros are correct

            CustomBitConverter.SetBytes(result, 0, hexValue, isLittleEndian);

            return result;
        }

        /// <summary>
        /// Converts through Convert with the invariant culture, so numeric text such as "12" is
        /// accepted and values outside the target range throw OverflowException. SINT therefore
        /// rejects 200 rather than wrapping it.
        /// </summary>
        private static byte[] GetBinaryValue(object value, ushort typeNumber, bool isLittleEndian)
        {
            switch (typeNumber)
            {
                case 0x02: // SINT
                    return CustomBitConverter.GetBytes(Convert.ToSByte(value, CultureInfo.InvariantCulture), isLittleEndian);

                case 0x01: // AC1R
                case 0x05: // USINT
                    return CustomBitConverter.GetBytes(Convert.ToByte(value, CultureInfo.InvariantCulture), isLittleEndian);

                case 0x03: // INT
                case 0x21: // UNSIGN_BIT_SHIFTED
                    return CustomBitConverter.GetBytes(Convert.ToInt16(value, CultureInfo.InvariantCulture), isLittleEndian);

                case 0x06: // UINT
                    return CustomBitConverter.GetBytes(Convert.ToUInt16(value, CultureInfo.InvariantCulture), isLittleEndian);

                case 0x04: // DINT
                case 0x22: // UNSIGN_DW_BIT_SHIFTED
                    return CustomBitConverter.GetBytes(Convert.ToInt32(value, CultureInfo.InvariantCulture), isLittleEndian);

                case 0x09: // STRING
                    // Writes UTF-8 with no terminator; the size padding in SetValue supplies the
                    // zeros.
                    return CustomBitConverter.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));

                case 0x0A: // IPADDRESS
                    var ipString = value as string;
                    if (ipString != null)
                    {
                        var ipNumbers = ipString.Split(new[] { '.', ':' });
                        var ipbytes = new List<byte>();
                        foreach (var ipNumber in ipNumbers)
                        {
                            ipbytes.Add(byte.Parse(ipNumber));
                        }

                        return ipbytes.ToArray();
                    }

                    // A value that is not a string is written as its UTF-8 text, with no
                    // terminator.
                    return CustomBitConverter.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture), false);

                case 0x07: // UDINT
                case 0x23: // SIGN_DW_BIT_SHIFTED
                case 0x34: // BT_UDINT_STAMP 																
                case 0x36: // BT_REL_STAMP															
                    return CustomBitConverter.GetBytes(Convert.ToUInt32(value, CultureInfo.InvariantCulture), isLittleEndian);

                case 0x0C: // BT_UDINT_BOOL
                case 0x35: // HARDWARE_ADDR
                    // Produces 6 bytes, matching GetSize, taken from the low-order part of a ulong.
                    var wordBytes = CustomBitConverter.GetBytes(Convert.ToUInt64(value, CultureInfo.InvariantCulture), isLittleEndian);
                    // With isLittleEndian true and the default IsLittleEndian, 0x060504030201
                    // gives 01 02 03 04 05 06; the two top bytes are dropped.
                    var fieldBytes = new byte[6];
                    Buffer.BlockCopy(wordBytes, isLittleEndian ? 0 : 2, fieldBytes, 0, 6);
                    return fieldBytes;

                default:
                    throw new NotImplementedException(string.Format("FCDatatype {0} not implemented!", typeNumber));
            }
        }

        /// <summary>
        /// True for 0x0C, 0x34 and the three codes of IsTimeDifferenceType.
        /// </summary>
        public static bool IsTimeType(ushort typeNumber)
        {
            return IsTimeDifferenceType(typeNumber) || typeNumber == 0x0C || typeNumber == 0x34;
        }

        /// <summary>
        /// True only for 0x0D, 0x35 and 0x36.
        /// </summary>
        public static bool IsTimeDifferenceType(ushort typeNumber)
        {
            return typeNumber == 0x35 || typeNumber == 0x0D || typeNumber == 0x36;
        }

        public static bool IsStringType(ushort typeNumber)
        {
            // True only for 0x09 and 0x0A, the two codes GetSize gives width 0.
            return typeNumber == 0x0A || typeNumber == 0x09;
        }

        public static bool IsNumeric(ushort typeNumber)
        {
            // True for 0x01 to 0x08, 0x21 to 0x22 and 0x41 to 0x43; 0x00, 0x23 and every other
            // code give false.
            if ((typeNumber > 0x00 && typeNumber <= 0x08) || (typeNumber >= 0x21 && typeNumber <= 0x22) || (typeNumber >= 0x41 && typeNumber <= 0x43))
            {
                return true;
            }

            return false;
        }
    }
}
