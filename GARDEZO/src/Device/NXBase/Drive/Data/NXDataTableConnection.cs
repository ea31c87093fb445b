/*
 * Presents an NX drive's application data as named in-memory tables through the IDbConnection
 * interface, fetching everything from the device. GetDataTable is the only entry point. It
 * switches on the table name, builds a BasicTable with fixed columns, and fills it from definition
 * objects, virtual-file-system record reads and a walk of the device menu using protocol message
 * 34. Several tables depend on others. Parameters and AppNodes need the Vars table, cached in
 * _varsTable, so GetVarName can turn device variable indexes into Var names. Vars is built from
 * VectorDef, and AppNodes appends rows to the cached Values table as it walks the menu.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Parameter;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Platform.Data;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.DataTable.Basic;
using GARDEZO.Device.NXBase.Transport.Vfs;
using GARDEZO.Device.NXBase.Variable.Formatting;

namespace GARDEZO.Device.NXBase.Drive.Data
{
    /// <summary>
    /// One instance holds caches of the Vars, Values and language tables. Each is filled on first
    /// use and never reset by this class, so later requests on the same instance see the data as it
    /// was first read.
    /// </summary>
    public class NXDataTableConnection: GARDEZO.Core.Platform.Data.IDbConnection
    {
        /// <summary>
        /// Injected dependencies are kept for the lifetime of the connection; none of them is
        /// disposed by this class.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IParameterTransferObject _parameterTransferObject;
        private readonly IParameterDefinitionObject _parameterDefinitionObject;
        private readonly IVariableDefinitionObject _variableDefinitionObject;
        private readonly ISyncDeviceProtocol _protocol;
        private readonly INavigationDefinitionObject _navigationDefinitionObject;
        private readonly IReferenceDefinitionObject _referenceDefinitionObject;
        private readonly IInitObject _initObject;
        private readonly IVfsObject _vfsObject;
        private readonly IVariableObject _variableObject;
        private readonly IApplicationNameObject _applicationNameObject;
        private readonly IDeviceInfoService _deviceInfoService;
        /// <summary>
        /// Cache searched by GetVarName. It must be set before any GetVarName call; the Parameters
        /// and AppNodes branches ensure this by loading Vars first.
        /// </summary>
        private GARDEZO.Core.Platform.Data.DataTable.IDataTable _varsTable;
        /// <summary>
        /// Cache of the Values table. The first Values request creates it with columns only, and
        /// AppNodes then appends one row per value object found in the menu. Its contents therefore
        /// depend on whether AppNodes has already run on this instance.
        /// </summary>
        private BasicTable _valuesTable;
        /// <summary>
        /// Set by the text-table branches on first use. The per-language columns of those tables
        /// come from GetLanguageList instead, which reads the language list again.
        /// </summary>
        private BasicTable _languagesTable;
        /// <summary>
        /// Byte order handed to every CustomBitConverter read of protocol replies and record data;
        /// the constructor defaults it to false.
        /// </summary>
        private readonly bool _isLittleEndian;

        /// <summary>
        /// Text and language records hold 8-bit strings. The code-pages provider supplies
        /// windows-1252, which .NET Core does not include among its built-in encodings. The
        /// instance is created once and shared by all connections.
        /// </summary>
        private static readonly global::System.Text.Encoding Win1252Encoder = global::System.Text.CodePagesEncodingProvider.Instance.GetEncoding("windows-1252");

        /// <summary>
        /// Type values written into AppNodes rows to mark the fixed tree nodes. Menu groups whose
        /// firmware text index is 491 are typed with SystemNode instead of Group.
        /// </summary>
        private string RootNode = "Root";
        private string LanguagesNode = "Languages";
        private string LanguageNode = "Language";
        private string IECAppNode = "IECapp";
        private string ConvPairTablesNode = "ConvPairTables";
        private string ConvPairTableNode = "ConvPairTable";
        private string MainMenuNode = "MainMenu";
        private string SystemNode = "System";

        /// <summary>
        /// Upper bound on the bytes read for one language name in AddLanguageTextsToTable.
        /// </summary>
        private readonly int languageStringLength = 13;

        /// <summary>
        /// Only stores its arguments, with no device traffic and no null checks. A missing
        /// dependency shows up when the table branch that uses it runs.
        /// </summary>
        public NXDataTableConnection(IParameterTransferObject parameterTransferObject,
            IParameterDefinitionObject parameterDefinitionObject,
            INavigationDefinitionObject navigationDefinitionObject,
            IVariableDefinitionObject variableDefinitionObject,
            IReferenceDefinitionObject referenceDefinitionObject,
            IVfsObject vfsObject,
            IInitObject initObject,
            IVariableObject variableObject,
            IApplicationNameObject applicationNameObject,
            IDeviceInfoService deviceInfoService,
            ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
        {
            _parameterTransferObject = parameterTransferObject;
            _parameterDefinitionObject = parameterDefinitionObject;
            _navigationDefinitionObject = navigationDefinitionObject;
            _variableDefinitionObject = variableDefinitionObject;
            _referenceDefinitionObject = referenceDefinitionObject;
            _vfsObject = vfsObject;
            _initObject = initObject;
            _variableObject = variableObject;
            _applicationNameObject = applicationNameObject;
            _deviceInfoService = deviceInfoService;
            _protocol = protocol;
            _logger = logger;
            _isLittleEndian = isLittleEndian;
        }

        /// <summary>
        /// Does nothing; the injected protocol and data objects are left to whoever created them.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Builds the table named by tableName; orderBy is not used. Every call builds a new table
        /// except Values, which returns its cached instance once that exists. In the AppNodes
        /// branch, index numbers the rows and is passed by reference to helpers that add rows, and
        /// lastTextSource and lastTextInt remember the text of the previous menu group.
        /// </summary>
        public IDataTable GetDataTable(string tableName, string orderBy = null)
        {
            BasicTable dataTable = new BasicTable();
            string lastTextSource = "";
            string lastTextInt = "";
            int index = 0;
            BasicTableRow dataRow;

            switch (tableName)
            {
                case "Parameters":
                    // GetVarName searches _varsTable, so it has to be loaded before any row is
                    // built. The Vars table is built on the first such call and reused afterwards.
                    if (_varsTable == null)
                        _varsTable = GetDataTable("Vars");

                    dataTable.AddColumn("Var");
                    dataTable.AddColumn("VarInstance");
                    dataTable.AddColumn("VarID");
                    dataTable.AddColumn("ParamClass");
                    dataTable.AddColumn("TextIndex");
                    dataTable.AddColumn("TextSource");
                    dataTable.AddColumn("Min");
                    dataTable.AddColumn("MinInstance");
                    dataTable.AddColumn("Max");
                    dataTable.AddColumn("MaxInstance");
                    dataTable.AddColumn("Format");
                    dataTable.AddColumn("FormatInstance");
                    dataTable.AddColumn("FormatSource");
                    dataTable.AddColumn("UnitTextIndex");
                    dataTable.AddColumn("UnitTextSource");
                    dataTable.AddColumn("ConvPairTable");
                    dataTable.AddColumn("Task");
                    dataTable.AddColumn("Increment");
                    dataTable.AddColumn("IncrementInstance");
                    dataTable.AddColumn("Lock");
                    dataTable.AddColumn("LockInstance");
                    dataTable.AddColumn("QuickEntry");
                    dataTable.AddColumn("QuickEntryInstance");
                    dataTable.AddColumn("Comments");
                    dataTable.AddColumn("Initial");
                    dataTable.AddColumn("UnitConvPairTable");
                    dataTable.AddColumn("UnitCPVar");
                    dataTable.AddColumn("UnitCPVarInstance");

                    // One row per parameter definition, in the order the transfer object returns
                    // them.
                    List<IParameterDefinition> parameterDefinitions = _parameterTransferObject.GetParameterDefinitions();

                    for (int i = 0; i < parameterDefinitions.Count; i++)
                    {
                        IParameterDefinition paramDef = parameterDefinitions[i];
                        dataRow = new BasicTableRow(dataTable);

                        // Parameter definitions refer to their value variable by device index;
                        // GetVarName turns that into the Var name from the Vars table, or an empty
                        // string when none matches.
                        dataRow["Var"] = GetVarName((short)paramDef.ParameterValueIndex);
                        dataRow["VarInstance"] = "Instance";
                        dataRow["VarID"] = paramDef.Id;
                        // Class codes 1 to 5 map to names; any other code leaves ParamClass empty.
                        switch (paramDef.Class)
                        {
                            case 1:
                                dataRow["ParamClass"] = "Application";
                                break;
                            case 2:
                                dataRow["ParamClass"] = "System";
                                break;
                            case 3:
                                dataRow["ParamClass"] = "Motor";
                                break;
                            case 4:
                                dataRow["ParamClass"] = "Unit";
                                break;
                            case 5:
                                dataRow["ParamClass"] = "Option";
                                break;
                        }

                        // The top bit picks the text source. Values above 32767 are firmware texts
                        // with 32768 removed, so 32773 becomes index 5 with source Firmware.
                        // Values 0 to 32767 are application text indexes as they stand.
                        if (paramDef.NameStringIndex > 32767)
                        {
                            dataRow["TextIndex"] = paramDef.NameStringIndex - 32768;
                            dataRow["TextSource"] = "Firmware";
                        }
                        else
                        {
                            dataRow["TextIndex"] = paramDef.NameStringIndex;
                            dataRow["TextSource"] = "Application";
                        }

                        // MinMaxType says which limits are literal numbers and which come from
                        // variables. Code 0 means both are literal, 1 means only Max is a
                        // variable, 2 means only Min is, and any other code means both are. A
                        // variable limit is written as its Var name with the Instance marker
                        // beside it.
                        switch (paramDef.MinMaxType)
                        {
                            case 0:
                                dataRow["Min"] = paramDef.Minimum;
                                dataRow["Max"] = paramDef.Maximum;
                                break;
                            case 1:
                                dataRow["Min"] = paramDef.Minimum;
                                dataRow["Max"] = GetVarName((short)paramDef.Maximum);
                                dataRow["MaxInstance"] = "Instance";
                                break;
                            case 2:
                                dataRow["Min"] = GetVarName((short)paramDef.Minimum);
                                dataRow["MinInstance"] = "Instance";
                                dataRow["Max"] = paramDef.Maximum;
                                break;
                            default:
                                dataRow["Min"] = GetVarName((short)paramDef.Minimum);
                                dataRow["MinInstance"] = "Instance";
                                dataRow["Max"] = GetVarName((short)paramDef.Maximum);
                                dataRow["MaxInstance"] = "Instance";
                                break;
                        }
                        // FormatType 0 means Format is a literal value. Otherwise Format holds a
                        // variable index and is written as that variable's name.
                        if (paramDef.FormatType == 0)
                        {
                            dataRow["Format"] = paramDef.Format;
                        }
                        else
                        {
                            dataRow["Format"] = GetVarName((short)paramDef.Format);
                            dataRow["FormatInstance"] = "Instance";
                        }
                        // 65535 is treated as no conversion table. A parameter that has one is
                        // shown through its text pairs, so FormatSource is Text.
                        if (paramDef.Conversion != 65535)
                        {
                            dataRow["FormatSource"] = "Text";
                        }
                        else
                        {
                            dataRow["FormatSource"] = "Value";
                        }
                        // A unit string takes precedence. Only when it is 65535 are a unit
                        // conversion pair table and its selecting variable written, and when both
                        // are 65535 the unit columns stay empty.
                        if (paramDef.UnitStringIndex != 65535)
                        {
                            if (paramDef.UnitStringIndex > 32767)
                            {
                                dataRow["UnitTextIndex"] = paramDef.UnitStringIndex - 32768;
                                dataRow["UnitTextSource"] = "Firmware";
                            }
                            else
                            {
                                dataRow["UnitTextIndex"] = paramDef.UnitStringIndex;
                                dataRow["UnitTextSource"] = "Application";
                            }
                        }
                        else if (paramDef.ConversionForUnit != 65535)
                        {
                            // Uses the same ConvPairTableN naming that AddConvPairsToTable gives
                            // its rows, so rows from the two tables can be matched by name.
                            dataRow["UnitConvPairTable"] = "ConvPairTable" + paramDef.ConversionForUnit;
                            dataRow["UnitCPVar"] = GetVarName((short)paramDef.ConversionIndex);
                            dataRow["UnitCPVarInstance"] = "Instance";
                        }
                        if (paramDef.Conversion != 65535)
                        {
                            dataRow["ConvPairTable"] = "ConvPairTable" + paramDef.Conversion;
                        }
                        // Only marks that a task is set; the task number itself is not written.
                        if (paramDef.Task != 65535)
                        {
                            dataRow["Task"] = "Task";
                        }
                        // Increment is always copied as a literal. IncrementInstance, QuickEntry,
                        // Comments and Initial are never filled by this branch.
                        dataRow["Increment"] = paramDef.Increment;
                        // ChangeLock holds a variable index unless it is 65535, and the lock is
                        // written as that variable's name.
                        if (paramDef.ChangeLock != 65535)
                        {
                            dataRow["Lock"] = GetVarName((short)paramDef.ChangeLock);
                            dataRow["LockInstance"] = "Instance";
                        }

                        dataTable.AddRow(dataRow);
                    }
                    break;
                case "AppNodes":
                    // Decides from the system software info how expansion-board slot letters are
                    // assigned to menu groups further down.
                    IList<IDeviceInfo> infoList = _deviceInfoService.GetAllInfos();

                    // Stays false when no system software entry exists or its text has no usable
                    // build date.
                    bool expBoardSlots = false;

                    for (int i = 0; i < infoList.Count; i++)
                    {
                        if (infoList[i].Type == DeviceInfoType.NX_SystemSoftware)
                        {
                            string val = infoList[i].Value;
                            // Takes the text between the first opening and the first closing
                            // parenthesis. If either is missing or the closing one comes first,
                            // the flag stays false.
                            var openIndex = val.IndexOf("(", StringComparison.CurrentCulture);
                            var closeIndex = val.IndexOf(")", StringComparison.CurrentCulture);
                            if (closeIndex > openIndex)
                            {
                                // The bracketed text is split on dots and used only when it has
                                // exactly three parts, read as day, month and year.
                                string[] date = val.Substring(openIndex + 1, closeIndex - openIndex - 1).Split('.');
                                if (date.Length == 3)
                                {
                                    // int.Parse throws FormatException on a non-numeric part, and
                                    // the DateTime constructor throws on an out-of-range day or
                                    // month. Either exception ends the whole AppNodes request.
                                    DateTime swVersion = new DateTime(int.Parse(date[2]), int.Parse(date[1]), int.Parse(date[0]), 0,0,0);
                                    DateTime expBoardSwVersion = new DateTime(2002, 11, 12, 0,0,0);
                                    // Software built before this fixed cut-off sets expBoardSlots,
                                    // which shifts slot lettering by one board.
                                    if (DateTime.Compare(swVersion, expBoardSwVersion) < 0)
                                    {
                                        expBoardSlots = true;
                                    }
                                }
                            }
                            // Only the first system software entry is examined.
                            break;
                        }
                    }

                    // Vars is needed by GetVarName. Values is created or reused here so that
                    // AddValueDefsToValuesTable can append to that same cached table during the
                    // menu walk.
                    if (_varsTable == null)
                        _varsTable = GetDataTable("Vars");
                    if (_valuesTable == null)
                        _valuesTable = (BasicTable)GetDataTable("Values");

                    // Columns shared by every kind of node. Fixed nodes, menu groups and menu
                    // items each fill only the subset that applies to them.
                    dataTable.AddColumn("Index");
                    dataTable.AddColumn("PanelNumber");
                    dataTable.AddColumn("Level");
                    dataTable.AddColumn("Type");
                    dataTable.AddColumn("Var");
                    dataTable.AddColumn("VarInstance");
                    dataTable.AddColumn("TextSource");
                    dataTable.AddColumn("Text");
                    dataTable.AddColumn("TextIndex");
                    dataTable.AddColumn("Letter");
                    dataTable.AddColumn("Password");
                    dataTable.AddColumn("Conceal");
                    dataTable.AddColumn("ConcealInstance");
                    dataTable.AddColumn("QuickEntry");
                    dataTable.AddColumn("QuickEntryInstance");
                    dataTable.AddColumn("ExpBoardSlot");

                    //Add root node
                    dataRow = new BasicTableRow(dataTable);
                    byte activeApplication, infoKey;
                    short newValue;
                    // The root's text is the active application's name. When no active application
                    // is reported, the root row has no Text.
                    if (_initObject.GetActiveApplication(out activeApplication, out infoKey, out newValue))
                    {
                        IApplicationInfoStructure activeApplicationInfo = _applicationNameObject.ReadApplicationInfo(activeApplication);
                        dataRow["Text"] = activeApplicationInfo.Name;
                    }

                    // Indexes 1 to 6 are fixed. Level is tree depth: 0 for the root and 1 for its
                    // direct children.
                    dataRow["Index"] = "1";
                    dataRow["Level"] = "0";
                    dataRow["Type"] = RootNode;
                    dataRow["TextIndex"] = "0";
                    dataRow["Password"] = "0";
                    dataTable.AddRow(dataRow);

                    //Add IEC app node
                    dataRow = new BasicTableRow(dataTable);
                    dataRow["Index"] = "2";
                    dataRow["Level"] = "1";
                    dataRow["Type"] = IECAppNode;
                    dataRow["Text"] = "IEC Application";
                    dataRow["TextIndex"] = "0";
                    dataRow["Password"] = "0";
                    dataTable.AddRow(dataRow);

                    //Add Languages node
                    dataRow = new BasicTableRow(dataTable);
                    dataRow["Index"] = "3";
                    dataRow["Level"] = "1";
                    dataRow["Type"] = LanguagesNode;
                    dataRow["Text"] = "Languages";
                    dataRow["TextIndex"] = "0";
                    dataRow["Password"] = "0";
                    dataTable.AddRow(dataRow);

                    //Add language nodes
                    dataRow = new BasicTableRow(dataTable);
                    // A single language node with no text, regardless of how many languages the
                    // application has.
                    dataRow["Index"] = "4";
                    dataRow["Level"] = "2";
                    dataRow["Type"] = LanguageNode;
                    dataRow["TextIndex"] = "0";
                    dataRow["Password"] = "0";
                    dataTable.AddRow(dataRow);

                    //Add Fault Texts Node
                    dataRow = new BasicTableRow(dataTable);
                    dataRow["Index"] = "5";
                    dataRow["Level"] = "1";
                    dataRow["Type"] = "FaultTexts";
                    dataRow["Text"] = "Fault Text Definitions";
                    dataRow["TextIndex"] = "0";
                    dataRow["Password"] = "0";
                    dataTable.AddRow(dataRow);

                    //Add Conversion Pair Tables Node
                    dataRow = new BasicTableRow(dataTable);
                    dataRow["Index"] = "6";
                    dataRow["Level"] = "1";
                    dataRow["Type"] = ConvPairTablesNode;
                    dataRow["Text"] = "Conversion Pair Tables";
                    dataRow["TextIndex"] = "0";
                    dataRow["Password"] = "0";
                    dataTable.AddRow(dataRow);

                    //Add conv pair tables nodes
                    index = 7;
                    AddDistinctConvPairsToTable(ref dataTable, ref index);

                    //Add Menu Root
                    dataRow = new BasicTableRow(dataTable);
                    dataRow["Index"] = index;
                    dataRow["Level"] = "1";
                    dataRow["Type"] = MainMenuNode;
                    dataRow["Text"] = "Main Menu";
                    dataRow["TextIndex"] = "0";
                    dataRow["Password"] = "0";
                    dataTable.AddRow(dataRow);
                    // Menu entries found by the walk below continue numbering from here and sit at
                    // level 2 or deeper.
                    index++;

                    //Get all menu objects
                    byte[] menuIndex = new byte[5];
                    ushort obj;
                    string panelNumber;
                    ushort index1;
                    ushort level;
                    byte slot;
                    // The loop ends when the device reports no further object. obj is the object
                    // class and index1 the position within it; their sum is the definition index
                    // used for the lookups below.
                    while (GetObjectAtMenuIndex(ref menuIndex, out obj, out index1, out slot))
                    {
                        switch (obj)
                        {
                            // Parameter rows are added even when the definition lookup fails,
                            // leaving Text, Var and the text columns empty. Values and references
                            // further down are skipped in that case.
                            case 4096:
                                //Parameter
                                GetPanelNumberAndLevel(menuIndex, out panelNumber, out level);

                                dataRow = new BasicTableRow(dataTable);
                                dataRow["Index"] = index;
                                dataRow["Letter"] = "P";
                                dataRow["VarInstance"] = "Instance";
                                dataRow["Type"] = "Var";
                                // GetPanelNumberAndLevel derives Level and PanelNumber from the
                                // cursor after it has moved to this object.
                                dataRow["Level"] = level;
                                dataRow["PanelNumber"] = panelNumber;

                                
                                IParameterDefinition paramDef;

                                // The lookup uses the combined class-plus-position index and the
                                // expansion slot reported for this menu entry.
                                if (_parameterDefinitionObject.GetParameterDefinitionByDefinitionIndex((ushort)(obj + index1), out paramDef, slot))
                                {
                                    dataRow["Text"] = paramDef.Name;
                                    dataRow["Var"] = GetVarName((short)paramDef.ParameterValueIndex);
                                    if (paramDef.NameStringIndex > 32767)
                                    {
                                        dataRow["TextIndex"] = paramDef.NameStringIndex - 32768;
                                        dataRow["TextSource"] = "Firmware";
                                    }
                                    else
                                    {
                                        dataRow["TextIndex"] = paramDef.NameStringIndex;
                                        dataRow["TextSource"] = "Application";
                                    }
                                }
                                
                                dataTable.AddRow(dataRow);
                                index++;
                                break;
                            case 3072:
                                //Value
                                IVariableDefinition valueDef;
                                // Values are looked up the same way, with the slot reported for
                                // the entry.
                                if (_variableDefinitionObject.GetVariableDefinitionByDefinitionIndex((short)(obj + index1),
                                    out valueDef, slot))
                                {
                                    GetPanelNumberAndLevel(menuIndex, out panelNumber, out level);

                                    dataRow = new BasicTableRow(dataTable);
                                    dataRow["Index"] = index;
                                    dataRow["Letter"] = "V";
                                    dataRow["Type"] = "Var";
                                    dataRow["VarInstance"] = "Instance";
                                    dataRow["Level"] = level;
                                    dataRow["PanelNumber"] = panelNumber;
                                    dataRow["Text"] = valueDef.Name;
                                    // A value's variable comes from its VarDefinition rather than
                                    // from a parameter value index.
                                    dataRow["Var"] = GetVarName((short)valueDef.VarDefinition.Index);
                                    if (valueDef.VarDefinition.NameString > 32767)
                                    {
                                        dataRow["TextIndex"] = valueDef.VarDefinition.NameString - 32768;
                                        dataRow["TextSource"] = "Firmware";
                                    }
                                    else
                                    {
                                        dataRow["TextIndex"] = valueDef.VarDefinition.NameString;
                                        dataRow["TextSource"] = "Application";
                                    }
                                    
                                    dataTable.AddRow(dataRow);
                                    index++;

                                    // Also appends this value's full definition to the cached
                                    // Values table. That helper advances index once more, so the
                                    // AppNodes row after a value is numbered two higher than the
                                    // value row.
                                    AddValueDefsToValuesTable(ref _valuesTable, valueDef, ref index);
                                }
                                break;
                            case 6144:
                                //Reference
                                IReferenceDefinition refDef;
                                // References are looked up without a slot, unlike parameters and
                                // values.
                                if (_referenceDefinitionObject.GetReferenceDefinitionByDefinitionIndex((ushort)(obj + index1),out refDef))
                                {
                                    GetPanelNumberAndLevel(menuIndex, out panelNumber, out level);

                                    dataRow = new BasicTableRow(dataTable);
                                    dataRow["Index"] = index;
                                    dataRow["Letter"] = "R";
                                    dataRow["Type"] = "Var";
                                    dataRow["VarInstance"] = "Instance";
                                    dataRow["Level"] = level;
                                    dataRow["PanelNumber"] = panelNumber;
                                    dataRow["Var"] = GetVarName((short)refDef.VarDefinition.Index);
                                    dataRow["Text"] = refDef.Name;
                                    if (refDef.VarDefinition.NameString > 32767)
                                    {
                                        dataRow["TextIndex"] = refDef.VarDefinition.NameString - 32768;
                                        dataRow["TextSource"] = "Firmware";
                                    }
                                    else
                                    {
                                        dataRow["TextIndex"] = refDef.VarDefinition.NameString;
                                        dataRow["TextSource"] = "Application";
                                    }
                                    
                                    dataTable.AddRow(dataRow);
                                    index++;
                                }
                                break;
                            case 7168:
                                //Menu
                                dataRow = new BasicTableRow(dataTable);
                                GetPanelNumberAndLevel(menuIndex, out panelNumber, out level);
                                dataRow["Level"] = level;
                                dataRow["PanelNumber"] = panelNumber;

                                INavigationGroupDefinition navDef;
                                if (_navigationDefinitionObject.GetNavigationDefinition((ushort)(index1 + obj),out navDef))
                                {
                                    dataRow["Letter"] = navDef.Letter.ToString() ?? "";
                                    // An empty name leaves Text unset, so the row keeps only its
                                    // text index and source.
                                    if (navDef.Name != "")
                                    {
                                        dataRow["Text"] = navDef.Name;
                                    }
                                    if (navDef.TextIndex > 32767)
                                    {
                                        dataRow["TextIndex"] = navDef.TextIndex - 32768;
                                        dataRow["TextSource"] = "Firmware";
                                    }
                                    else
                                    {
                                        dataRow["TextIndex"] = navDef.TextIndex;
                                        dataRow["TextSource"] = "Application";
                                    }

                                    // VisibleLock is the variable that conceals the group; 65535
                                    // means none.
                                    if (navDef.VisibleLock != 65535)
                                    {
                                        dataRow["Conceal"] = GetVarName((short)navDef.VisibleLock);
                                        dataRow["ConcealInstance"] = "Instance";
                                    }
                                    // The top bit of PasswordProtected is dropped, so 32769 and 1
                                    // both give Password 1.
                                    if (navDef.PasswordProtected > 32767)
                                    {
                                        dataRow["Password"] = navDef.PasswordProtected - 32768;
                                    }
                                    else
                                    {
                                        dataRow["Password"] = navDef.PasswordProtected;
                                    }
                                    // A group showing firmware text 491 is typed as the System
                                    // node instead of an ordinary Group. The check compares the
                                    // string forms already written to the row.
                                    if (dataRow["TextSource"].ToString() == "Firmware" && dataRow["TextIndex"].ToString() == "491")
                                    {
                                        dataRow["Type"] = SystemNode;
                                    }
                                    else
                                    {
                                        dataRow["Type"] = "Group";
                                    }

                                    // With older software, slots 1 to 4 become B to E, and a
                                    // slot-0 group directly after a group showing firmware text
                                    // 488 becomes A. With newer software, slots 1 to 5 become A to
                                    // E. Every other case leaves ExpBoardSlot empty.
                                    if (expBoardSlots)
                                    {
                                        if (lastTextSource == "Firmware" && lastTextInt == "488" && slot == 0)
                                        {
                                            dataRow["ExpBoardSlot"] = "A";
                                        }

                                        if (slot > 0)
                                        {
                                            switch (slot)
                                            {
                                                case 1:
                                                    dataRow["ExpBoardSlot"] = "B";
                                                    break;
                                                case 2:
                                                    dataRow["ExpBoardSlot"] = "C";
                                                    break;
                                                case 3:
                                                    dataRow["ExpBoardSlot"] = "D";
                                                    break;
                                                case 4:
                                                    dataRow["ExpBoardSlot"] = "E";
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (slot > 0)
                                        {
                                            switch (slot)
                                            {
                                                case 1:
                                                    dataRow["ExpBoardSlot"] = "A";
                                                    break;
                                                case 2:
                                                    dataRow["ExpBoardSlot"] = "B";
                                                    break;
                                                case 3:
                                                    dataRow["ExpBoardSlot"] = "C";
                                                    break;
                                                case 4:
                                                    dataRow["ExpBoardSlot"] = "D";
                                                    break;
                                                case 5:
                                                    dataRow["ExpBoardSlot"] = "E";
                                                    break;
                                            }
                                        }
                                    }

                                }
                                // Index is assigned last but from the same counter, so groups
                                // still number in walk order.
                                dataRow["Index"] = index;
                                dataTable.AddRow(dataRow);
                                index++;
                                // Remembers this group's text for the next menu group. Parameter,
                                // value and reference rows never update these, so the 488 check
                                // looks at the previous group, not the previous row.
                                lastTextSource = dataRow["TextSource"].ToString();
                                lastTextInt = dataRow["TextIndex"].ToString();
                                break;
                        }
                    }

                    break;
                case "Values":
                    // Returns the cached table, including any rows AppNodes has added. Otherwise
                    // the table is created with columns only and cached; this branch itself reads
                    // no value definitions.
                    if (_valuesTable != null)
                    {
                        dataTable = _valuesTable;
                        break;
                    }

                    dataTable.AddColumn("Var");
                    dataTable.AddColumn("VarInstance");
                    dataTable.AddColumn("VarID");
                    dataTable.AddColumn("TextIndex");
                    dataTable.AddColumn("TextSource");
                    dataTable.AddColumn("Min");
                    dataTable.AddColumn("MinInstance");
                    dataTable.AddColumn("Max");
                    dataTable.AddColumn("MaxInstance");
                    dataTable.AddColumn("Format");
                    dataTable.AddColumn("FormatInstance");
                    dataTable.AddColumn("FormatSource");
                    dataTable.AddColumn("UnitTextIndex");
                    dataTable.AddColumn("UnitTextSource");
                    dataTable.AddColumn("ConvPairTable");
                    dataTable.AddColumn("QuickEntry");
                    dataTable.AddColumn("QuickEntryInstance");
                    dataTable.AddColumn("Comments");

                    _valuesTable = dataTable;
                    break;
                case "Vars":
                    // Built fresh on every request. Parameters and AppNodes keep their own copy in
                    // _varsTable.
                    dataTable.AddColumn("Idx");
                    dataTable.AddColumn("Var");
                    dataTable.AddColumn("VarIndex");
                    dataTable.AddColumn("Origin");
                    dataTable.AddColumn("Type");
                    dataTable.AddColumn("Usage");
                    dataTable.AddColumn("Initial");
                    dataTable.AddColumn("Block");
                    dataTable.AddColumn("Class");
                    dataTable.AddColumn("Instance");
                    dataTable.AddColumn("Cat");
                    dataTable.AddColumn("Comments");
                    // Fills the rows through AddVarsToTable, which itself requests VectorDef, so
                    // one Vars request reads both the vector records and every variable value.
                    AddVarsToTable(ref dataTable, ref index);
                    break;
                case "FirmwareTexts":
                    // Both text branches make sure _languagesTable is set. AddTextsToTable gets
                    // its language columns separately through GetLanguageList.
                    if (_languagesTable == null)
                    {
                        _languagesTable = (BasicTable) GetDataTable("AppLanguages");
                    }
                    dataTable.AddColumn("TextIndex");
                    dataTable.AddColumn("TextType");

                    // All device-backed branches from here read the active application's records.
                    // When GetActiveApplication fails, the table is returned with its columns but
                    // no rows.
                    if (_initObject.GetActiveApplication(out activeApplication, out infoKey, out newValue))
                    {
                        AddTextsToTable(ref dataTable, activeApplication, ref index, TextType.FirmwareTexts);
                    }
                    break;
                case "ApplicationTexts":
                    if (_languagesTable == null)
                    {
                        _languagesTable = (BasicTable) GetDataTable("AppLanguages");
                    }
                    dataTable.AddColumn("TextIndex");
                    dataTable.AddColumn("TextType");
                    if (_initObject.GetActiveApplication(out activeApplication, out infoKey, out newValue))
                    {
                        AddTextsToTable(ref dataTable, activeApplication, ref index, TextType.ApplicationTexts); 
                    }
                    break;
                case "ConvPairs":
                    dataTable.AddColumn("ConvPairTable");
                    dataTable.AddColumn("Value");
                    dataTable.AddColumn("TextIndex");
                    dataTable.AddColumn("TextSource");
                    if (_initObject.GetActiveApplication(out activeApplication, out infoKey, out newValue))
                    {
                        // index is advanced per row by the helper but not read again here, since
                        // these tables carry no Index column.
                        AddConvPairsToTable(ref dataTable, activeApplication, ref index);
                    }
                    break;
                case "AppLanguages":
                    dataTable.AddColumn("Language");
                    if (_initObject.GetActiveApplication(out activeApplication, out infoKey, out newValue))
                    {
                        AddLanguageTextsToTable(ref dataTable, activeApplication);
                    }
                    break;
                case "VectorDef":
                    dataTable.AddColumn("ID");
                    dataTable.AddColumn("Type");
                    dataTable.AddColumn("ItemLength");
                    dataTable.AddColumn("VariableMaxNum");
                    dataTable.AddColumn("VariableNum");
                    dataTable.AddColumn("FirstIndex");
                    dataTable.AddColumn("FirstFreeIndex");
                    dataTable.AddColumn("LastIndex");
                    dataTable.AddColumn("VectorLength");
                    dataTable.AddColumn("VectorSize");
                    dataTable.AddColumn("FirstOffset");
                    dataTable.AddColumn("FirstFreeOffset");
                    dataTable.AddColumn("LastOffset");
                    if (_initObject.GetActiveApplication(out activeApplication, out infoKey, out newValue))
                    {
                        // The helper fills application vectors first and firmware vectors after
                        // them.
                        AddVectorDefsToTable(ref dataTable, activeApplication, ref index);
                    }
                    break;
                default:
                    // Unknown table names give null rather than an empty table.
                    dataTable = null;
                    break;
            }

            return dataTable;
        }
        
        /// <summary>
        /// Only the named tables of GetDataTable are supported; any query string throws.
        /// </summary>
        public IDataTable RunQuery(string query)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Asks the device, using protocol message 34, for the menu object at the position held in
        /// menuIndex. On success it copies the position returned by the device back into menuIndex,
        /// which is how the caller's walk advances.
        /// </summary>
        private bool GetObjectAtMenuIndex(ref byte[] menuIndex,out ushort obj, out ushort index, out byte slot)
        {
            obj = 0;
            index = 0;
            slot = 0;

            // Request layout: byte 0 is 1, bytes 1 to 5 are the cursor, and bytes 6 and 7 are 0.
            byte[] data = new byte[8];
            data[0] = 1;
            data[1] = menuIndex[0];
            data[2] = menuIndex[1];
            data[3] = menuIndex[2];
            data[4] = menuIndex[3];
            data[5] = menuIndex[4];
            data[6] = 0;
            data[7] = 0;

            IDeviceProtocolMessage response;
            _protocol.SendRead(new DeviceProtocolMessage(34, data), out response);

            // The SendRead result is not checked; only the reply decides. A reply shorter than 10
            // bytes, or an object class of 0, ends the walk.
            if (response.Data.Length < 10 || CustomBitConverter.ToUInt16(response.Data, 0, _isLittleEndian) == 0)
            {
                return false;
            }

            // Reply layout: bytes 0-1 hold the object class, bytes 2-3 the index within it, byte 4
            // the slot, and bytes 5-9 the next cursor.
            obj = CustomBitConverter.ToUInt16(response.Data,0, _isLittleEndian);
            index = CustomBitConverter.ToUInt16(response.Data, 2, _isLittleEndian);
            // An index of 65535 also ends the walk. obj is already set at that point, but
            // menuIndex is left unchanged.
            if (index == 65535)
            {
                return false;
            }
            slot = response.Data[4];
            menuIndex[0] = response.Data[5];
            menuIndex[1] = response.Data[6];
            menuIndex[2] = response.Data[7];
            menuIndex[3] = response.Data[8];
            menuIndex[4] = response.Data[9];

            return true;
        }

        /// <summary>
        /// Turns the cursor into a dotted panel number and a depth. Each nonzero byte after the
        /// first appends ".n" and raises the level, so bytes 3, 2, 0, 0, 0 give "3.2" at level 3,
        /// and bytes 4, 0, 0, 0, 0 give "4" at level 2. Level starts at 2 because these entries sit
        /// under Main Menu at level 1.
        /// </summary>
        private void GetPanelNumberAndLevel(byte[] menuIndex, out string panelNumber, out ushort level)
        {
            level = 2;
            panelNumber = menuIndex[0] + "";
            if (menuIndex[1] != 0)
            {
                panelNumber = panelNumber + "." + menuIndex[1];
                level = 3;
            }
            if (menuIndex[2] != 0)
            {
                panelNumber = panelNumber + "." + menuIndex[2];
                level = 4;
            }
            if (menuIndex[3] != 0)
            {
                panelNumber = panelNumber + "." + menuIndex[3];
                level = 5;
            }
            if (menuIndex[4] != 0)
            {
                panelNumber = panelNumber + "." + menuIndex[4];
                level = 6;
            }
        }

        /// <summary>
        /// Reads conversion pair records, record type 12 in file type 1 of the application's
        /// directory, from record 1 until a read fails. NXConversionTableRecord parses each record
        /// into parallel value and text index lists.
        /// </summary>
        private void AddConvPairsToTable(ref BasicTable dataTable,byte applicationNumber,ref int index)
        {
            ushort recordNumber = 1;
            bool hasRecords = true;

            while (hasRecords)
            {
                IVfsReadRecord vfsReadRecord = new NXVfsReadRecord(false)
                {
                    Index = VfsCommand.VFS_RECORD_OBJ,
                    Pool = 1,
                    DirectoryType = 1,
                    DirectoryNumber = applicationNumber,
                    FileType = 1,
                    FileNumber = 1,
                    RecordType = 12,
                    RecordNumber = recordNumber,
                    TransferBlock = 1
                };

                ushort byteCount;
                byte[] data;
                // The SendRead result is the loop condition; the record number advances only after
                // a successful read.
                hasRecords = _vfsObject.SendRead(ref vfsReadRecord, out byteCount, out data);

                if (hasRecords)
                {
                    NXConversionTableRecord record = new NXConversionTableRecord(data, 0, false);
                    List<int> values = record.Values;
                    List<ushort> textIndexes = record.TextIndexes;

                    for (int i = 0; i < values.Count; i++)
                    {
                        // A pair becomes a row only when it has a text index and that index is not
                        // 65535. A record whose pairs all lack texts adds no rows, so its table
                        // name never appears.
                        if (textIndexes.Count > i && textIndexes[i] != 65535)
                        {
                            BasicTableRow convPairRow = new BasicTableRow(dataTable);
                            // Table names are zero-based: record 1 is ConvPairTable0 and record 2
                            // is ConvPairTable1.
                            convPairRow["ConvPairTable"] = "ConvPairTable" + (recordNumber - 1);
                            convPairRow["Value"] = values[i];
                            // Same top-bit split as elsewhere: 32770 becomes firmware text 2.
                            if (textIndexes[i] > 32767)
                            {
                                convPairRow["TextIndex"] = (textIndexes[i] - 32768);
                                convPairRow["TextSource"] = "Firmware";
                            }
                            else
                            {
                                convPairRow["TextIndex"] = textIndexes[i];
                                convPairRow["TextSource"] = "Application";
                            }
                            dataTable.AddRow(convPairRow);
                            index++;
                        }
                    }

                    recordNumber++;
                }
            }
        }

        /// <summary>
        /// Runs the ConvPairs query and adds one level-2 node per distinct table name, in order of
        /// first appearance. Rows for ConvPairTable0, ConvPairTable0 and ConvPairTable3 add two
        /// nodes. With no active application ConvPairs has no rows, so no nodes are added.
        /// </summary>
        private void AddDistinctConvPairsToTable(ref BasicTable dataTable, ref int index)
        {
            IDataTable convPairTable = GetDataTable("ConvPairs");
            List<string> convPairTables = new List<string>();
            for (int i = 0; i < convPairTable.Rows.Count; i++)
            {
                string cpTable = convPairTable.Rows[i]["ConvPairTable"].ToString();
                // The seen-name list is searched linearly, which is enough because each table name
                // is added to it only once.
                if (!convPairTables.Contains(cpTable))
                {
                    convPairTables.Add(cpTable);
                    BasicTableRow dataRow = new BasicTableRow(dataTable);
                    dataRow["Index"] = index;
                    dataRow["Level"] = "2";
                    dataRow["Type"] = ConvPairTableNode;
                    dataRow["Text"] = cpTable;
                    dataRow["TextIndex"] = "0";
                    dataRow["Password"] = "0";
                    dataTable.AddRow(dataRow);
                    index++;
                }
            }
        }

        /// <summary>
        /// Lists application vectors from record type 19 in file type 3, then the firmware vectors
        /// known to the init object, all in one table.
        /// </summary>
        private void AddVectorDefsToTable(ref BasicTable dataTable, byte applicationNumber, ref int index)
        {
            ushort recordNumber = 1;
            bool hasRecords = true;
            //read application vectors
            while (hasRecords)
            {
                IVfsReadRecord vfsReadRecord = new NXVfsReadRecord(false)
                {
                    Index = VfsCommand.VFS_RECORD_OBJ,
                    Pool = 1,
                    DirectoryType = 1,
                    DirectoryNumber = applicationNumber,
                    FileType = 3,
                    FileNumber = 1,
                    RecordType = 19,
                    RecordNumber = recordNumber,
                    TransferBlock = 1
                };

                ushort byteCount;
                byte[] data;
                hasRecords = _vfsObject.SendRead(ref vfsReadRecord, out byteCount, out data);

                if (hasRecords)
                {
                    // Record layout: a two-byte count, then one 24-byte entry per vector starting
                    // at byte 2. Within an entry, byte 0 is the ID, byte 1 the type code, byte 2
                    // the item length, and bytes 3 to 22 hold ten two-byte fields from
                    // VariableMaxNum to LastOffset. For entry 1 the ID is at byte 26 and
                    // LastOffset at bytes 47-48.
                    ushort vectorCount = CustomBitConverter.ToUInt16(data, 0, _isLittleEndian);
                    for (int i = 0; i < vectorCount; i++)
                    {
                        BasicTableRow dataRow = new BasicTableRow(dataTable);
                        dataRow["ID"] = data[2 + i * 24];
                        dataRow["ItemLength"] = data[4 + i * 24];
                        dataRow["VariableMaxNum"] = CustomBitConverter.ToUInt16(data, 5 + i * 24, _isLittleEndian);
                        dataRow["VariableNum"] = CustomBitConverter.ToUInt16(data, 7 + i * 24, _isLittleEndian);
                        dataRow["FirstIndex"] = CustomBitConverter.ToUInt16(data, 9 + i * 24, _isLittleEndian);
                        dataRow["FirstFreeIndex"] = CustomBitConverter.ToUInt16(data, 11 + i * 24, _isLittleEndian);
                        dataRow["LastIndex"] = CustomBitConverter.ToUInt16(data, 13 + i * 24, _isLittleEndian);
                        dataRow["VectorLength"] = CustomBitConverter.ToUInt16(data, 15 + i * 24, _isLittleEndian);
                        dataRow["VectorSize"] = CustomBitConverter.ToUInt16(data, 17 + i * 24, _isLittleEndian);
                        dataRow["FirstOffset"] = CustomBitConverter.ToUInt16(data, 19 + i * 24, _isLittleEndian);
                        dataRow["FirstFreeOffset"] = CustomBitConverter.ToUInt16(data, 21 + i * 24, _isLittleEndian);
                        dataRow["LastOffset"] = CustomBitConverter.ToUInt16(data, 23 + i * 24, _isLittleEndian);
                        // Type codes 0 to 13 and 17 to 20 map to IEC type names, with 0 giving an
                        // empty string. Any other code leaves Type unset.
                        switch (data[3 + i * 24])
                        {
                            case 0:
                                dataRow["Type"] = "";
                                break;
                            case 1:
                                dataRow["Type"] = "BOOL";
                                break;
                            case 2:
                                dataRow["Type"] = "SINT";
                                break;
                            case 3:
                                dataRow["Type"] = "INT";
                                break;
                            case 4:
                                dataRow["Type"] = "DINT";
                                break;
                            case 5:
                                dataRow["Type"] = "LINT";
                                break;
                            case 6:
                                dataRow["Type"] = "USINT";
                                break;
                            case 7:
                                dataRow["Type"] = "UINT";
                                break;
                            case 8:
                                dataRow["Type"] = "UDINT";
                                break;
                            case 9:
                                dataRow["Type"] = "ULINT";
                                break;
                            case 10:
                                dataRow["Type"] = "REAL";
                                break;
                            case 11:
                                dataRow["Type"] = "LREAL";
                                break;
                            case 12:
                                dataRow["Type"] = "TIME";
                                break;
                            case 13:
                                dataRow["Type"] = "DATE";
                                break;
                            case 17:
                                dataRow["Type"] = "BYTE";
                                break;
                            case 18:
                                dataRow["Type"] = "WORD";
                                break;
                            case 19:
                                dataRow["Type"] = "DWORD";
                                break;
                            case 20:
                                dataRow["Type"] = "LWORD";
                                break;
                        }
                        dataTable.AddRow(dataRow);
                        index++;
                    }
                }
                // Advances even on the failed read that ends the loop; records are read from 1 up
                // to the first failure.
                recordNumber++;
            }

            //read firmware vectors
            List<IVectorDefinition> firmwareVectors;
            // Firmware vectors come from the init object rather than from a record read.
            _initObject.GetFirmwareVectorDef(out firmwareVectors);
            for (int i = 0; i < firmwareVectors.Count; i++)
            {
                BasicTableRow dataRow = new BasicTableRow(dataTable);
                // Firmware IDs are stored as -(ID + 1), so firmware vector 0 becomes -1 and cannot
                // collide with application IDs, which are 0 or more. AddVarsToTable uses the sign
                // to choose how to read the variables.
                dataRow["ID"] = -(firmwareVectors[i].ID+1);
                dataRow["ItemLength"] = firmwareVectors[i].ItemLength;
                dataRow["VariableMaxNum"] = firmwareVectors[i].VariableMaxNum;
                dataRow["VariableNum"] = firmwareVectors[i].VariableNum;
                dataRow["FirstIndex"] = firmwareVectors[i].FirstIndex;
                dataRow["FirstFreeIndex"] = firmwareVectors[i].FirstFreeIndex;
                dataRow["LastIndex"] = firmwareVectors[i].LastIndex;
                dataRow["VectorLength"] = firmwareVectors[i].VectorLength;
                dataRow["VectorSize"] = firmwareVectors[i].VectorSize;
                dataRow["FirstOffset"] = firmwareVectors[i].FirstOffset;
                dataRow["FirstFreeOffset"] = firmwareVectors[i].FirstFreeOffset;
                dataRow["LastOffset"] = firmwareVectors[i].LastOffset;
                // Same type mapping as for application vectors.
                switch (firmwareVectors[i].Type)
                {
                    case 0:
                        dataRow["Type"] = "";
                        break;
                    case 1:
                        dataRow["Type"] = "BOOL";
                        break;
                    case 2:
                        dataRow["Type"] = "SINT";
                        break;
                    case 3:
                        dataRow["Type"] = "INT";
                        break;
                    case 4:
                        dataRow["Type"] = "DINT";
                        break;
                    case 5:
                        dataRow["Type"] = "LINT";
                        break;
                    case 6:
                        dataRow["Type"] = "USINT";
                        break;
                    case 7:
                        dataRow["Type"] = "UINT";
                        break;
                    case 8:
                        dataRow["Type"] = "UDINT";
                        break;
                    case 9:
                        dataRow["Type"] = "ULINT";
                        break;
                    case 10:
                        dataRow["Type"] = "REAL";
                        break;
                    case 11:
                        dataRow["Type"] = "LREAL";
                        break;
                    case 12:
                        dataRow["Type"] = "TIME";
                        break;
                    case 13:
                        dataRow["Type"] = "DATE";
                        break;
                    case 17:
                        dataRow["Type"] = "BYTE";
                        break;
                    case 18:
                        dataRow["Type"] = "WORD";
                        break;
                    case 19:
                        dataRow["Type"] = "DWORD";
                        break;
                    case 20:
                        dataRow["Type"] = "LWORD";
                        break;
                }
                dataTable.AddRow(dataRow);
                index++;
            }
        }

        /// <summary>
        /// Appends one Values row for a value object found in the menu walk. It uses the same rules
        /// as Parameters rows for text source, limits, format and unit, but has no class, unit
        /// conversion pair or lock columns. It advances the caller's AppNodes counter, and needs
        /// _varsTable loaded for GetVarName.
        /// </summary>
        private void AddValueDefsToValuesTable(ref BasicTable dataTable, IVariableDefinition varDef, ref int index)
        {
            BasicTableRow dataRow = new BasicTableRow(dataTable);

            dataRow["VarInstance"] = "Instance";
            dataRow["VarID"] = varDef.Id;
            dataRow["Var"] = GetVarName((short)varDef.VarDefinition.Index);
            if (varDef.VarDefinition.NameString > 32767)
            {
                dataRow["TextIndex"] =
                    varDef.VarDefinition.NameString - 32768;
                dataRow["TextSource"] = "Firmware";
            }
            else
            {
                dataRow["TextIndex"] = varDef.VarDefinition.NameString;
                dataRow["TextSource"] = "Application";
            }
            // Same MinMaxType codes as for parameters: 0 both literal, 1 Max from a variable, 2
            // Min from a variable, anything else both.
            switch (
                varDef.VarDefinition.MinMaxType)
            {
                case 0:
                    dataRow["Min"] =
                        varDef.VarDefinition.Minimum;
                    dataRow["Max"] =
                        varDef.VarDefinition.Maximum;
                    break;
                case 1:
                    dataRow["Min"] =
                        varDef.VarDefinition.Minimum;
                    dataRow["Max"] =
                        GetVarName((short)varDef.VarDefinition.Maximum);
                    dataRow["MaxInstance"] = "Instance";
                    break;
                case 2:
                    dataRow["Min"] = GetVarName((short)varDef.VarDefinition.Minimum);
                    dataRow["MinInstance"] = "Instance";
                    dataRow["Max"] =
                        varDef.VarDefinition.Maximum;
                    break;
                default:
                    dataRow["Min"] = GetVarName((short)varDef.VarDefinition.Minimum);
                    dataRow["MinInstance"] = "Instance";
                    dataRow["Max"] = GetVarName((short)varDef.VarDefinition.Maximum);
                    dataRow["MaxInstance"] = "Instance";
                    break;
            }
            if (varDef.VarDefinition.FormatType == 0)
            {
                dataRow["Format"] =
                    varDef.VarDefinition.Format;
            }
            else
            {
                dataRow["Format"] = GetVarName((short)varDef.VarDefinition.Format);
                dataRow["FormatInstance"] = "Instance";
            }
            // A value with a conversion table is shown through its text pairs.
            if (varDef.VarDefinition.Conversion != 65535)
            {
                dataRow["FormatSource"] = "Text";
            }
            else
            {
                dataRow["FormatSource"] = "Value";
            }
            // Only a unit string is written; when it is 65535 the unit columns stay empty, with no
            // unit conversion pair fallback.
            if (varDef.VarDefinition.Unit.UnitString != 65535)
            {
                if (varDef.VarDefinition.Unit.UnitString >
                    32767)
                {
                    dataRow["UnitTextIndex"] =
                        varDef.VarDefinition.Unit.UnitString- 32768;
                    dataRow["UnitTextSource"] = "Firmware";
                }
                else
                {
                    dataRow["UnitTextIndex"] =
                        varDef.VarDefinition.Unit.UnitString;
                    dataRow["UnitTextSource"] = "Application";
                }
            }
            if (varDef.VarDefinition.Conversion !=
                65535)
            {
                dataRow["ConvPairTable"] = "ConvPairTable" +
                                           varDef.VarDefinition.Conversion;
            }

            dataTable.AddRow(dataRow);
            index++;
        }

        /// <summary>
        /// Builds the Vars list by reading the initial value of every variable in every vector.
        /// Vectors are visited by ID from -20 to 19, so firmware vectors come before application
        /// vectors, and IDs outside that range are not read. Variables are named Var0, Var1 and so
        /// on in that order, and these are the names GetVarName returns.
        /// </summary>
        private void AddVarsToTable(ref BasicTable dataTable, ref int index)
        {
            IDataTable vectorTable = GetDataTable("VectorDef");
            int varIndex = 0;
            // Variables are fetched in blocks of at most 15.
            short dataLength = 15;
            for (short i = -20; i < 20; i++)
            {
                for (int j = 0; j < vectorTable.Rows.Count; j++)
                {
                    IDataTableRow dataRow = vectorTable.Rows[j];
                    // VectorDef stores values as objects, so ID, FirstIndex and VariableNum are
                    // parsed back from their string form. A value outside the short range would
                    // throw.
                    short vectorId = short.Parse(dataRow["ID"].ToString());
                    if (vectorId == i)
                    {

                        short firstIndex = short.Parse(dataRow["FirstIndex"].ToString());
                        short variableNum = short.Parse(dataRow["VariableNum"].ToString());
                        // Walks the vector's index range in steps of dataLength. With FirstIndex
                        // 100 and VariableNum 40, it reads 15 at 100 and 15 at 115. Only 10 then
                        // remain, so dataLength shrinks to 10 for the read at 130.
                        for (short k = firstIndex; k < firstIndex+variableNum; k = (short)(k + dataLength))
                        {
                            if ((firstIndex + variableNum) - k < dataLength)
                            {
                                dataLength =
                                    (short)
                                        ((firstIndex + variableNum) - k);
                            }
                            // Application variables are read at the index with its top bit cleared
                            // and recorded with a positive VarIndex. Firmware variables are read
                            // at the negated index and recorded with VarIndex -(k + p). GetVarName
                            // relies on these signs.
                            if (vectorId >= 0)
                            {
                                IList<IVariableValue> varValues;
                                // A failed read skips the whole block without adding rows, and Var
                                // numbering carries on with the next block that succeeds.
                                if (_variableObject.GetValuesByIndex((short)(k & 0x7fff), out varValues, dataLength))
                                {
                                    for (int p = 0; p < varValues.Count; p++)
                                    {
                                        var dataRow2 = new BasicTableRow(dataTable);
                                        dataRow2["Idx"] = varIndex;
                                        dataRow2["Var"] = "Var" + varIndex;
                                        // Uses the block start plus the position in the reply, so
                                        // with a block read at 115 the third value gets VarIndex
                                        // 117.
                                        dataRow2["VarIndex"] = k + p;
                                        dataRow2["Type"] = dataRow["Type"];
                                        dataRow2["Initial"] = varValues[p].ValueAsString;
                                        dataRow2["Block"] = "n/a";
                                        dataRow2["Instance"] = "Instance";

                                        varIndex++;
                                        dataTable.AddRow(dataRow2);
                                        index++;
                                    }
                                }
                            }
                            else
                            {
                                IList<IVariableValue> varValues;
                                if (_variableObject.GetValuesByIndex((short)(k*-1), out varValues, dataLength))
                                {
                                    for (int p = 0; p < varValues.Count; p++)
                                    {
                                        var dataRow2 = new BasicTableRow(dataTable);
                                        dataRow2["Idx"] = varIndex;
                                        dataRow2["Var"] = "Var" + varIndex;
                                        dataRow2["VarIndex"] = -(k + p);
                                        dataRow2["Type"] = dataRow["Type"];
                                        dataRow2["Initial"] = varValues[p].ValueAsString;
                                        dataRow2["Block"] = "n/a";
                                        dataRow2["Instance"] = "Instance";

                                        varIndex++;
                                        dataTable.AddRow(dataRow2);
                                        index++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a variable index from a definition to the Var name given by AddVarsToTable. A
        /// positive index is negated, so 5 looks for VarIndex -5, a firmware variable. Zero or
        /// negative indexes have the top bit cleared, so (short)0x8005, which is -32763, looks for
        /// VarIndex 5, an application variable.
        /// </summary>
        private string GetVarName(short index)
        {
            string varName = "";
            short temp = index;
            if (temp > 0)
            {
                temp = (short)((temp) * -1);
            }
            else
            {
                temp = (short)((temp) & 0x7FFF);
            }
            
            // Linear search over _varsTable, which must already be loaded. It stops at the first
            // match and returns an empty string when nothing matches.
            for (int i = 0; i < _varsTable.Rows.Count; i++)
            {
                IDataTableRow row = _varsTable.Rows[i];
                short tableIndex = short.Parse(row["VarIndex"].ToString());
                if (tableIndex == temp)
                {
                    varName = row["Var"].ToString();
                    break;
                }
            }

            return varName;
        }

        /// <summary>
        /// Selects the text pool AddTextsToTable reads: firmware texts use pool 2 and directory
        /// type 2, application texts pool 1 and directory type 1.
        /// </summary>
        protected enum TextType
        {
            FirmwareTexts = 1,
            ApplicationTexts = 2
        }

        /// <summary>
        /// Builds one row per text index with one column per language. Languages are read in order,
        /// language k from file number k + 1. For each language, records of type 11 are read from 1
        /// until a read fails, and recordNumber is reset before the next language.
        /// </summary>
        protected void AddTextsToTable(ref BasicTable dataTable, byte applicationNumber, ref int index, TextType textType)
        {
            List<ushort> offsets = new List<ushort>();
            List<string> texts = new List<string>();
            ushort recordNumber = 1;
            ushort fileNumber = 1;
            ushort poolNumber = 0;
            ushort fileType = 0;
            bool hasRecords = true;

            // Reads the language list from the device again; each name becomes a column, in file
            // order.
            var languages = GetLanguageList();
            for (var i = 0; i < languages.Count; i++)
            {
                dataTable.AddColumn(languages[i]);
            }
            for (int k = 0; k < languages.Count; k++)
            {
                hasRecords = true;
                while (hasRecords)
                {
                    switch (textType)
                    {
                        case TextType.FirmwareTexts:
                            poolNumber = 2;
                            fileType = 2;
                            break;
                        case TextType.ApplicationTexts:
                            poolNumber = 1;
                            fileType = 1;
                            break;
                    }

                    IVfsReadRecord vfsReadRecord = new NXVfsReadRecord(false)
                    {
                        Index = VfsCommand.VFS_RECORD_OBJ,
                        Pool = poolNumber,
                        DirectoryType = fileType,
                        DirectoryNumber = applicationNumber,
                        FileType = 4,
                        FileNumber = fileNumber,
                        RecordType = 11,
                        RecordNumber = recordNumber,
                        TransferBlock = 1
                    };

                    ushort byteCount;
                    byte[] data;
                    hasRecords = _vfsObject.SendRead(ref vfsReadRecord, out byteCount, out data);
                    if (hasRecords)
                    {
                        offsets.Clear();
                        texts.Clear();
                        // Record layout: the text count, then the text index of the first text,
                        // then one two-byte offset per text, then the string area. Offsets count
                        // from the start of the string area at byte 4 + 2 × count. With 3 texts it
                        // starts at byte 10, so a text at offset 6 is read from byte 16.
                        ushort textCount = CustomBitConverter.ToUInt16(data, 0, _isLittleEndian);
                        ushort baseIndex = CustomBitConverter.ToUInt16(data, 2, _isLittleEndian);
                        for (int i = 0; i < textCount; i++)
                        {
                            ushort offset = CustomBitConverter.ToUInt16(data, 4 + i * 2, _isLittleEndian);
                            offsets.Add(offset);
                        }
                        ushort dataStart = (ushort)(4 + (textCount * 2));
                        for (int i = 0; i < textCount; i++)
                        {
                            ushort numberOfChars = 0;
                            // Each text runs to a zero byte or to the end of the record; the zero
                            // byte is not included.
                            for (int j = dataStart + offsets[i]; j < data.Length; j++)
                            {
                                if (data[j] == 0)
                                {
                                    break;
                                }

                                numberOfChars++;
                            }
                            var text = Win1252Encoder.GetString(data, dataStart + offsets[i], numberOfChars);
                            texts.Add(text);
                            BasicTableRow dataRow;
                            // The first language creates the rows, with TextIndex set to baseIndex
                            // + i. Later languages take the existing row at position baseIndex + i
                            // - 1. That lines up only when the first language's texts start at
                            // index 1 and run contiguously, so that row position equals text index
                            // minus one.
                            if (fileNumber == 1)
                            {
                                dataRow = new BasicTableRow(dataTable);
                                dataRow["TextIndex"] = (baseIndex + i);
                            }
                            else
                            {
                                dataRow = (BasicTableRow)dataTable.Rows[baseIndex + i - 1];
                            }

                            // Fills the column of the language being read; file number n
                            // corresponds to entry n - 1 of the language list.
                            dataRow[languages[fileNumber - 1]] = text;
                            dataTable.AddRow(dataRow);
                            index++;
                        }
                        recordNumber++;
                    }
                }
                // Moves to the next language's file and restarts its records from 1.
                fileNumber++;
                recordNumber = 1;
            }
        }
        
        /// <summary>
        /// Lists the application's languages, one per file: file number n has a type 10 record
        /// whose bytes start with the language name. Files are read from 1 until a read fails or a
        /// record begins with a zero byte.
        /// </summary>
        private void AddLanguageTextsToTable(ref BasicTable dataTable,byte applicationNumber)
        {
            ushort fileNumber = 1;
            bool hasRecords = true;

            while (hasRecords)
            {
                IVfsReadRecord vfsReadRecord = new NXVfsReadRecord(false)
                {
                    Index = VfsCommand.VFS_RECORD_OBJ,
                    Pool = 1,
                    DirectoryType = 1,
                    DirectoryNumber = applicationNumber,
                    FileType = 4,
                    FileNumber = fileNumber,
                    RecordType = 10,
                    RecordNumber = 1,
                    TransferBlock = 1
                };

                ushort byteCount;
                byte[] data;
                hasRecords = _vfsObject.SendRead(ref vfsReadRecord, out byteCount, out data);
                if (hasRecords)
                {
                    // A record starting with a zero byte ends the list even though the read
                    // succeeded.
                    if (data[0] == 0)
                    {
                        break;
                    }
                    int numberOfChars = 0;
                    // Counts bytes up to a zero byte, capped at languageStringLength. "English"
                    // gives 7, and a name with more than 13 non-zero bytes is cut to 13.
                    while (data[numberOfChars] != 0)
                    {
                        numberOfChars++;
                        if (numberOfChars >= languageStringLength)
                            break;
                    }
                    var text = Win1252Encoder.GetString(data, 0, numberOfChars);
                    BasicTableRow dataRow = new BasicTableRow(dataTable);
                    dataRow["Language"] = text;
                    dataTable.AddRow(dataRow);
                    // The next file is read only after a non-empty name was found.
                    fileNumber++;
                }
            }
        }

        /// <summary>
        /// Returns the names from a new AppLanguages table in file order, so entry n is the
        /// language in file n + 1. The list is empty when there is no active application.
        /// </summary>
        private List<string> GetLanguageList()
        {
            List<string> languages = new List<string>();
            var langTable = GetDataTable("AppLanguages");
            for (int i = 0; i < langTable.Rows.Count; i++)
            {
                string language = langTable.Rows[i]["Language"].ToString();
                languages.Add(language);
            }

            return languages;
        }
    }
}
