/*
 * Holds format-name constants for variable values: BIN and HEX for numbers, and the D, DHM and
 * HMS-style codes for dates and times. The formatting itself is not done here.
 */
namespace GARDEZO.Core.Variable.Formatting
{
    public class FcVariableValueFormatters
    {
        // only for numbers
        public const string Bin = "BIN";
        public const string Hex = "HEX";

        // only for date time
        public const string Date = "D";
        public const string Dhm = "DHM";
        public const string Dhms = "DHMS";
        public const string Dhmw = "DHMW";
        public const string Hm = "HM";
        public const string Hms = "HMS";
        public const string Hmsms = "HMSMS";
    }
}
