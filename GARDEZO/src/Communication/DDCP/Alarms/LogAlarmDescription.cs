/*
 * Reads one alarm description in place: text and help IDs, a metadata byte, and a unit text whose
 * length comes from that byte.
 */
namespace GARDEZO.Communication.DDCP.Alarms
{
    using Common.Utils.Base;
    using Common.Utils.Conversion;
    using Core.Transport.DDCP.Alarms;

    public class LogAlarmDescription : DataPointerBase, ILogAlarmDescription
    {       
        #region Constructor

        /// <summary>
        /// Five fixed bytes plus 0 to 7 unit-text bytes, so 5 to 12 bytes in total.
        /// </summary>
        internal int Size => 5 + GetLengthOfUnitText();

        internal LogAlarmDescription(byte[] data = null, int offset = 0, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        #endregion

        public ushort TextId => CustomBitConverter.ToUInt16(ar, Offset, IsLittleEndian);
        public ushort HelpId => CustomBitConverter.ToUInt16(ar, Offset + 2, IsLittleEndian);

        public byte MetaData
        {
            get { return CustomBitConverter.ToByte(ar, Offset + 4, IsLittleEndian); }
            // Writing MetaData also changes the unit text length, and with it Size and UnitText.
            internal set { CustomBitConverter.SetBytes(ar, Offset + 4, value, IsLittleEndian); }
        }

        public string UnitText => CustomBitConverter.ToString(ar, Offset + 5, GetLengthOfUnitText());

        private int GetLengthOfUnitText()
        {
            // Low three bits; e.g. MetaData 0x2B gives 0x2B & 0x07 = 3 bytes of unit text.
            return MetaData & 0x07;
        }
    }
}
