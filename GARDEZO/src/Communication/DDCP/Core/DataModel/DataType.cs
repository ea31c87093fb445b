/*
 * Data type codes, from Undefined at 0x00 through Error at 0x44. The numbering has gaps (no 0x0B
 * or 0x33, and jumps to 0x21, 0x32 and 0x41), so a number between the named ones casts to an
 * unnamed enum value.
 */
namespace GARDEZO.Communication.DDCP.Core.DataModel
{
    public enum DataType
    {
        Undefined = 0x00,
        Boolean = 0x01,
        Integer8 = 0x02,
        Integer16 = 0x03,
        Integer32 = 0x04,
        Unsigned8 = 0x05,
        Unsigned16 = 0x06,
        Unsigned32 = 0x07,
        Floatingpoint = 0x08,
        VisibleString = 0x09,
        ByteString = 0x0A,
        Timeofday = 0x0C,
        TimeDifference = 0x0D,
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
        Error = 0x44,
    }
}
