/*
 * Holds fixed English texts, each returned by a static property. The texts with {0}, {1} and {2}
 * are composite format strings, so callers must pass at least that many arguments to
 * string.Format.
 */
namespace WLCP.Common.Resources
{
    /// <summary>
    /// Texts of the parameter lists, the edit screens and the graph.
    /// </summary>
    public static partial class AppResources
    {
        public static string ParameterList_Wink => "Wink";

        public static string Editing_ReadOnly => "Read only";
        /// <summary>
        /// Example: formatting with 0, 1500 and "rpm" gives "Range: 0 to 1500 rpm".
        /// </summary>
        public static string Editing_Range => "Range: {0} to {1} {2}";
        public static string Editing_StringHint => "Enter a text";
        public static string Editing_ByteStringHint => "Enter bytes, e.g. 10.11.12";
        public static string Editing_Date => "Date";
        public static string Editing_Time => "Time";
        public static string Editing_SelectDate => "Select a date";
        public static string Editing_SelectTime => "Select a time";
        /// <summary>
        /// Takes only the lower and upper bound, with no unit.
        /// </summary>
        public static string Editing_OutOfRange => "Enter a number from {0} to {1}.";
        public static string Editing_WriteErrorTitle => "Not changed";
        public static string Editing_WriteErrorMessage => "The drive did not take the value.";

        public static string Graph_Time => "Time (s)";
    }
}
