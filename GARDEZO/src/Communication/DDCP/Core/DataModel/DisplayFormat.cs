/*
 * Display formats numbered 0–10: decimal, binary, hex and set, plus the D through Hmsms layouts.
 */
namespace GARDEZO.Communication.DDCP.Core.DataModel
{
    public enum DisplayFormat
    {
        Decimal = 0,
        Binary = 1,
        Hex = 2,
        Set = 3,
        D = 4,
        Dhm = 5,
        Dhms = 6,
        Dhmw = 7,
        Hm = 8,
        Hms = 9,
        Hmsms = 10
    }
}
