/*
 * Converts between .NET values and byte arrays in a byte order the caller chooses, as an extension
 * of BitConverter. Each order-aware method compares its isLittleEndian argument with the static
 * IsLittleEndian flag, which starts as true. The integer and fixed-point methods place the
 * low-order byte first when the two match, and the float and double methods reverse BitConverter's
 * host-order bytes when the two differ. GetBytes methods allocate an array of the exact width and
 * fill it through the matching SetBytes, which writes in place; To* methods read back from an
 * offset. The object-based To* methods and ToType reinterpret an unsigned value as the signed type
 * of the same width by writing and reading it with the same flag, so the layout cancels out.
 * IsLittleEndian is static and settable, so changing it affects every later call.
 */
namespace GARDEZO.Common.Utils.Conversion
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Extension @BitConverter
    /// </summary>
    public static class CustomBitConverter
    {
        /// <summary>
        /// Sets the reference order that every isLittleEndian argument is compared with; it runs
        /// once, before the class is first used.
        /// </summary>
        static CustomBitConverter()
        {
            IsLittleEndian = true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether is little endian.
        /// </summary>
        public static bool IsLittleEndian { get; set; }

        /// <summary>
        /// Converts value to T's numeric type using the invariant culture and returns the result
        /// boxed. For signed targets it first tries a plain parse of value.ToString(). When that
        /// fails, as with "200" for sbyte, it converts to the unsigned type of the same width and
        /// keeps the bits. So "200" gives -56, and "4294967295" for int gives -1. Any T not listed,
        /// including float and string, gets value back unchanged.
        /// </summary>
        public static object ToType<T>(object value)
        {
            if (typeof(T) == typeof(byte))
            {
                return Convert.ToByte(value, CultureInfo.InvariantCulture);
            }

            if (typeof(T) == typeof(sbyte))
            {
                // Trace for "200": the parse fails, Convert.ToByte gives 200 (0xC8), and
                // ToSByte(object) returns -56. Text that is out of range for the unsigned type as
                // well, such as "300", throws OverflowException from Convert.
                return sbyte.TryParse(value.ToString(), out sbyte newValue)
                           ? newValue
                           : ToSByte(Convert.ToByte(value, CultureInfo.InvariantCulture));
            }

            if (typeof(T) == typeof(ushort))
            {
                return Convert.ToUInt16(value, CultureInfo.InvariantCulture);
            }

            if (typeof(T) == typeof(short))
            {
                return short.TryParse(value.ToString(), out short newValue)
                           ? newValue
                           : ToInt16(Convert.ToUInt16(value, CultureInfo.InvariantCulture));
            }

            if (typeof(T) == typeof(uint))
            {
                return Convert.ToUInt32(value, CultureInfo.InvariantCulture);
            }

            if (typeof(T) == typeof(int))
            {
                // For "4294967295" the int parse fails, Convert.ToUInt32 gives 0xFFFFFFFF, and
                // ToInt32(object) returns -1. Negative text such as "-5" parses directly.
                return int.TryParse(value.ToString(), out int newValue)
                           ? newValue
                           : ToInt32(Convert.ToUInt32(value, CultureInfo.InvariantCulture));
            }

            if (typeof(T) == typeof(ulong))
            {
                return Convert.ToUInt64(value, CultureInfo.InvariantCulture);
            }

            if (typeof(T) == typeof(long))
            {
                return long.TryParse(value.ToString(), out long newValue)
                           ? newValue
                           : ToInt64(Convert.ToUInt64(value, CultureInfo.InvariantCulture));
            }

            if (typeof(T) == typeof(double))
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            if (typeof(T) == typeof(decimal))
            {
                return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }

            // Types with no branch above pass through with no conversion or range check.
            return value;
        }

        #region BitConverter methods extension for @int8 (uint8)

        /// <summary>
        /// Accepts only a boxed sbyte or byte. A byte keeps its bits, so 255 becomes -1 and 128
        /// becomes -128. Any other boxed type throws ArgumentException, even an int that is in
        /// range.
        /// </summary>
        public static sbyte ToSByte(object value)
        {
            if (value is sbyte)
            {
                return (sbyte) value;
            }

            if (value is byte)
            {
                // Goes through a one-byte buffer, where byte order cannot change anything.
                return ToSByte(GetBytes((byte) value, true), 0, true);
            }

            throw new ArgumentException(string.Format("Invalid ToSByte conversion, with value type {0}.", value.GetType()));
        }

        /// <param name="array">
        /// An array of bytes. </param>
        /// <param name="startIndex">
        /// The starting position within @value. </param>
        /// <param name="isLittleEndian">
        /// The is little endian. </param>
        public static sbyte ToSByte(byte[] array, int startIndex, bool isLittleEndian)
        {
            // A single byte has no order, so only the cast matters: 0x80 to 0xFF map to -128
            // through -1.
            return (sbyte) array[startIndex];
        }

        public static void SetBytes(this byte[] array, int startIndex, sbyte value, bool isLittleEndian)
        {
            // Stores the two's-complement bits, so -1 is written as 0xFF.
            array[startIndex] = (byte) value;
        }

        public static byte[] GetBytes(sbyte value, bool isLittleEndian)
        {
            var result = new byte[1];
            // The GetBytes wrappers all follow this pattern: a new zeroed array of the type's
            // width, filled by the matching SetBytes from index 0.
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }

        /// <param name="array">
        /// An array of bytes. </param>
        /// <param name="startIndex">
        /// The starting position within @value. </param>
        /// <param name="isLittleEndian">
        /// The is little endian. </param>
        public static byte ToByte(this byte[] array, int startIndex, bool isLittleEndian)
        {
            return array[startIndex];
        }

        public static void SetBytes(this byte[] array, int startIndex, byte value, bool isLittleEndian)
        {
            array[startIndex] = value;
        }

        public static byte[] GetBytes(byte value, bool isLittleEndian)
        {
            var result = new byte[1];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }
        #endregion

        #region BitConverter methods extension for @int16 (uint16)

        /// <summary>
        /// Accepts a boxed integer of at most 16 bits. sbyte and byte go through ToSByte first, so
        /// byte 200 gives -56 rather than 200. A ushort keeps its bits, so 65535 gives -1. Other
        /// types throw ArgumentException.
        /// </summary>
        public static short ToInt16(object value)
        {
            if (value is short)
            {
                return (short) value;
            }

            if (value is sbyte || value is byte)
            {
                return ToSByte(value);
            }

            if (value is ushort)
            {
                // Writes and reads with the same flag, so the byte layout cancels out whatever
                // IsLittleEndian holds.
                return ToInt16(GetBytes((ushort) value, true), 0, true);
            }

            throw new ArgumentException(string.Format("Invalid ToInt16 conversion, with value type {0}.", value.GetType()));
        }

        /// <summary>
        /// Reads two bytes at startIndex. When isLittleEndian equals IsLittleEndian the first byte
        /// is the low byte, so 34 12 gives 0x1234 = 4660. Otherwise the first byte is the high
        /// byte, and the same bytes give 0x3412.
        /// </summary>
        public static short ToInt16(byte[] array, int startIndex, bool isLittleEndian)
        {
            short result;
            if (isLittleEndian == IsLittleEndian)
            {
                result = array[startIndex];
                // The cast wraps the shifted high byte into the sign bit. For FF FF this is 255 +
                // (short)0xFF00 = 255 - 256 = -1.
                result += (short) (array[startIndex + 1] << 8);
            }
            else
            {
                result = array[startIndex + 1];
                result += (short) (array[startIndex] << 8);
            }

            return result;
        }

        /// <summary>
        /// Mirrors ToInt16(byte[]). The (byte) casts keep only the low 8 bits of each shift, so -2
        /// is written as FE FF in low-first order.
        /// </summary>
        public static void SetBytes(this byte[] array, int startIndex, short value, bool isLittleEndian)
        {
            if (isLittleEndian == IsLittleEndian)
            {
                array[startIndex] = (byte) (value);
                array[startIndex + 1] = (byte) (value >> 8);
            }
            else
            {
                array[startIndex + 1] = (byte) (value);
                array[startIndex] = (byte) (value >> 8);
            }
        }

        public static byte[] GetBytes(short value, bool isLittleEndian)
        {
            var result = new byte[2];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }

        /// <summary>
        /// Same layout as ToInt16(byte[]) but unsigned: FF FF reads as 65535.
        /// </summary>
        public static ushort ToUInt16(this byte[] array, int startIndex, bool isLittleEndian)
        {
            ushort result;
            if (isLittleEndian == IsLittleEndian)
            {
                result = array[startIndex];
                result += (ushort) (array[startIndex + 1] << 8);
            }
            else
            {
                result = array[startIndex + 1];
                result += (ushort) (array[startIndex] << 8);
            }

            return result;
        }

        public static void SetBytes(this byte[] array, int startIndex, ushort value, bool isLittleEndian)
        {
            if (isLittleEndian == IsLittleEndian)
            {
                array[startIndex] = (byte) (value);
                array[startIndex + 1] = (byte) (value >> 8);
            }
            else
            {
                array[startIndex + 1] = (byte) (value);
                array[startIndex] = (byte) (value >> 8);
            }
        }

        public static byte[] GetBytes(ushort value, bool isLittleEndian)
        {
            var result = new byte[2];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }
        #endregion

        #region BitConverter methods extension for @int32 (uint32)

        /// <summary>
        /// Returns an int unchanged. Narrower integers go through ToInt16(object) and inherit its
        /// reinterpretation, so ushort 65535 and byte 255 both give -1. A uint keeps its bits.
        /// Float and double are rounded by Convert.ToInt32 to the nearest integer, with halves
        /// going to even, and throw OverflowException outside the int range. Other types, including
        /// long, throw ArgumentException.
        /// </summary>
        public static int ToInt32(object value)
        {
            if (value is int)
            {
                return (int) value;
            }

            if (value is short || value is ushort || value is sbyte || value is byte)
            {
                return ToInt16(value);
            }

            if (value is uint)
            {
                return ToInt32(GetBytes((uint) value, true), 0, true);
            }

            if (value is float || value is double)
            {
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }

            throw new ArgumentException(string.Format("Invalid ToInt32 conversion, with value type {0}.", value.GetType()));
        }

        /// <summary>
        /// Reads four bytes, low byte first when the flags match. A byte of 0x80 or above shifted
        /// by 24 sets the int sign bit, so 00 00 00 80 gives int.MinValue and FF FF FF FF gives -1.
        /// The additions never carry, because each byte lands in its own 8 bits.
        /// </summary>
        public static int ToInt32(this byte[] array, int startIndex, bool isLittleEndian)
        {
            int result;
            if (isLittleEndian == IsLittleEndian)
            {
                result = array[startIndex];
                result += array[startIndex + 1] << 8;
                result += array[startIndex + 2] << 16;
                result += array[startIndex + 3] << 24;
            }
            else
            {
                result = array[startIndex + 3];
                result += array[startIndex + 2] << 8;
                result += array[startIndex + 1] << 16;
                result += array[startIndex] << 24;
            }

            return result;
        }

        /// <summary>
        /// Each (byte) cast keeps bits 0 to 7 of the shifted value. For example, 0x12345678 is
        /// written as 78 56 34 12 low-first and as 12 34 56 78 high-first.
        /// </summary>
        public static void SetBytes(this byte[] array, int startIndex, int value, bool isLittleEndian)
        {
            if (isLittleEndian == IsLittleEndian)
            {
                array[startIndex] = (byte) (value);
                array[startIndex + 1] = (byte) (value >> 8);
                array[startIndex + 2] = (byte) (value >> 16);
                array[startIndex + 3] = (byte) (value >> 24);
            }
            else
            {
                array[startIndex + 3] = (byte) (value);
                array[startIndex + 2] = (byte) (value >> 8);
                array[startIndex + 1] = (byte) (value >> 16);
                array[startIndex] = (byte) (value >> 24);
            }
        }

        public static byte[] GetBytes(int value, bool isLittleEndian)
        {
            var result = new byte[4];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }

        /// <summary>
        /// Casts each byte to uint before shifting so the result stays unsigned: FF FF FF FF reads
        /// as 4294967295.
        /// </summary>
        public static uint ToUInt32(byte[] array, int startIndex, bool isLittleEndian)
        {
            uint result;
            if (isLittleEndian == IsLittleEndian)
            {
                result = array[startIndex];
                result += (uint) array[startIndex + 1] << 8;
                result += (uint) array[startIndex + 2] << 16;
                result += (uint) array[startIndex + 3] << 24;
            }
            else
            {
                result = array[startIndex + 3];
                result += (uint) array[startIndex + 2] << 8;
                result += (uint) array[startIndex + 1] << 16;
                result += (uint) array[startIndex] << 24;
            }

            return result;
        }

        public static void SetBytes(this byte[] array, int startIndex, uint value, bool isLittleEndian)
        {
            if (isLittleEndian == IsLittleEndian)
            {
                array[startIndex] = (byte) (value);
                array[startIndex + 1] = (byte) (value >> 8);
                array[startIndex + 2] = (byte) (value >> 16);
                array[startIndex + 3] = (byte) (value >> 24);
            }
            else
            {
                array[startIndex + 3] = (byte) (value);
                array[startIndex + 2] = (byte) (value >> 8);
                array[startIndex + 1] = (byte) (value >> 16);
                array[startIndex] = (byte) (value >> 24);
            }
        }

        public static byte[] GetBytes(uint value, bool isLittleEndian)
        {
            var result = new byte[4];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }
        #endregion

        #region BitConverter methods extension for @int64 (uint64)

        /// <summary>
        /// Returns a long unchanged. Any 32-bit or narrower integer goes through ToInt32(object),
        /// so uint 4294967295 gives -1, not 4294967295. A ulong keeps its bits, so ulong.MaxValue
        /// gives -1. Float, double and decimal throw ArgumentException here, even though
        /// ToInt32(object) takes float and double.
        /// </summary>
        public static long ToInt64(object value)
        {
            if (value is long)
            {
                return (long) value;
            }

            if (value is int || value is uint || value is short || value is ushort || value is sbyte || value is byte)
            {
                return ToInt32(value);
            }

            if (value is ulong)
            {
                return ToInt64(GetBytes((ulong) value, true), 0, true);
            }

            throw new ArgumentException(string.Format("Invalid ToInt64 conversion, with value type {0}.", value.GetType()));
        }

        /// <summary>
        /// Reads eight bytes, low byte first when the flags match and high byte first otherwise.
        /// With matching flags, 01 00 00 00 00 00 00 80 gives long.MinValue + 1.
        /// </summary>
        public static long ToInt64(byte[] array, int startIndex, bool isLittleEndian)
        {
            long result;
            if (isLittleEndian == IsLittleEndian)
            {
                // Each later byte is cast to long before shifting. On int, a byte of 0x80 or above
                // shifted by 24 would turn negative and sign-extend into the upper half, and shift
                // counts of 32 or more would be taken modulo 32.
                result = array[startIndex];
                result += (long) array[startIndex + 1] << 8;
                result += (long) array[startIndex + 2] << 16;
                result += (long) array[startIndex + 3] << 24;
                result += (long) array[startIndex + 4] << 32;
                result += (long) array[startIndex + 5] << 40;
                result += (long) array[startIndex + 6] << 48;
                result += (long) array[startIndex + 7] << 56;
            }
            else
            {
                result = array[startIndex + 7];
                result += (long) array[startIndex + 6] << 8;
                result += (long) array[startIndex + 5] << 16;
                result += (long) array[startIndex + 4] << 24;
                result += (long) array[startIndex + 3] << 32;
                result += (long) array[startIndex + 2] << 40;
                result += (long) array[startIndex + 1] << 48;
                result += (long) array[startIndex] << 56;
            }

            return result;
        }

        /// <summary>
        /// Mirrors ToInt64(byte[]). The shifts are arithmetic, so a negative value puts 0xFF in its
        /// top byte; -1 writes eight 0xFF bytes.
        /// </summary>
        public static void SetBytes(this byte[] array, int startIndex, long value, bool isLittleEndian)
        {
            if (isLittleEndian == IsLittleEndian)
            {
                array[startIndex] = (byte) (value);
                array[startIndex + 1] = (byte) (value >> 8);
                array[startIndex + 2] = (byte) (value >> 16);
                array[startIndex + 3] = (byte) (value >> 24);
                array[startIndex + 4] = (byte) (value >> 32);
                array[startIndex + 5] = (byte) (value >> 40);
                array[startIndex + 6] = (byte) (value >> 48);
                array[startIndex + 7] = (byte) (value >> 56);
            }
            else
            {
                array[startIndex + 7] = (byte) (value);
                array[startIndex + 6] = (byte) (value >> 8);
                array[startIndex + 5] = (byte) (value >> 16);
                array[startIndex + 4] = (byte) (value >> 24);
                array[startIndex + 3] = (byte) (value >> 32);
                array[startIndex + 2] = (byte) (value >> 40);
                array[startIndex + 1] = (byte) (value >> 48);
                array[startIndex] = (byte) (value >> 56);
            }
        }

        public static byte[] GetBytes(long value, bool isLittleEndian)
        {
            var result = new byte[8];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }

        /// <summary>
        /// Same byte placement as ToInt64(byte[]), with ulong casts so the result is unsigned.
        /// </summary>
        public static ulong ToUInt64(byte[] array, int startIndex, bool isLittleEndian)
        {
            ulong result;
            if (isLittleEndian == IsLittleEndian)
            {
                result = array[startIndex];
                result += (ulong) array[startIndex + 1] << 8;
                result += (ulong) array[startIndex + 2] << 16;
                result += (ulong) array[startIndex + 3] << 24;
                result += (ulong) array[startIndex + 4] << 32;
                result += (ulong) array[startIndex + 5] << 40;
                result += (ulong) array[startIndex + 6] << 48;
                result += (ulong) array[startIndex + 7] << 56;
            }
            else
            {
                result = array[startIndex + 7];
                result += (ulong) array[startIndex + 6] << 8;
                result += (ulong) array[startIndex + 5] << 16;
                result += (ulong) array[startIndex + 4] << 24;
                result += (ulong) array[startIndex + 3] << 32;
                result += (ulong) array[startIndex + 2] << 40;
                result += (ulong) array[startIndex + 1] << 48;
                result += (ulong) array[startIndex] << 56;
            }

            return result;
        }

        public static void SetBytes(this byte[] array, int startIndex, ulong value, bool isLittleEndian)
        {
            if (isLittleEndian == IsLittleEndian)
            {
                array[startIndex] = (byte) (value);
                array[startIndex + 1] = (byte) (value >> 8);
                array[startIndex + 2] = (byte) (value >> 16);
                array[startIndex + 3] = (byte) (value >> 24);
                array[startIndex + 4] = (byte) (value >> 32);
                array[startIndex + 5] = (byte) (value >> 40);
                array[startIndex + 6] = (byte) (value >> 48);
                array[startIndex + 7] = (byte) (value >> 56);
            }
            else
            {
                array[startIndex + 7] = (byte) (value);
                array[startIndex + 6] = (byte) (value >> 8);
                array[startIndex + 5] = (byte) (value >> 16);
                array[startIndex + 4] = (byte) (value >> 24);
                array[startIndex + 3] = (byte) (value >> 32);
                array[startIndex + 2] = (byte) (value >> 40);
                array[startIndex + 1] = (byte) (value >> 48);
                array[startIndex] = (byte) (value >> 56);
            }
        }

        public static byte[] GetBytes(ulong value, bool isLittleEndian)
        {
            var result = new byte[8];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }

        #endregion

        /// <summary>
        /// Reads a 4-byte signed fixed-point value with four decimal places. It builds the raw int
        /// the same way as ToInt32(byte[]), divides it by 10000 in decimal, then converts to
        /// double. Raw 12345 gives 1.2345 and raw -1 gives -0.0001. The range is -214748.3648 to
        /// 214748.3647.
        /// </summary>
        public static double ToReal4(byte[] array, int startIndex, bool isLittleEndian)
        {
            int result;
            if (isLittleEndian == IsLittleEndian)
            {
                result = array[startIndex];
                result += array[startIndex + 1] << 8;
                result += array[startIndex + 2] << 16;
                result += array[startIndex + 3] << 24;
            }
            else
            {
                result = array[startIndex + 3];
                result += array[startIndex + 2] << 8;
                result += array[startIndex + 1] << 16;
                result += array[startIndex] << 24;
            }

            // Dividing in decimal keeps the quotient exact until the single conversion to double.
            return Convert.ToDouble(decimal.Divide(result, 10000), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The inverse of ToReal4: it scales value by 10000 and stores the nearest int in the same
        /// four-byte layout. So 1.5 becomes 15000, written as 98 3A 00 00 low-first. The trailing
        /// bool selects this overload rather than the 8-byte IEEE SetBytes(double).
        /// </summary>
        public static void SetBytes(this byte[] array, int startIndex, double value, bool isLittleEndian, bool isReal4)
        {
            // Convert.ToInt32(decimal) rounds halves to even, so 0.00005 is stored as 0. The
            // (decimal) cast throws OverflowException for NaN and infinities, and a scaled value
            // outside the int range throws as well.
            var result = Convert.ToInt32(decimal.Multiply((decimal)value, 10000), CultureInfo.InvariantCulture);

            if (isLittleEndian == IsLittleEndian)
            {
                array[startIndex] = (byte)(result);
                array[startIndex + 1] = (byte)(result >> 8);
                array[startIndex + 2] = (byte)(result >> 16);
                array[startIndex + 3] = (byte)(result >> 24);
            }
            else
            {
                array[startIndex + 3] = (byte)(result);
                array[startIndex + 2] = (byte)(result >> 8);
                array[startIndex + 1] = (byte)(result >> 16);
                array[startIndex] = (byte)(result >> 24);
            }
        }

        /// <summary>
        /// Allocates the 4-byte fixed-point field. By contrast, GetBytes(double, bool) returns 8
        /// IEEE bytes.
        /// </summary>
        public static byte[] GetBytes(double value, bool isLittleEndian, bool isReal4)
        {
            var result = new byte[4];
            SetBytes(result, 0, value, isLittleEndian, isReal4);
            return result;
        }

        #region string (also non-unicode FW-115)
         
        /// <summary>
        /// Decodes a zero-terminated UTF-8 string that starts at startIndex. endIndex is a byte
        /// count, not an index: it counts bytes up to the first 0x00 or the end of the array, then
        /// is capped at maxSize when maxSize is non-zero. For 41 42 00 43 read from index 0 the
        /// result is "AB". With no terminator and maxSize 0, the rest of the array is decoded.
        /// </summary>
        public static string ToString(byte[] array, int startIndex = 0, int maxSize = 0)
        {
            var endIndex = 0;
            // The scan runs to the terminator even when maxSize is set; the cap is applied
            // afterwards.
            for (int index = startIndex; index < array.Length; index++)
            {
                if (array[index] == 0x0)
                {
                    break;
                }
                else
                {
                    endIndex++;
                }
            }

            // The cap counts bytes, so it can split a multi-byte UTF-8 character, which the
            // decoder then turns into a replacement character.
            if (maxSize != 0 && endIndex > maxSize)
            {
                endIndex = maxSize;
            }

            // we not implement an parameter which specify non/utf8
            return Encoding.UTF8.GetString(array, startIndex, endIndex);
        }

        /// <summary>
        /// Writes value as UTF-8, with no terminator, into a field of size bytes. With size 0 every
        /// byte is written and nothing is padded. A shorter text is zero-padded up to size, and a
        /// longer one is cut at size bytes. "AB" with size 4 becomes 41 42 00 00.
        /// </summary>
        public static void SetBytes(this byte[] array, int startIndex, string value, int size = 0, bool addNullTermination = false)
        {
            var valueBytes = GetBytes(value);
            var byteLength = valueBytes.Length;

            // size greater implicitly move to next field
            if (size > 0 && size < valueBytes.Length)
            {
                byteLength = size;
            }

            // write value bytes
            for (int index = 0; index < byteLength; index++)
            {
                array[startIndex + index] = valueBytes[index];
            }

            // write zeros to size
            if (byteLength >= size)
            {
                // nullTermination
                if (addNullTermination)
                {
                    // Overwrites the last byte of the field, so "ABCDE" with size 4 is stored as
                    // 41 42 43 00. A text shorter than size is already terminated by the padding
                    // in the else branch.
                    array[startIndex + size - 1] = 0x0;
                }

                return;
            }
            else
            {
                // init bytes with 0x0 because there was no more default init for byte[] (Binder got stupid)
                for (int index = byteLength; index < size; index++)
                {
                    array[startIndex + index] = 0x0;
                }
            }
        }

        /// <summary>
        /// Encodes value as UTF-8. With addNullTermination the array is one byte longer, and that
        /// last byte keeps the zero a new array starts with. "AB" gives 41 42, or 41 42 00 with the
        /// terminator.
        /// </summary>
        public static byte[] GetBytes(string value, bool addNullTermination = false)
        {
            // we not implement an parameter which specify non/utf8
            var rawBytes = Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));

            if (!addNullTermination)
            {
                return rawBytes;
            }

            var result = new byte[rawBytes.Length + 1];
            Buffer.BlockCopy(rawBytes, 0, result, 0, rawBytes.Length);
            return result;
        }

        /// <summary>
        /// Set a string, which containing a hexadecimal value serves as bytes source.
        /// Sample: 17332E34 -> (17), (33), (2E), (34)
        /// </summary>
        /// <param name="array">
        /// The array which hold the bytes. </param>
        /// <param name="startIndex">
        /// The index where to put the bytes. </param>
        /// <param name="hexValue">
        /// The hex value. </param>
        /// <param name="isLittleEndian">
        /// The is little endian. </param>
        public static void SetBytes(this byte[] array, int startIndex, string hexValue, bool isLittleEndian)
        {
            // Parses the hex digits in pairs in text order, so the first pair becomes the first
            // byte. The text needs an even number of digits, because Substring reads two
            // characters per step.
            Func<string, byte[]> parser = hexValueString =>
            {
                var bytes = new byte[hexValueString.Length / 2];
                for (var i = 0; i < hexValueString.Length; i = i + 2)
                {
                    bytes[i / 2] = Convert.ToByte(hexValueString.Substring(i, 2), 16);
                }

                return bytes;
            };
            var bytesInput = parser(hexValue);

            // When the flags match, the bytes are reversed to put the low-order byte first, so
            // "17332E34" is written as 34 2E 33 17. Otherwise they are written in text order.
            if (isLittleEndian == IsLittleEndian)
            {
                Array.Reverse(bytesInput);
            }

            // Uses the byte[] overload with no size, so exactly the parsed bytes are written and
            // no padding is added.
            SetBytes(array, startIndex, bytesInput, 0);
        }

        #endregion

        #region double
        
        /// <summary>
        /// Copies 8 bytes into a new buffer, reverses them when isLittleEndian differs from
        /// IsLittleEndian, and lets BitConverter decode them in the host's order. Here
        /// IsLittleEndian acts as the host order: when it matches the host, isLittleEndian true
        /// reads the low byte first.
        /// </summary>
        public static double ToDouble(byte[] array, int startIndex, bool isLittleEndian)
        {
            var bytesInput = new byte[8];
            // The copy leaves the caller's array untouched by the reverse. It throws
            // ArgumentException when fewer than 8 bytes remain after startIndex.
            Buffer.BlockCopy(array, startIndex, bytesInput, 0, bytesInput.Length);
            if (isLittleEndian != IsLittleEndian)
            {
                Array.Reverse(bytesInput);
            }

            return BitConverter.ToDouble(bytesInput, 0);
        }

        public static void SetBytes(this byte[] array, int startIndex, double value, bool isLittleEndian)
        {
            var bytes = BitConverter.GetBytes(value);
            if (isLittleEndian != IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            Buffer.BlockCopy(bytes, 0, array, startIndex, bytes.Length);
        }

        /// <summary>
        /// Returns the 8-byte IEEE form. The overload with an extra bool returns the 4-byte
        /// fixed-point form instead.
        /// </summary>
        public static byte[] GetBytes(double value, bool isLittleEndian)
        {
            var result = new byte[8];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }

        #endregion

        #region single

        public static float ToSingle(byte[] array, int startIndex, bool isLittleEndian)
        {
            var bytesInput = new byte[4];
            Buffer.BlockCopy(array, startIndex, bytesInput, 0, bytesInput.Length);

            if (isLittleEndian != IsLittleEndian)
            {
                Array.Reverse(bytesInput);
            }

            return BitConverter.ToSingle(bytesInput, 0);
        }

        /// <summary>
        /// Reverses on the same rule as ToSingle, so a value written and read with the same flag
        /// comes back bit for bit.
        /// </summary>
        public static void SetBytes(this byte[] array, int startIndex, float value, bool isLittleEndian)
        {
            var bytes = BitConverter.GetBytes(value);
            if (isLittleEndian != IsLittleEndian)
            {
                Array.Reverse(bytes);
            }

            Buffer.BlockCopy(bytes, 0, array, startIndex, bytes.Length);
        }

        public static byte[] GetBytes(float value, bool isLittleEndian)
        {
            var result = new byte[4];
            SetBytes(result, 0, value, isLittleEndian);
            return result;
        }

        #endregion

        #region byte[]
        /// <param name="array">
        /// The destination byte Array. </param>
        /// <param name="startIndex">
        /// The start Index within destination byte Array. </param>
        /// <param name="value">
        /// The plain byte values. </param>
        /// <param name="valueOffset">
        /// The start Index within the value Array. </param>
        /// <param name="size">
        /// The num of bytes(may also null terminated) </param>
        public static void SetBytes(this byte[] array, int startIndex, byte[] value, int valueOffset = 0, int size = 0)
        {
            // Copies value, starting at valueOffset, into array at startIndex. The copy is limited
            // to size bytes when size is non-zero, and the rest of a size-byte field is
            // zero-filled. Value 01 02 03 with valueOffset 1 and size 4 writes 02 03 00 00; size 1
            // writes just 02; size 0 writes 02 03.
            int valueByteLength = value.Length - valueOffset;

            // size greater implicitly move to next field
            if (size > 0 && size < valueByteLength)
            {
                valueByteLength = size;
            }

            // write value bytes
            for (int index = 0; index < valueByteLength; index++)
            {
                array[startIndex + index] = value[valueOffset + index];
            }

            // write zeros to size
            if (valueByteLength < size)
            {
                // init bytes with 0x0 because there was no more default init for byte[] (Binder got stupid)
                for (int index = valueByteLength; index < size; index++)
                {
                    array[startIndex + index] = 0x0;
                }
            }
        }

        /// <summary>
        /// Returns a new array holding size bytes from startIndex. Size 0 gives an empty array, and
        /// a range past the end throws ArgumentException from Buffer.BlockCopy.
        /// </summary>
        public static byte[] ToByteArray(this byte[] array, int startIndex, int size)
        {
            var result = new byte[size];
            Buffer.BlockCopy(array, startIndex, result, 0, size);

            return result;
        }

        /// <summary>
        /// Concatenates the arrays in argument order. One pass sums the lengths so the result is
        /// allocated once, and a second pass copies each array at the running offset. [1,2] and [3]
        /// give [1,2,3]; no arguments give an empty array.
        /// </summary>
        public static byte[] Combine(params byte[][] arrays)
        {
            var sizeSum = 0;
            foreach (var arrayEntry in arrays)
            {
                sizeSum = sizeSum + arrayEntry.Length;
            }

            var result = new byte[sizeSum];
            var startIndex = 0;
            foreach (var arrayEntry in arrays)
            {
                Buffer.BlockCopy(arrayEntry, 0, result, startIndex, arrayEntry.Length);
                startIndex += arrayEntry.Length;
            }

            return result;
        }
        #endregion
    }
}
