/*
 * Numeric type codes for values.
 */
namespace GARDEZO.Core.Variable
{
    public enum FcDataType
    {
        /// <summary>
        /// The codes are sparse: 0xB is absent after ByteString 0xA, and the rest fall in groups at
        /// 0x21 to 0x23, 0x32, 0x34 to 0x36 and 0x41 to 0x44. Undefined 0 is also the default.
        /// </summary>
        Undefined = 0x0,
        Boolean = 0x1,
        Int8 = 0x2,
        Int16 = 0x3,
        Int32 = 0x4,        
        UInt8 = 0x5,
        UInt16 = 0x6,
        UInt32 = 0x7,       
        Floatingpoint = 0x8,
        Text = 0x9,
        ByteString = 0xA,
        Timeofday = 0xC,
        TimeDifference = 0xD,

        NormValueN2 = 0x21,
        NormValueN4 = 0x22,
        BitSequence = 0x23,
        Date = 0x32,

        TimeofdayWithoutDate = 0x34,
        TimeDifferenceWithDateIndication = 0x35,
        TimeDifferenceWithoutDateIndication = 0x36,
        Byte = 0x41,
        Word = 0x42,
        DoubleWord = 0x43,
        Error = 0x44
    }
}
