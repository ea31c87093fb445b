// Stand-in for one parameter of a VLT drive's parameter database, as the FC protocol describes it.
using System.Collections.Generic;
using GARDEZO.Core.Transport.FC.Protocol;
using GARDEZO.Core.Variable;

namespace Drive.Stub.Fc
{
    /// <summary>
    /// One FC parameter: its description elements (the attributes FcDataModelService reads), its
    /// current values (one per array element) and its texts (choice texts, or the value of a text
    /// parameter).
    /// </summary>
    public class FcParameter
    {
        public ushort Number { get; set; }

        public FcDataType DataType { get; set; }

        public BasicCharacteristicsFlags Flags { get; set; }

        public AdditionalCharacteristicsFlags AdditionalFlags { get; set; } =
            AdditionalCharacteristicsFlags.ShowInPcList | AdditionalCharacteristicsFlags.LcpAccessMsb;

        public string Name { get; set; }

        public string HelpText { get; set; } = "";

        /// <summary>
        /// Unit text id, as in FcDataModelService.Units (28 = Hz, 4 = s, ...); 0 is none.
        /// </summary>
        public byte Unit { get; set; }

        public sbyte ConversionIndex { get; set; }

        public long LowerLimit { get; set; }

        public long UpperLimit { get; set; }

        public long Default { get; set; }

        /// <summary>
        /// Number of array elements; 0 for a plain parameter.
        /// </summary>
        public byte Elements { get; set; }

        /// <summary>
        /// Raw values, one per element (one for a plain parameter).
        /// </summary>
        public long[] Values { get; set; }

        /// <summary>
        /// The value of a Text parameter, or the choice texts of a numeric one (read by index).
        /// </summary>
        public List<string> Texts { get; set; }

        public bool IsReadOnly => (Flags & BasicCharacteristicsFlags.ReadOnly) != 0;

        public bool IsText => DataType == FcDataType.Text || DataType == FcDataType.ByteString;

        /// <summary>
        /// Word types travel as a 16-bit PWE value (reply "word transferred"), the rest as 32 bits.
        /// </summary>
        public bool IsWord => DataType == FcDataType.Boolean || DataType == FcDataType.Int8 ||
                              DataType == FcDataType.Int16 || DataType == FcDataType.UInt8 ||
                              DataType == FcDataType.UInt16 || DataType == FcDataType.NormValueN2;

        /// <summary>
        /// Reads a raw PWE as the signed or unsigned number the data type holds.
        /// </summary>
        public long FromPwe(uint pwe)
        {
            switch (DataType)
            {
                case FcDataType.Int8: return (sbyte)pwe;
                case FcDataType.Int16:
                case FcDataType.NormValueN2: return (short)pwe;
                case FcDataType.Int32:
                case FcDataType.NormValueN4: return (int)pwe;
                case FcDataType.UInt8: return (byte)pwe;
                case FcDataType.UInt16: return (ushort)pwe;
                default: return pwe;
            }
        }
    }
}
