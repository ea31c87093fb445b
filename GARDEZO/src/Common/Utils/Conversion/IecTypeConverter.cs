using System;
using GARDEZO.Core.Variable;

namespace GARDEZO.Common.Utils.Conversion
{
	/// <summary>
	/// Class helps convert values between IEC61131-3 data types and structures and .NET data tyoes and structures.
	/// </summary>
	public static class IecTypeConverter
	{
		/// <summary>
		/// Upper bound for the 253 string code: GetIecSize reports this many bytes, and SetValue
		/// caps its padded size at the same number.
		/// </summary>
		private const int String251MaxSize = 251;

		/// <summary>
		/// Represents IEC data type.
		/// </summary>
		private class IecType
		{
			/// <summary>
			/// Creates new instance of <see cref="IecType"/> class.
			/// </summary>
			/// <param name="typeNumber">IEC data type</param>
			/// <param name="name">IEC data type name</param>
			/// <param name="size">size in bytes</param>
			/// <param name="min">minimum value</param>
			/// <param name="max">maximum value</param>
			public IecType(IecDataType typeNumber, string name, int size, double min, double max)
			{
				TypeNumber = typeNumber;
				Name = name;
				SizeInBytes = size;
				Min = min;
				Max = max;
			}

			/// <summary>
			/// Gets or sets the IEC data type name.
			/// </summary>
			public string Name { get; set; }

			/// <summary>
			/// Gets or sets the IEC data type number.
			/// </summary>
			public IecDataType TypeNumber { get; set; }

			/// <summary>
			/// Gets or sets the size in bytes.
			/// </summary>
			public int SizeInBytes { get; set; }

			/// <summary>
			/// Gets or sets the minimum value.
			/// </summary>
			public double Min { get; set; }

			/// <summary>
			/// Gets or sets the maximum value.
			/// </summary>
			public double Max { get; set; }
		}

		/// <summary>
		/// IEC data types description.
		/// </summary>
		private static readonly IecType[] _types = new IecType[22];

		/// <summary>
		/// The table is searched by TypeNumber in FindType and GetDataTypeNumber, but
		/// GetDataTypeName indexes it by number minus one, so each slot's position must match its
		/// enum number for that lookup to hold.
		/// </summary>
		static IecTypeConverter()
		{
			_types[0] = new IecType(IecDataType.Bool, "BOOL", 1, 0, 1);
			_types[1] = new IecType(IecDataType.SInt8, "SINT", 1, SByte.MinValue, SByte.MaxValue);
			_types[2] = new IecType(IecDataType.Int16, "INT", 2, Int16.MinValue, Int16.MaxValue);
			_types[3] = new IecType(IecDataType.DInt32, "DINT", 4, Int32.MinValue, Int32.MaxValue);
			_types[4] = new IecType(IecDataType.LInt64, "LINT", 8, Int64.MinValue, Int64.MaxValue);
			_types[5] = new IecType(IecDataType.USInt8, "USINT", 1, 0, Byte.MaxValue);
			_types[6] = new IecType(IecDataType.UInt16, "UINT", 2, 0, UInt16.MaxValue);
			_types[7] = new IecType(IecDataType.UDInt32, "UDINT", 4, 0, UInt32.MaxValue);
			_types[8] = new IecType(IecDataType.ULInt64, "ULINT", 8, 0, UInt64.MaxValue);
			_types[9] = new IecType(IecDataType.Real4, "REAL", 4, -214748.3648, 214748.3647);
			_types[10] = new IecType(IecDataType.LReal4, "LREAL", 8, Double.MinValue, Double.MaxValue);
			_types[11] = new IecType(IecDataType.Time, "TIME", 4, -214748.3648, 214748.3647);
			// Date, time of day and date-and-time are stored as two 64-bit halves, so 128 bits
			// make 16 bytes.
			_types[12] = new IecType(IecDataType.Date, "DATE", (64 + 64) / 8, 0, UInt64.MaxValue);
			_types[13] = new IecType(IecDataType.TimeOfDay, "TIME_OF_DAY", (64 + 64) / 8, 0, UInt64.MaxValue);
			_types[14] = new IecType(IecDataType.DateAndTime, "DATE_AND_TIME", (64 + 64) / 8, 0, UInt64.MaxValue);
			// STRING has no fixed size here; string sizes come from the 801..899 and 253 codes
			// instead.
			_types[15] = new IecType(IecDataType.String, "STRING", 0, 0, 0);
			_types[16] = new IecType(IecDataType.Byte8, "BYTE", 1, 0, 255);
			_types[17] = new IecType(IecDataType.Word16, "WORD", 2, 0, UInt16.MaxValue);
			_types[18] = new IecType(IecDataType.DWord32, "DWORD", 4, 0, UInt32.MaxValue);
			_types[19] = new IecType(IecDataType.LWord64, "LWORD", 8, 0, UInt64.MaxValue);

			//Jen proto, aby nemohl IecDataType nabyt hodnotu mimo pole indexu
			_types[20] = new IecType(IecDataType.Unknown, "", 0, 0, 0);

			// GetValue and GetBinaryValue handle Float as a .NET Single, which is 4 bytes.
			_types[21] = new IecType(IecDataType.Float, "FLOAT", 4, 0, UInt64.MaxValue);
		}

		/// <summary>
		/// Returns an IEC datatype name from its number.
		/// </summary>
		/// <param name="dataType">IEC datatype number.</param>
		/// <returns>IEC datetype name.</returns>
		public static string GetDataTypeName(ushort dataType)
		{
			// String codes (801..899, 16, 253) are checked first because most of them lie outside
			// the table's index range.
			if (IsStringType(dataType))
				return _types[15].Name;

			// Zero and numbers past the table's length have no entry; the table holds 22 entries,
			// so 22 still passes and reads index 21.
			if (dataType == 0 || _types.Length < dataType)
				return null;

			return _types[dataType - 1].Name;
		}

		/// <summary>
		/// Returns an IEC datatype number from its name.
		/// </summary>
		/// <param name="dataType">IEC datatype name.</param>
		/// <returns>IEC datetype number.</returns>
		public static ushort GetDataTypeNumber(string dataType)
		{
			foreach (IecType type in _types)
			{
				// An empty or unknown name never matches a real entry, except that an empty string
				// matches the Unknown entry's empty name.
				if (type.Name.Equals(dataType))
					return (ushort)type.TypeNumber;
			}
			return 0;
		}

		/// <summary>
		/// Returns truen when IEC data type is formatted.
		/// </summary>
		/// <param name="iecNumber">IEC data type number</param>
		/// <returns>true when formatted</returns>
		public static bool IsFormattedType(ushort iecNumber)
		{
			// Only the first range's ends can be checked against this file: 12 and 15 both fall in
			// the date and time block of the table.
			if (iecNumber >= 12 && iecNumber <= 15)
				return true;
			if (iecNumber >= 950 && iecNumber <= 1500)
				return true;
			return false;
		}

		/// <summary>
		/// Returns the index of an IEC datatype in the datatype list.
		/// </summary>
		/// <param name="iecNumber">IEC datatype</param>
		/// <returns>Iec type</returns>
		private static IecType FindType(ushort iecNumber)
		{
			// Codes 801..899 and 253 are variants of STRING, so they map to the one STRING entry.
			if ((iecNumber > 800 && iecNumber <= 899) || 253 == iecNumber)
				iecNumber = (ushort)IecDataType.String;

			foreach (IecType type in _types)
			{
				if ((ushort)type.TypeNumber == iecNumber)
					return type;
			}
			return null;
		}

		/// <summary>
		/// Returns the size in bytes of an IEC datatype.
		/// </summary>
		/// <param name="iecNumber">IEC datatype</param>
		/// <returns>Size in bytes</returns>
		public static int GetIecSize(ushort iecNumber)
		{
			// For 801..899 the size is carried in the code itself: 832 means a 32-byte string.
			if (iecNumber > 800 && iecNumber <= 899)
				return (iecNumber - 800);
			if (253 == iecNumber)
				return String251MaxSize;

			IecType item = FindType(iecNumber);
			if (item == null)
				return 0;
			return item.SizeInBytes;
		}

		/// <summary>
		/// Converts IEC type number to .NET datatype.
		/// </summary>
		/// <param name="iecNumber">IEC type number</param>
		/// <returns>.NET datatype</returns>
		public static Type ConvertIecToType(ushort iecNumber)
		{
			if ((iecNumber > 800 && iecNumber <= 899) || 253 == iecNumber)
				iecNumber = (ushort)IecDataType.String;
			switch (iecNumber)
			{
				case (ushort)IecDataType.Bool: return typeof(Boolean);
				case (ushort)IecDataType.Byte8: return typeof(Byte);
				case (ushort)IecDataType.DInt32: return typeof(Int32);
				case (ushort)IecDataType.DWord32: return typeof(UInt32);
				case (ushort)IecDataType.Int16: return typeof(Int16);
				case (ushort)IecDataType.LInt64: return typeof(Int64);
				case (ushort)IecDataType.LReal4: return typeof(Double);
				case (ushort)IecDataType.LWord64: return typeof(UInt64);
				case (ushort)IecDataType.Real4: return typeof(Double);
				case (ushort)IecDataType.SInt8: return typeof(SByte);
				case (ushort)IecDataType.String: return typeof(String);
				case (ushort)IecDataType.Time: return typeof(Double);
				case (ushort)IecDataType.UDInt32: return typeof(UInt32);
				case (ushort)IecDataType.UInt16: return typeof(UInt16);
				case (ushort)IecDataType.ULInt64: return typeof(UInt64);
				case (ushort)IecDataType.USInt8: return typeof(Byte);
				case (ushort)IecDataType.Word16: return typeof(UInt16);
				case (ushort)IecDataType.Float: return typeof(Single);
				// Date, TimeOfDay, DateAndTime and Unknown have no .NET type here, so they throw
				// just like unrecognised codes.
				default: throw new NotImplementedException(String.Format("IEC datatype {0} not implemented.", iecNumber));
			}
		}

		/// <summary>
		/// Sets the value in a data array.
		/// </summary>
		/// <param name="destination">Destination data array</param>
		/// <param name="offset">Offset in the data array</param>
		/// <param name="iecNumber">IEC data type</param>
		/// <param name="isLittleEndian">Indicates whether the data is Little Endian</param>
		/// <param name="value">Value</param>
		/// <param name="size">Size in bytes</param>
		public static void SetValue(Byte[] destination, int offset, UInt16 iecNumber, bool isLittleEndian, object value, int size = 0)
		{
			// The value is encoded first; the branches below only trim or pad the resulting bytes
			// to the slot size.
			Byte[] data = GetBinaryValue(value, iecNumber, isLittleEndian);
			if (iecNumber > 800 && iecNumber <= 899)
			{
				// A fixed string is cut or zero-padded to exactly its slot, e.g. code 810 with
				// "ABCDEFGHIJKL" keeps "ABCDEFGHIJ".
				if (size == 0) size = iecNumber - 800;
				if (data.Length != size)
				{
					Byte[] newArray = new Byte[size];
					// When the data is shorter, size is lowered to the data length, so only the
					// encoded bytes are copied and the rest of newArray stays zero.
					if (data.Length < size)
						size = data.Length;
					System.Buffer.BlockCopy(data, 0, newArray, 0, size);
					data = newArray;
				}
			}
			else if (253 == iecNumber)
			{
				if (data.Length != 0)
				{
					// One byte is reserved for a terminating zero: "ABC" becomes 4 bytes,
					// 'A','B','C',0.
					if (size == 0)
						size = data.Length + 1;
					// Longer input is cut to 251 bytes, and the last of them is then overwritten
					// with the zero terminator.
					if (size > 251)
						size = 251;
					if (data.Length != size)
					{
						Byte[] newArray = new Byte[size];
						if (data.Length > size)
							System.Buffer.BlockCopy(data, 0, newArray, 0, size);
						else if (data.Length < size)
							System.Buffer.BlockCopy(data, 0, newArray, 0, data.Length);
						data = newArray;
					}
					// The terminator overwrites the final byte even when the text already fills
					// the slot.
					if (data.Length != 0)
						data[data.Length - 1] = 0;
				}
				else if (size == 0)
					data = new Byte[1];
			}

			// Writes to destination without bounds checks; offset plus size must fit in the array.
			System.Buffer.BlockCopy(data, 0, destination, offset, data.Length);
			if (size > data.Length)
			{
				// Pads with zeros when an explicit size is larger than the encoded data.
				for (int i = offset + data.Length; i < offset + size; i++)
					destination[i] = 0;
			}
		}

		/// <summary>
		/// Gets a value from the data array.
		/// </summary>
		/// <param name="data">Data array</param>
		/// <param name="offset">Offset in the data array</param>
		/// <param name="iecNumber">IEC data type</param>
		/// <param name="isLittleEndian">Indicates whether the data is Little Endian</param>
		/// <param name="size">Size in bytes</param>
		/// <returns>Value</returns>
		public static object GetValue(Byte[] data, int offset, UInt16 iecNumber, bool isLittleEndian, int size = 0)
		{
			if (253 == iecNumber)
			{
				// The 253 form keeps one byte for the terminator, so only size minus one bytes are
				// read as text (250 by default).
				if (0 == size)
					size = 251 - 1;
				else
					size--;
				iecNumber = (UInt16)IecDataType.String;
			}
			if (iecNumber > 800 && iecNumber <= 899)
			{
				if (0 == size)
					size = iecNumber - 800;

				iecNumber = (UInt16)IecDataType.String;
			}

			switch (iecNumber)
			{
				// Bool is returned as the raw byte, not as a Boolean.
				case (UInt16)IecDataType.Bool: return data[offset];
				case (UInt16)IecDataType.Byte8: return data[offset];
				case (UInt16)IecDataType.DInt32: return CustomBitConverter.ToInt32(data, offset, isLittleEndian);
				case (UInt16)IecDataType.DWord32: return CustomBitConverter.ToUInt32(data, offset, isLittleEndian);
				case (UInt16)IecDataType.Int16: return CustomBitConverter.ToInt16(data, offset, isLittleEndian);
				case (UInt16)IecDataType.LInt64: return CustomBitConverter.ToInt64(data, offset, isLittleEndian);
				case (UInt16)IecDataType.LReal4: return CustomBitConverter.ToDouble(data, offset, isLittleEndian);
				case (UInt16)IecDataType.LWord64: return CustomBitConverter.ToUInt64(data, offset, isLittleEndian);
				case (UInt16)IecDataType.Real4: return CustomBitConverter.ToReal4(data, offset, isLittleEndian);
				case (UInt16)IecDataType.SInt8: return (SByte)data[offset];
				case (UInt16)IecDataType.String: return CustomBitConverter.ToString(data, offset, size);
				// TIME is decoded with the same REAL reader as Real4, so both produce a floating
				// value.
				case (UInt16)IecDataType.Time: return CustomBitConverter.ToReal4(data, offset, isLittleEndian);
				case (UInt16)IecDataType.UDInt32: return CustomBitConverter.ToUInt32(data, offset, isLittleEndian);
				case (UInt16)IecDataType.UInt16: return CustomBitConverter.ToUInt16(data, offset, isLittleEndian);
				case (UInt16)IecDataType.ULInt64: return CustomBitConverter.ToUInt64(data, offset, isLittleEndian);
				case (UInt16)IecDataType.USInt8: return data[offset];
				case (UInt16)IecDataType.Word16: return CustomBitConverter.ToUInt16(data, offset, isLittleEndian);
				case (UInt16)IecDataType.Float: return CustomBitConverter.ToSingle(data, offset, isLittleEndian);
				default: throw new NotImplementedException(String.Format("IEC datatype {0} not implemented.", iecNumber));
			}
		}

		/// <summary>
		/// Converts a value to Little Endian data array.
		/// </summary>
		/// <param name="value">Value</param>
		/// <param name="iecNumber">IEC data type</param>
		/// <param name="isLittleEndian">Indicates whether the data is Little Endian</param>
		/// <returns>Little Endian data</returns>
		public static Byte[] GetBinaryValue(object value, UInt16 iecNumber, bool isLittleEndian)
		{
			if ((iecNumber > 800 && iecNumber <= 899) || 253 == iecNumber)
				iecNumber = (ushort)IecDataType.String;
			switch (iecNumber)
			{
				case (ushort)IecDataType.Bool: return CustomBitConverter.GetBytes(Convert.ToByte(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.Byte8: return CustomBitConverter.GetBytes(Convert.ToByte(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.DateAndTime: return CustomBitConverter.GetBytes(Convert.ToUInt64(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.Date: return CustomBitConverter.GetBytes(Convert.ToUInt64(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.DInt32: return CustomBitConverter.GetBytes((int)CustomBitConverter.ToType<int>(value), isLittleEndian);
				case (ushort)IecDataType.DWord32: return CustomBitConverter.GetBytes(Convert.ToUInt32(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.Int16: return CustomBitConverter.GetBytes((Int16)CustomBitConverter.ToType<Int16>(value), isLittleEndian);
				case (ushort)IecDataType.LInt64: return CustomBitConverter.GetBytes((Int64)CustomBitConverter.ToType<Int64>(value), isLittleEndian);
				case (ushort)IecDataType.LReal4: return CustomBitConverter.GetBytes(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.LWord64: return CustomBitConverter.GetBytes(Convert.ToUInt64(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.Real4: return CustomBitConverter.GetBytes(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian, true);
				case (ushort)IecDataType.SInt8: return CustomBitConverter.GetBytes(Convert.ToSByte(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				// Strings always get false for the byte-order flag, whatever isLittleEndian is.
				case (ushort)IecDataType.String: return CustomBitConverter.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), false);
				case (ushort)IecDataType.Time: return CustomBitConverter.GetBytes(Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian, true);
				case (ushort)IecDataType.TimeOfDay: return CustomBitConverter.GetBytes(Convert.ToUInt64(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.UDInt32: return CustomBitConverter.GetBytes(Convert.ToUInt32(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.UInt16: return CustomBitConverter.GetBytes(Convert.ToUInt16(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.ULInt64: return CustomBitConverter.GetBytes(Convert.ToUInt64(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.USInt8: return CustomBitConverter.GetBytes(Convert.ToByte(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.Word16: return CustomBitConverter.GetBytes(Convert.ToUInt16(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				case (ushort)IecDataType.Float: return CustomBitConverter.GetBytes(Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture), isLittleEndian);
				default: throw new NotImplementedException(String.Format("IEC datatype {0} not implemented.", iecNumber));
			}
		}

		/// <summary>
		/// Returns true when IEC data type is a numeric type.
		/// </summary>
		/// <param name="iecNumber">IEC data type</param>
		/// <returns>true when numeric</returns>
		public static bool IsNumeric(int iecNumber)
		{
			// The bound of 22 is one above the last table slot, which is index 21.
			if (iecNumber <= 0 || iecNumber > 22)
				return false;
			// Numbers 12 to 16 are excluded: the date and time types, STRING and BYTE.
			return ((iecNumber < 12) || (iecNumber > 16));
		}

		/// <summary>
		/// Returns true when IEC data type is a string type.
		/// </summary>
		/// <param name="iecNumber">IEC data type</param>
		/// <returns>true when string type</returns>
		public static bool IsStringType(int iecNumber)
		{
			// 16 is the STRING entry's number, given by its table slot 15 plus one.
			return ((iecNumber > 800 && iecNumber <= 899) || iecNumber == 16 || iecNumber == 253);
		}

	}
}
