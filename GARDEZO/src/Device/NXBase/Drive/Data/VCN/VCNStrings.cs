/*
 * Collects the SQL queries and the table, column and value names for reading a VCN database as
 * compile-time string constants. The queries put reserved names in brackets, but the bare table
 * and column constants do not. Any SQL built from those constants must therefore add its own
 * quoting for names such as Values and Index.
 */
namespace GARDEZO.Device.NXBase.Drive.Data.VCN
{
    /// <summary>
    /// Database object names of VCN columns and tables
    /// </summary>
    internal static class VCNStrings
    {
        /// <summary>
        /// Keeps only the rows whose Type is Group, Var or Root and returns them sorted by Index.
        /// The six columns come back in the listed order, PanelNumber first and Letter last. The
        /// Type values are written inline, so changing GroupText or VarText below does not change
        /// this filter.
        /// </summary>
        public const string AppNodesQuery = "SELECT AppNodes.[PanelNumber], AppNodes.[Level], AppNodes.[Type], AppNodes.[Var], AppNodes.[Text], AppNodes.[Letter] FROM [AppNodes] WHERE Type='Group' OR Type ='Var' OR Type ='Root' ORDER BY AppNodes.[Index]";
        /// <summary>
        /// This query and those after it use SELECT * with no filter and no ORDER BY. They return
        /// every column in the table's own order and rows in whatever order the database gives, so
        /// columns must be found by name, using the constants below.
        /// </summary>
        public const string ValuesQuery = "SELECT * FROM [Values]";
        public const string ParametersQuery = "SELECT * FROM [Parameters]";
        public const string VarsQuery = "SELECT * FROM [Vars]";
        public const string ConvPairsQuery = "SELECT * FROM [ConvPairs]";
        public const string FirmwareTextsQuery = "SELECT * FROM [FirmwareTexts]";
        public const string ApplicationTextsQuery = "SELECT * FROM [ApplicationTexts]";

        // Tables
        public const string AppNodesTable = "AppNodes";
        /// <summary>
        /// Values is a reserved word in SQL, which is why ValuesQuery writes it as [Values]. The
        /// same brackets are needed wherever this bare name goes into a statement.
        /// </summary>
        public const string ValuesTable = "Values";
        public const string ParametersTable = "Parameters";
        public const string VarsTable = "Vars";
        public const string ConvPairsTable = "ConvPairs";
        public const string FirmwareTextsTable = "FirmwareTexts";
        public const string ApplicationTextsTable = "ApplicationTexts";
        public const string VectorDefTable = "VectorDef";
        public const string AppLanguagesTable = "AppLanguages";

        // Columns
        public const string TypeColumnName = "Type";
        public const string LevelColumnName = "Level";
        public const string VarColumnName = "Var";
        /// <summary>
        /// Many columns come in pairs: a base column and one with the same name plus Instance (Var,
        /// Min, Max, Format, Conceal, Lock, VisibleLock, QuickEntry, Increment, UnitCPVar). Each
        /// pair is two separate columns with separate constants.
        /// </summary>
        public const string VarInstanceColumnName = "VarInstance";
        public const string LetterColumnName = "Letter";
        public const string PanelNumberColumnName = "PanelNumber";
        public const string TextColumnName = "Text";
        public const string TextIndexColumnName = "TextIndex";
        public const string CommentsColumnName = "Comments";
        public const string MinColumnName = "Min";
        public const string MinInstanceColumnName = "MinInstance";
        public const string MaxColumnName = "Max";
        public const string MaxInstanceColumnName = "MaxInstance";
        public const string InitialColumnName = "Initial";
        public const string VarIdColumnName = "VarID";
        public const string VarIndexColumnName = "VarIndex";
        public const string FormatColumnName = "Format";
        public const string TextSourceColumnName = "TextSource";
        public const string UnitTextSourceColumnName = "UnitTextSource";
        public const string UnitTextIndexColumnName = "UnitTextIndex";
        public const string ValueColumnName = "Value";
        public const string ConvPairTableColumnName = "ConvPairTable";
        public const string FormatInstanceColumnName = "FormatInstance";
        public const string FormatSourceColumnName = "FormatSource";
        /// <summary>
        /// Index is also a SQL reserved word, which is why AppNodesQuery sorts by AppNodes.[Index]
        /// in brackets.
        /// </summary>
        public const string IndexColumnName = "Index";
        public const string PasswordColumnName = "Password";
        public const string ConcealColumnName = "Conceal";
        public const string ConcealInstanceColumnName = "ConcealInstance";
        public const string ParamClassColumnName = "ParamClass";
        public const string IDColumnName = "ID";
        public const string FirstIndexColumnName = "FirstIndex";
        public const string VariableNumColumnName = "VariableNum";
        public const string IdxColumnName = "Idx";
        public const string InstanceColumnName = "Instance";
        public const string BlockColumnName = "Block";
        public const string ItemLengthColumnName = "ItemLength";
        public const string VariableMaxNumColumnName = "VariableMaxNum";
        public const string FirstFreeIndexColumnName = "FirstFreeIndex";
        public const string LastIndexColumnName = "LastIndex";
        public const string VectorLengthColumnName = "VectorLength";
        public const string VectorSizekColumnName = "VectorSize";
        public const string FirstOffsetColumnName = "FirstOffset";
        public const string FirstFreeOffsetColumnName = "FirstFreeOffset";
        public const string LastOffsetColumnName = "LastOffset";
        public const string UnitConvPairTableColumnName = "UnitConvPairTable";
        public const string UnitCPVarColumnName = "UnitCPVar";
        public const string UnitCPVarInstanceColumnName = "UnitCPVarInstance";
        public const string TaskColumnName = "Task";
        public const string IncrementColumnName = "Increment";
        public const string LockColumnName = "Lock";
        public const string LockInstanceColumnName = "LockInstance";
        public const string TextTypeColumnName = "TextType";
        public const string LanguageColumnName = "Language";
        public const string VisibleLockColumnName = "VisibleLock";
        public const string VisibleLockInstanceColumnName = "VisibleLockInstance";
        public const string QuickEntryColumnName = "QuickEntry";
        public const string QuickEntryInstanceColumnName = "QuickEntryInstance";
        public const string ExpBoardSlotColumnName = "ExpBoardSlot";
        public const string UsageColumnName = "Usage";
        public const string OriginColumnName = "Origin";
        public const string ClassColumnName = "Class";
        public const string CatColumnName = "Cat";
        public const string IncrementInstanceColumnName = "IncrementInstance";

        // Origin
        public const string Application = "Application";
        /// <summary>
        /// Application and Firmware are data values to compare against, not names of tables or
        /// columns.
        /// </summary>
        public const string Firmware = "Firmware";

        // Types
        public const string GroupText = "Group";
        /// <summary>
        /// These type strings are row values compared as they stand. GroupText and VarText hold the
        /// same strings as the Group and Var filter in AppNodesQuery, and VarText also equals
        /// VarColumnName, though one is a value and the other a column name.
        /// </summary>
        public const string SystemText = "System";
        public const string VarText = "Var";
        public const string PText = "P";
        public const string VText = "V";
        public const string RText = "R";

        // Language
        public const string English = "English";

        // Value
        public const string Value = "Value";

        // ConvPairs
        public const string ConvPairTable = "ConvPairTable";
        /// <summary>
        /// Value, ConvPairTable and Instance repeat the strings of ValueColumnName,
        /// ConvPairTableColumnName and InstanceColumnName. Because they are separate constants,
        /// changing one does not change its twin.
        /// </summary>
        public const string Instance = "Instance";
    }
}
