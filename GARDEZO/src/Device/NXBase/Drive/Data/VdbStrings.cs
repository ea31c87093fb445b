/*
 * Holds the table, column and value names of a VDB database as compile-time constants, nearly all
 * in upper case.
 */
namespace GARDEZO.Device.NXBase.Drive.Data
{
    /// <summary>
    /// Database object names of VDB columns and tables
    /// </summary>
    internal static class VdbStrings
    {
        public const string SystemMenusTableName = "SYSTEMMENUS";

        public const string TargetColumnName = "TARGET";
        public const string MenuColumnName = "MENU";
        public const string NodeTypeColumnName = "NODETYPE";
        public const string LevelColumnName = "LEVEL";

        public const string NameColumnName = "NAME";

        public const string MinColumnName = "MIN";
        public const string MaxColumnName = "MAX";
        public const string InitialColumnName = "INITIAL";

        public const string IdColumnName = "ID";
        public const string NcDriveIdColumnName = "NCDRIVEID";
        public const string IndexColumnName = "INDEX";
        /// <summary>
        /// Holds the mixed-case Index next to the upper-case INDEX above. The two match only under
        /// a case-insensitive comparison, so the constant chosen must suit how the name is
        /// compared.
        /// </summary>
        public const string LowerIndexColumnName = "Index";
        public const string FormatColumnName = "FORMAT";
        public const string TypeColumnName = "TYPE";

        // Text locator
        public const string UnitTextIndexColumnName = "UNITTEXTINDEX";
        public const string L100ColumnName = "L100";
        public const string EnglishColumnName = "ENGLISH";
        public const string TextIndexColumnName = "TEXTINDEX";
        public const string TextSourceColumnName = "TEXTSOURCE";

        /// <summary>
        /// From here on the strings are values and name parts rather than column names.
        /// DotTextsText starts with a dot, so it is suited to appending to another name.
        /// </summary>
        public const string FwTexts1Text = "FWTEXTS1";
        public const string GroupText = "GROUP";
        public const string ParameterText = "PARAMETER";
        public const string MenuIndexText = "MENUINDEX";
        public const string FirmwareText = "FIRMWARE";
        public const string OptionCardText = "OPTIONCARD";
        public const string DotTextsText = ".TEXTS";
    }
}
