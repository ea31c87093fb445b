using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    /// <summary>
    /// Shows how to access the elements in the byte array.
    /// </summary>
    public class StaticParameterAttributes : DataPointerBase, IStaticParameterAttributes
    {

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">The raw data of the response.</param>
        /// <param name="offset">The offset (where I start).</param>
        /// <param name="isLittleEndian">FC is little endian.</param>
        internal StaticParameterAttributes(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {

        }

        /// <summary>
        /// Gets the error. 
        /// </summary>
        public ParameterError Error
        {
            // Any value other than NoError means the entry is just this byte (see Size), so the
            // other properties should be read only on NoError.
            get { return (ParameterError)CustomBitConverter.ToByte(ar, Offset, IsLittleEndian); }
        }

        /// <summary>
        /// Gets the data type.
        /// </summary>
        public Core.Transport.DDCP.DataType DataType
        {
            get { return (Core.Transport.DDCP.DataType)CustomBitConverter.ToByte(ar, Offset + 1, IsLittleEndian); }
        }
        
        /// <summary>
        /// Gets the display format.
        /// </summary>
        public DisplayFormat DisplayFormat
        {
            // The high nibble of byte 2 is the display format. For 0x5A it is 5, and the low
            // nibble (0xA) is the LCP access.
            get { return (DisplayFormat)((CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian) & 0xF0) >> 4); }
        }
        
        /// <summary>
        /// Gets the lcp access.
        /// </summary>
        public LcpAccess LcpAccess
        {
            get { return (LcpAccess)(CustomBitConverter.ToByte(ar, Offset + 2, IsLittleEndian) & 0x0F); }
        }

        /// <summary>
        /// Gets the setup.
        /// </summary>
        public SetupType NumberOfSetups
        {
            get { return (SetupType)CustomBitConverter.ToByte(ar, Offset + 3, IsLittleEndian); }
        }

        /// <summary>
        /// Gets the scale.
        /// </summary>
        public byte Scale
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 4, IsLittleEndian); }
        }

        /// <summary>
        /// Gets the array length.
        /// </summary>
        public byte ArrayLength
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 5, IsLittleEndian); }
        }

        /// <summary>
        /// Gets the flags.
        /// </summary>
        public ParameterFlags Flags
        {
            // The flags decide which optional fields follow from byte 7 on, and so every offset
            // after that.
            get { return (ParameterFlags)CustomBitConverter.ToByte(ar, Offset + 6, IsLittleEndian); }
        }

        /// <summary>
        /// Gets the octet separator string.
        /// </summary>
        public string OctetSeparator => (Flags & ParameterFlags.HasOctetSeparator) != ParameterFlags.HasOctetSeparator ? null : Encoding.Unicode.GetString(ar, Offset + 7, 2);

        /// <summary>
        /// The optional fields come in a fixed order: separator (2), min text id (2), max text id
        /// (2), then the choice count and choices. Each field's offset depends on every flag before
        /// it, so reordering breaks all later offsets.
        /// </summary>
        private int MinOffset => (Flags & ParameterFlags.HasOctetSeparator) != ParameterFlags.HasOctetSeparator ? 7 : 9;

        /// <summary>
        /// Gets the min text id. This only has a value if HasTextAtMin is set.
        /// </summary>
        public ushort MinTextId => (Flags & ParameterFlags.HasTextAtMin) == ParameterFlags.HasTextAtMin ? CustomBitConverter.ToUInt16(ar, Offset + MinOffset, IsLittleEndian) : (ushort)0;

        /// <summary>
        /// Skips the min text id only when it is present. With separator and min text both set, the
        /// max text id is at 11.
        /// </summary>
        private int MaxOffset => (Flags & ParameterFlags.HasTextAtMin) != ParameterFlags.HasTextAtMin ? MinOffset : MinOffset + 2;

        /// <summary>
        /// Gets the max text id. This only has a value if HasTextAtMax is set.
        /// </summary>
        public ushort MaxTextId => (Flags & ParameterFlags.HasTextAtMax) == ParameterFlags.HasTextAtMax ? CustomBitConverter.ToUInt16(ar, Offset + MaxOffset, IsLittleEndian) : (ushort)0;

        /// <summary>
        /// With separator, min and max all set, the choice count is at byte 13.
        /// </summary>
        private int NumberOfChoicesOffset => (Flags & ParameterFlags.HasTextAtMax) != ParameterFlags.HasTextAtMax ? MaxOffset : MaxOffset + 2;

        private byte NumberOfChoices => (Flags & ParameterFlags.EnumeratedParameter) == ParameterFlags.EnumeratedParameter ? CustomBitConverter.ToByte(ar, Offset + NumberOfChoicesOffset, IsLittleEndian) : (byte)0;

        public IList<IChoice> ChoiceList
        {
            get
            {
                // Null, not an empty list, when the parameter is not enumerated or has zero
                // choices.
                if (NumberOfChoices == 0)
                {
                    return null;
                }

                var list = new List<IChoice>();
                for (var i = 0; i < NumberOfChoices; i++)
                {
                    // Choices are 4 bytes each and start right after the count byte.
                    list.Add(new Choice(ar, Offset + NumberOfChoicesOffset + 1 + i * 4, IsLittleEndian));
                }
                return list;
            }
        }

        /// <summary>
        /// Must follow the same field order as the offset properties above. Separator, min text,
        /// max text and 3 choices give 9 + 2 + 2 + 1 + 12 = 26 bytes.
        /// </summary>
        internal int Size
        {
            get
            {
                if (Error != ParameterError.NoError)
                {
                    return 1;
                }

                var size = MinOffset;
                if ((Flags & ParameterFlags.HasTextAtMin) == ParameterFlags.HasTextAtMin)
                {
                    size += 2;
                }
                if ((Flags & ParameterFlags.HasTextAtMax) == ParameterFlags.HasTextAtMax)
                {
                    size += 2;
                }

                if ((Flags & ParameterFlags.EnumeratedParameter) == ParameterFlags.EnumeratedParameter)
                {
                    size += 1 + NumberOfChoices * 4;
                }

                return size;
            }
        }
    }
}
