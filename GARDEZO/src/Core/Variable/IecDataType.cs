/*
 * IEC type codes, mostly numbered 1 to 20 in order.
 */
namespace GARDEZO.Core.Variable
{
    public enum IecDataType
    {
        //http://www.iec.ch/benelux/deliver/cd97/www.iec.ch/tctools/dtl_desc.htm

        Unknown = 0,
        Bool = 1,
        SInt8 = 2,
        Int16 = 3,
        DInt32 = 4,
        LInt64 = 5,
        USInt8 = 6,
        UInt16 = 7,
        UDInt32 = 8,
        ULInt64 = 9,
        Real4 = 10,
        LReal4 = 11,
        Time = 12,
        Date = 13,
        TimeOfDay = 14,
        DateAndTime = 15,
        String = 16,

        Byte8 = 17,
        Word16 = 18,
        DWord32 = 19,
        LWord64 = 20,

        /// <summary>
        /// Float 22 follows a gap at 21. Double is not a new code but an alias of LReal4; both are
        /// 11.
        /// </summary>
        Float = 22,
        Double = 11,

        String251 = 253,
        /// <summary>
        /// Only the bounds 800 and 899 are named, so a value between them can only be matched by a
        /// range check.
        /// </summary>
        ConstLenStringBegin = 800,
        ConstLenStringEnd = 899,
        OperatingTimeNum = 1000
    }
}
