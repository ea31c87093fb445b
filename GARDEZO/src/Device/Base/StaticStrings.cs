/*
 * Holds shared public string constants, which are compiled into callers, so changing a value means
 * rebuilding the code that uses it.
 */
namespace GARDEZO.Device.Base
{
    public static class StaticStrings
    {
        /// <summary>
        /// The suffixes include the underscore, so "X" + TablePostFix gives "X_TABLE".
        /// </summary>
        public const string ModulePostFix = "_MODULE";
        public const string TablePostFix  = "_TABLE";

        public const string TitlePtr = "titlePtr";
        public const string Table = "Table";
        public const string Var = "Var";
        /// <summary>
        /// Values do not always follow the member names' case: VarId is "VarID" and UnitCpVar is
        /// "UnitCPVar", so read the value, not the name.
        /// </summary>
        public const string VarId = "VarID";
        public const string VarName = "VarName";
        public const string Type = "Type";
        public const string Address = "Address";
        public const string VisibleLock = "VisibleLock";
        public const string Text = "Text";
        public const string Help = "Help";

        public const string Attributes = "Attributes";

        public const string Min = "Min";
        public const string Max = "Max";
        public const string ConvPairTable = "ConvPairTable";
        public const string UnitConvPairTable = "UnitConvPairTable";

        public const string Value = "Value";
        public const string Initial = "Initial";
        public const string UnitText = "UnitText";
        public const string UnitCpVar = "UnitCPVar";


        public const string Offset = "Offset";
        public const string MemberName = "MemberName";
        public const string TableSize = "TableSize";

        public const string Format = "Format";
    }
}
