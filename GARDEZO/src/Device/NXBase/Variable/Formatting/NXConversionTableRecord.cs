/*
 * Views a conversion table record inside a shared byte buffer. At Offset sits a ushort count N,
 * followed by N 4-byte values, then N 2-byte text indexes. Each getter parses the buffer again and
 * returns a new list.
 */
using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;


namespace GARDEZO.Device.NXBase.Variable.Formatting
{
	/// <summary>
	/// Definition of conversion table record.
    /// </summary>
	public class NXConversionTableRecord : DataPointerBase
    {
	    /// <summary>
	    ///  Constructor.
	    ///  </summary>
	    ///  <param name="data">Data.</param>
	    ///  <param name="offset">Offset.</param>
	    ///  <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
	    public NXConversionTableRecord(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset, isLittleEndian)
		{
			
		}

		/// <summary>
		/// Gets string indexes.
		/// </summary>
		public List<ushort> TextIndexes
		{
            get
            {
                List<ushort> list = new List<ushort>();
                // With a count of zero, the loop never runs and an empty list is returned.
                ushort count = CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);
                for (ushort i = 0; i < count; i++)
                {
                    // Text indexes begin after the count and all N values. With Offset 0 and count
                    // 3, index 0 is at byte 14 and index 2 is at byte 18.
                    ushort txtIndex = CustomBitConverter.ToUInt16(ar, Offset + 2 + count * 4 + i * 2, IsLittleEndian);
                    list.Add(txtIndex);
                }
                return list;
            }
        }

		/// <summary>
		/// Gets values.
		/// </summary>
		public List<int> Values
        {
            get
            {
                List<int> list = new List<int>();
                ushort amount = CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);
                for (ushort i = 0; i < amount; i++)
                {
	                // Value i sits 4 bytes apart after the 2-byte count, so i = 2 reads from
	                // Offset + 10.
	                var offsetTmp = Offset + 2 + i * 4;
	                int value = CustomBitConverter.ToInt32(ar, offsetTmp, IsLittleEndian);

                    if (ar[offsetTmp] > 0x7F) value = (int)(-(0x100000000 - value));
                    list.Add(value);
                }

                return list;
            }
        }
    }
}
