/*
 * Builds the menu tree and the variable lists for NX drives from database tables and from vdb
 * files embedded in the assembly. The tables come from the injected connection, or from a supplied
 * vcn or mdb archive opened for the drive's active application. GetRootMenu reads the AppNodes
 * rows in order and uses each row's Level to move a current-parent pointer up or down while it
 * adds group, parameter and value nodes. Some group rows get extra children: a system submenu from
 * systemmenu.vdb, or an option-board submenu from option.vdb for boards the init object reports as
 * present. GetVariables returns application variables from the Vars table, or firmware variables
 * from fwp.vdb for NXP only.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;
using GARDEZO.Device.NXBase.Drive.Data.Base;
using GARDEZO.Device.NXBase.Drive.Data.VCN;
using GARDEZO.Device.NXBase.Drive.Data.System;
using GARDEZO.Device.NXBase.Drive.Data.Option;
using GARDEZO.Device.NXBase.Variable;
using System.IO;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.DataTable.Vdb;

namespace GARDEZO.Device.NXBase.Drive.Data
{
    /// <summary>
    /// Several interface members are kept only to satisfy IDataModelService and throw when called.
    /// </summary>
    public class NXDataModelService : IDataModelService
    {
        #region Variables
        /// <summary>
        /// These names must match the manifest resource names exactly, because GetEmbeddedResource
        /// looks them up by name with no other fallback.
        /// </summary>
        private const string LanguagesFileName = "GARDEZO.Device.NXBase.Drive.Data.languages.vdb";
        private const string OptionFileName = "GARDEZO.Device.NXBase.Drive.Data.option.vdb";
        private const string SystemFileName = "GARDEZO.Device.NXBase.Drive.Data.systemmenu.vdb";
        private const string vdbFileName = "GARDEZO.Device.NXBase.Drive.Data.fwp.vdb";
        private const string VcnInfoFileName = "vcninfo.ini";

        private readonly IDbConnectionFactory _dbConnectionFactory;
        private readonly IDbConnection _dataTableConnection;
        private readonly IVariableValueService _variableValueService;
        private readonly IDeviceInfoService _deviceInfoService;
        private readonly IInitObject _initObject;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;
        private readonly DeviceType _deviceType;

        /// <summary>
        /// Passed unchanged into every menu node and menu item created here, and false unless the
        /// caller sets it.
        /// </summary>
        private readonly bool _isLittleEndian;
        #endregion

        public NXDataModelService(IDbConnectionFactory dbConnectionFactory,
                                    IDbConnection dataTableConnection,
                                    IVariableValueService variableValueService,
                                    IDeviceInfoService deviceInfoService,
                                    IInitObject initObject,
                                    DeviceType deviceType,
                                    IReferenceFactory referenceFactory,
                                    ILogger logger,
                                    bool isLittleEndian = false)
        {
            _dbConnectionFactory = dbConnectionFactory;
            _dataTableConnection = dataTableConnection;
            _variableValueService = variableValueService;
            _deviceInfoService = deviceInfoService;
            _initObject = initObject;
            _referenceFactory = referenceFactory;
            _logger = logger;
            _deviceType = deviceType;

            _isLittleEndian = isLittleEndian;
        }

        #region Interface Methods
        public String GetDataTypeName(ushort dataType)
        {
            return IecTypeConverter.GetDataTypeName(dataType);
        }

        /// <summary>
        ///  Create connection from vcn or mdb file
        /// </summary>
        private IDbConnection GetConnectionFromDbArchive(IArchive supportArchive)
        {
            // An mdb archive already implements IDbArchive and is used as is; any other archive,
            // such as a vcn zip, is wrapped so it can expose the same connection call.
            IDbArchive dbArchive = supportArchive as IDbArchive;
            if (dbArchive == null)//supportArchive is vcn file (zipfilearchive)
                dbArchive = new VcnMdbArchive(supportArchive);

            // The archive can hold data for several applications, so the id of the application
            // currently active on the drive chooses which one to open.
            string currentApplicationId = GetCurrentApplicationId();
            return dbArchive.GetDbConnection(currentApplicationId, _dbConnectionFactory);
        }

        /// <summary>
        ///  Create datatable from vcn or mdb file
        /// </summary>
        /// <param name="supportArchive">Vcn/Mdb archive</param>
        public IDataTable GetTable(String name, IArchive supportArchive)
        {
            // With no archive, the table is read from the connection injected in the constructor.
            IDbConnection currentConnection = supportArchive == null
                                                ? _dataTableConnection
                                                : GetConnectionFromDbArchive(supportArchive);
            try
            {
                return currentConnection.GetDataTable(name);
            }
            finally
            {
                // The finally runs whether GetDataTable returns or throws, so the connection is
                // released in both cases and the caller only gets a table that was read before
                // disposal.
                currentConnection.Dispose();
            }
        }

        public IList<IMenuElement> GetRootMenu(MenuType menuType = MenuType.Main, IArchive supportArchive = null, Progress progress = null)
        {
            // Quick menus are not built from this data, so the call fails at once, before any
            // connection is opened.
            if (menuType == MenuType.Quick)
                throw new ArgumentException("menuType");

            IDbConnection dbConnection = supportArchive == null ?
                                _dataTableConnection
                                : GetConnectionFromDbArchive(supportArchive);

            IList<IMenuElement> menu = new List<IMenuElement>();

            //LOADING ANIMATION
            progress?.Invoke(Phase.DatabaseComponent, 1, 7);
            // The tree loop below needs these rows in an order where every row comes after the
            // group it belongs to, because it only ever attaches a row to nodes already created.
            IDataTable appNodes = dbConnection.GetDataTable("AppNodes", "Index");
            progress?.Invoke(Phase.DatabaseComponent, 2, 7);
            IDataTable values = dbConnection.GetDataTable("Values");
            progress?.Invoke(Phase.DatabaseComponent, 3, 7);
            IDataTable parameters = dbConnection.GetDataTable("Parameters");
            progress?.Invoke(Phase.DatabaseComponent, 4, 7);
            IDataTable vars = dbConnection.GetDataTable("Vars");
            progress?.Invoke(Phase.DatabaseComponent, 5, 7);
            IDataTable convPairs = dbConnection.GetDataTable("ConvPairs");
            progress?.Invoke(Phase.DatabaseComponent, 6, 7);
            IDataTable fwTexts = dbConnection.GetDataTable("FirmwareTexts");//fwTexts IN DATABASE!
            progress?.Invoke(Phase.DatabaseComponent, 7, 7);
            IDataTable appTexts = dbConnection.GetDataTable("ApplicationTexts");

            // All eight tables are read before this call. The nodes built later keep using these
            // table objects, not the connection.
            dbConnection.Dispose();

            // Both datasets are opened from embedded resources once per call and shared by every
            // option-board submenu built in the loop.
            IDataSet optionDataSet = new VdbFile(GetEmbeddedResource(OptionFileName));
            IDataSet langDataSet = new VdbFile(GetEmbeddedResource(LanguagesFileName));

            // Holds only the slots whose board was identified. CreateOptionMenu skips any slot
            // missing from this map.
            Dictionary<TypeOfDevice, NXOptionBoard> optionBoards = GetOptionBoards();

            // oldLevel is the level of the last group row. oldLevelVar is the level a Var row
            // needs in order to attach to the last group. menuIndex numbers the top-level groups
            // starting from 1.
            int currentLevel = 0;
            int oldLevel = 0;
            int oldLevelVar = 0;
            int menuIndex = 1;

            // rootNode is the parent for the next group row, oldRootNode is the last group
            // created, and oldRootNodeVar is the parent for the next Var row.
            INXMenu rootNode = null;
            INXMenu oldRootNode = null;
            INXMenu oldRootNodeVar = null;

            bool hasSystemNode = false;

            // Tree generation
            foreach (IDataTableRow row in appNodes.Rows)
            {
                // Convert.ToInt32 throws on a Level that is not numeric, and the exception leaves
                // GetRootMenu.
                currentLevel = Convert.ToInt32(row["Level"]);
                #region Tree
                // Group and System rows build the same kind of node. They differ only through the
                // TextSource, TextIndex and ExpBoardSlot checks below.
                if (row["Type"]?.ToString() == "Group" || row["Type"]?.ToString() == "System")
                {
                    // Aktif group'un sonucunda bir node mu ciktik ?
                    if (currentLevel < oldLevel)
                    {
                        // Climbs one Parent per level dropped. For example, after groups at levels
                        // 0, 1 and 2, rootNode is the level-1 group; a new group at level 0 takes
                        // two steps, to the level-0 group and then to its parent. If that parent
                        // is null, the new group becomes a top-level entry.
                        for (int i = 0; i < oldLevel - currentLevel; i++)
                        {
                            if (rootNode != null)
                                rootNode = rootNode.Parent;
                        }
                    }
                    // Aktif group'un icerisine mi girdik ?
                    else if (currentLevel > oldLevel)
                    {
                        // However many levels deeper the row is, the last group becomes the
                        // parent. A jump of two levels therefore nests only one level down.
                        rootNode = oldRootNode;
                    }

                    if (row["TextSource"]?.ToString() == "Firmware")
                    {
                        // This is a plain string compare on the text index. The flag it sets is
                        // cleared at once after the system submenu is built, so it affects only
                        // this row.
                        if (row["TextIndex"]?.ToString() == "491")
                        {
                            hasSystemNode = true;
                        }
                    }


                    oldRootNode = new NXVCNMenu(row, vars, _variableValueService, _referenceFactory, _isLittleEndian);
                    oldLevel = currentLevel;

                    // Only groups with no parent get a MenuIndex here, numbered "1", "2" and so on
                    // in row order. Nested groups are not numbered by this loop.
                    if (rootNode == null)
                    {
                        menu.Add(oldRootNode);
                        oldRootNode.MenuIndex = menuIndex.ToString();

                        menuIndex++;
                    }
                    else
                        rootNode.AddChild(oldRootNode);

                    if (hasSystemNode)
                    {
                        // CreateSystemMenu only adds children to this node and never reassigns it,
                        // so the node is unchanged after the call.
                        CreateSystemMenu(ref oldRootNode, fwTexts);
                        hasSystemNode = false;
                    }

                    //add option boards to menu
                    if (!string.IsNullOrEmpty(row["ExpBoardSlot"]?.ToString()))
                    {
                        // The firmware text table from the languages file supplies the names used
                        // inside option-board submenus.
                        var optionBoardsText = langDataSet["FWTEXTS1"];
                        // Slot letters other than A to E, or slots with no identified board, leave
                        // the group unchanged.
                        CreateOptionMenu(row["ExpBoardSlot"]?.ToString(), ref oldRootNode, optionBoards, optionDataSet, optionBoardsText);
                    }

                    // Var rows that follow attach to this group when they sit one level below it.
                    // For example, a group at level 2 expects its Var rows at level 3.
                    oldRootNodeVar = oldRootNode;
                    oldLevelVar = currentLevel + 1;
                }
                #endregion

                #region Parameter
                else if (row["Type"]?.ToString() == "Var")
                {
                    // A Var row shallower than expected climbs from the current var parent. For
                    // example, with oldLevelVar 3, a Var at level 2 takes one step and attaches to
                    // the group's parent, as a sibling of the group.
                    if (currentLevel < oldLevelVar)
                    {
                        for (int i = 0; i < oldLevelVar - currentLevel; i++)
                        {
                            if (oldRootNodeVar != null)
                                oldRootNodeVar = oldRootNodeVar.Parent;
                        }
                    }
                    // A Var row at the same level or deeper leaves the parent where it is, so
                    // deeper Var rows never descend into a new node.
                    oldLevelVar = currentLevel;

                    // Letter P builds a parameter from the Parameters table and letter V builds a
                    // value from the Values table. Rows with any other letter, and rows of any
                    // other Type, add nothing.
                    if (row["Letter"]?.ToString() == "P")
                    {
                        if (oldRootNodeVar != null)
                            oldRootNodeVar.AddChild(
                            new NXVCNParameter(row, parameters, vars, convPairs, fwTexts, appTexts,
                                                    _variableValueService, _referenceFactory, _isLittleEndian));
                    }
                    else if (row["Letter"]?.ToString() == "V")
                    {
                        oldRootNodeVar?.AddChild(
                        new NXVCNValue(row, values, vars, convPairs, fwTexts, appTexts,
                                                _variableValueService, _referenceFactory, _isLittleEndian));
                    }

                }
                #endregion
            }

            // Only top-level groups are in this list; everything else is reached through their
            // children.
            return menu;
        }

        /// <summary>
        /// Turns a slot-linked group into the submenu of the board in that slot. It renames the
        /// group and then walks the board's option table by LEVEL in the same way as the main tree.
        /// </summary>
        private void CreateOptionMenu(string slot, ref INXMenu menu, Dictionary<TypeOfDevice, NXOptionBoard> boards, IDataSet options, IDataTable fwTexts)
        {
            //including only Existing slots
            byte targetBoard;
            // targetBoard is the slot number, 1 to 5 for A to E, and is passed to every option
            // item built for this board.
            TypeOfDevice currentDevice;
            switch (slot)
            {
                case "A":
                    targetBoard = 1;
                    currentDevice = TypeOfDevice.OptionCardSlotA;
                    break;
                case "B":
                    targetBoard = 2;
                    currentDevice = TypeOfDevice.OptionCardSlotB;
                    break;
                case "C":
                    targetBoard = 3;
                    currentDevice = TypeOfDevice.OptionCardSlotC;
                    break;
                case "D":
                    targetBoard = 4;
                    currentDevice = TypeOfDevice.OptionCardSlotD;
                    break;
                case "E":
                    targetBoard = 5;
                    currentDevice = TypeOfDevice.OptionCardSlotE;
                    break;
                default:
                    return;
            }
            // With no board identified in the slot, the group keeps its database name and gets no
            // option children.
            if (!boards.ContainsKey(currentDevice))
                return;
            // For example, slot "B" with board name X renames the group to "B:X".
            menu.ChangeName($"{slot}:{boards[currentDevice].BoardName}");


            try
            {
                // The option table is looked up by the text of the board type. Any failure from
                // here on is caught and logged below.
                IDataTable table = options[boards[currentDevice].BoardType.ToString()];
                int oldLevel = 0;

                // newNode is the parent for the next GROUP row and tempNode is the last node
                // created. Both start at the slot's group.
                INXMenu rootNode = menu;
                INXMenu newNode = rootNode;
                INXMenu tempNode = rootNode;

                int index = 1;
                int subIndex = 1;
                foreach (IDataTableRow row in table.Rows)
                {
                    if (row["NODETYPE"]?.ToString() == "GROUP")
                    {
                        int currentLevel = Convert.ToInt32(row["LEVEL"]);
                        #region Tree

                        // Go back to root node
                        if (currentLevel < oldLevel)
                        {
                            for (int i = 0; i < oldLevel - currentLevel; i++)
                            {
                                if (newNode != null)
                                    newNode = newNode.Parent;
                            }
                        }
                        // Go to next node
                        else if (currentLevel > oldLevel)
                        {
                            // As in the main tree, going deeper makes the last created group the
                            // parent. On the first deeper row that is still the slot's group.
                            newNode = tempNode;
                        }

                        if (newNode == null)
                        {
                            // If climbing runs past the top, groups fall back to being children of
                            // the slot's group.
                            newNode = menu;
                        }


                        // The index counter is shared by every group at every depth. Under parent
                        // index "3", the first group is "3.1", and a group nested inside it is
                        // "3.1.2" rather than "3.1.1".
                        tempNode = new NXOptionMenu(boards[currentDevice].BoardType.ToString(), row, options, fwTexts, $"{newNode.MenuIndex}.{index++}");
                        oldLevel = currentLevel;

                        newNode.AddChild(tempNode);

                        #endregion
                    }
                    else if (row["NODETYPE"]?.ToString() == "PARAMETER" && tempNode != null)
                    {
                        #region Parameter

                        // The subIndex counter is never reset between groups. If group "3.1" has
                        // two parameters numbered 1 and 2, the first parameter of the next group
                        // is numbered 3. Because tempNode starts as the slot's group, parameter
                        // rows that come before any group attach to the slot's group.
                        tempNode.AddChild(new NXOptionMenuItem(targetBoard, boards[currentDevice].BoardType.ToString(), row, options, fwTexts,
                                                                _variableValueService, _referenceFactory, _isLittleEndian, $"{tempNode.MenuIndex}.{subIndex++}"));
                        #endregion
                    }
                }
            }
            catch (Exception e)
            {
                // Nodes added before the failure stay in the menu, and the main tree building goes
                // on.
                _logger.Error($"Failed to create option board {boards[currentDevice].BoardName} menu!", e);
            }
        }

        /// <summary>
        /// Fills a system group with the menu that systemmenu.vdb defines for this device type. It
        /// uses the same level walk as the main tree, but starts from the given group. It has no
        /// catch, so parse or lookup errors leave GetRootMenu.
        /// </summary>
        private void CreateSystemMenu(ref INXMenu menu, IDataTable fwTexts)
        {
            IDataSet systemDataSet = new VdbFile(GetEmbeddedResource(SystemFileName));

            IDataTable systemMenuRows = GetSystemTable(systemDataSet, _deviceType);

            INXMenu rootNode = menu;
            // The first GROUP row at level 0 attaches to the given group itself. Parameter rows
            // before any group also attach to it.
            INXMenu newNode = menu;

            int oldLevel = 0;
            foreach (IDataTableRow row in systemMenuRows.Rows)
            {
                if (row["NODETYPE"]?.ToString() == "GROUP")
                {
                    int currentLevel = Convert.ToInt32(row["LEVEL"]);
                    #region Tree

                    // Aktif group'un sonucunda bir node mu ciktik ?
                    if (currentLevel < oldLevel)
                    {
                        for (int i = 0; i < oldLevel - currentLevel; i++)
                        {
                            if (rootNode != null)
                                rootNode = rootNode.Parent;
                        }
                    }
                    // Aktif group'un icerisine mi girdik ?
                    else if (currentLevel > oldLevel)
                    {
                        rootNode = newNode;
                    }

                    newNode = new NXSystemMenu(row);
                    oldLevel = currentLevel;

                    // Climbing above the given group can leave rootNode null, and then the group
                    // row is dropped.
                    rootNode?.AddChild(newNode);

                    #endregion
                }
                else if (row["NODETYPE"]?.ToString() == "PARAMETER" && newNode != null)
                {
                    #region Parameter

                    newNode.AddChild(new NXSystemMenuItem(row, fwTexts, _variableValueService, _referenceFactory, _isLittleEndian));

                    #endregion
                }
            }
        }

        [Obsolete]
        public IList<IMenuElement> GetRootMenu(IReference reference)
        {
            // Menus are built only from archives or the database connection here, so the
            // reference-based lookup always throws.
            throw new NotImplementedException("Not supportted with NX devices!");
        }

        public IList<IMenuElement> GetMenu(IMenuElement reference)
        {
            // Leaf items are not IMenu, so they give null rather than an empty list.
            IMenu parentMenu = reference as IMenu;
            if (parentMenu == null)
                return null;

            return parentMenu.Children;
        }

        /// <summary>
        /// The result has the same length and order as the input. Elements that are not IMenuItem
        /// become null entries instead of being removed.
        /// </summary>
        public IList<IMenuItem> GetMenuItems(IList<IMenuElement> references)
        {
            List<IMenuItem> list = new List<IMenuItem>();
            foreach (var reference in references)
            {
                var menuItem = reference as IMenuItem;
                list.Add(menuItem);
            }
            return list;
        }
        
        [Obsolete]
        public IList<IMenuItem> GetMenuItems(IList<IReference> references)
        {
            throw new NotImplementedException("Not supportted with NX devices!");
        }

        /// <summary>
        /// Application variables can come from the injected connection or from an archive. Firmware
        /// variables exist only for NXP, and every other type throws.
        /// </summary>
        public IEnumerable<IVariable> GetVariables(VariableType type, IArchive supportArchive = null)
        {
            switch (type)
            {
                case VariableType.Application:
                    return GetApplicationVariables(supportArchive);
                case VariableType.Firmware:
                    if(_deviceType == DeviceType.NXP)
                        return GetFirmwareVariables();
                    throw new NotSupportedException($"{type} Not supported in this device type.");
                case VariableType.IVariable:
                    throw new NotSupportedException($"{type} Not supported in NX.");
                default:
                    throw new NotSupportedException($"{type} Not supported in NX.");
            }
        }
        #endregion

        /// <summary>
        /// NXP and any device type not listed both map to "NXP", which is the TARGET value searched
        /// in the system menu table.
        /// </summary>
        private static String GetTypeName(DeviceType type)
        {
            switch (type)
            {
                case DeviceType.NXL:
                    return "NXL";
                case DeviceType.NXS:
                    return "NXS";
                case DeviceType.NXP:
                default:
                    return "NXP";
            }
        }

        private String GetCurrentApplicationId()
        {
            String appId = String.Empty;
            // The current-application info is converted to a byte, and values 1 to 10 pick the
            // matching id. Any other number leaves the id empty, and text that is not a number in
            // 0 to 255 throws from Convert.ToByte.
            switch (Convert.ToByte(_deviceInfoService.GetInfo(DeviceInfoType.NX_Application_CurrentApplication)))
            {
                case 1:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application1_Id);
                    break;
                case 2:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application2_Id);
                    break;
                case 3:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application3_Id);
                    break;
                case 4:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application4_Id);
                    break;
                case 5:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application5_Id);
                    break;
                case 6:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application6_Id);
                    break;
                case 7:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application7_Id);
                    break;
                case 8:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application8_Id);
                    break;
                case 9:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application9_Id);
                    break;
                case 10:
                    appId = _deviceInfoService.GetInfo(DeviceInfoType.NX_Application10_Id);
                    break;
            }
            return appId;
        }

        private Dictionary<TypeOfDevice, NXOptionBoard> GetOptionBoards()
        {
            // NXL drives are checked only for slots B and C; other types are checked for A to E.
            // The loop increments the enum value, so it visits every enum value between the two
            // slots.
            TypeOfDevice startDevice = TypeOfDevice.OptionCardSlotA;
            TypeOfDevice endDevice = TypeOfDevice.OptionCardSlotE;

            if (_deviceType == DeviceType.NXL)
            {
                startDevice = TypeOfDevice.OptionCardSlotB;
                endDevice = TypeOfDevice.OptionCardSlotC;
            }

            Dictionary<TypeOfDevice, NXOptionBoard> boards = new Dictionary<TypeOfDevice, NXOptionBoard>();
            for (TypeOfDevice i = startDevice; i <= endDevice; i++)
            {
                // Only slots for which the init object returns identification data get an entry,
                // keyed by that slot.
                if (_initObject.GetDeviceData(i, out IIdentificationStructure id, out _))
                {
                    boards.Add(i, new NXOptionBoard(id));
                }
            }
            return boards;
        }

        private static IDataTable GetSystemTable(IDataSet systemMenuFile, DeviceType type)
        {
            // Finds the first SYSTEMMENUS row whose TARGET equals the device name. That row's MENU
            // value names the table holding the actual menu.
            var row = systemMenuFile["SYSTEMMENUS"].Rows.Select("TARGET", GetTypeName(type), SelectQuery.Equals)[0];
            var menuName = row["MENU"]?.ToString();
            return systemMenuFile[menuName];
        }


        private static Stream GetEmbeddedResource(string name)
        {
            // GetManifestResourceStream returns null when no resource has this exact name.
            return typeof(NXDataModelService).Assembly.GetManifestResourceStream(name);
        }


        #region Firmware & Application Variables
        /// <summary>
        /// Reads each ADDRESSES row of fwp.vdb into a variable with its name, IEC type number,
        /// index and instance.
        /// </summary>
        protected IEnumerable<IVariable> GetFirmwareVariables()
        {
            Stream vdbStream = null;

            List<IVariable> firmwareVars = new List<IVariable>();
            // Any exception while reading or parsing ends the loop. The list is then returned with
            // whatever rows were parsed before it.
            try
            {
                vdbStream = GetEmbeddedResource(vdbFileName);
                IDataSet vdbFile = new VdbFile(vdbStream);
                // Firmware tanımlı olan variable'ları oku
                var addressesTable = vdbFile["ADDRESSES"];

                if (addressesTable.Rows.Count > 0)
                {
                    foreach (IDataTableRow row in addressesTable.Rows)
                    {
                        short varIndex = short.Parse(row["INDEX"].ToString());
                        ushort dataType = IecTypeConverter.GetDataTypeNumber(row["TYPE"].ToString());

                        firmwareVars.Add(new NXVariable(row["NAME"].ToString(), dataType, varIndex, row["INSTANCE"].ToString()));
                    }
                }
            }
            catch (Exception) { } // will return empty list.
            finally
            {
                // Closing in finally releases the resource stream on both the success path and the
                // failure path.
                vdbStream?.Close();
            }

            return firmwareVars;
        }

        /// <summary>
        /// Unlike the firmware path, parse errors here are not caught, so a bad VarIndex or Type
        /// propagates to the caller.
        /// </summary>
        protected IEnumerable<IVariable> GetApplicationVariables(IArchive supportArchive = null)
        {
            List<IVariable> appVars = new List<IVariable>();

            IDataTable table = null;

            IDbConnection currentConnection = supportArchive == null ? _dataTableConnection : GetConnectionFromDbArchive(supportArchive);
            table = currentConnection.GetDataTable("Vars");

            if (table != null && table.Rows.Count > 0)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    IDataTableRow row = table.Rows[i];

                    // short.Parse throws on text that is not numeric or is outside the range of a
                    // short.
                    short varindex = short.Parse(row["VarIndex"].ToString());
                    // Index 0 olanlar dahil edilmeyecek !!!
                    if (varindex > 0)
                    {
                        ushort dataType = IecTypeConverter.GetDataTypeNumber(row["Type"].ToString());

                        appVars.Add(new NXVariable(row["Var"].ToString(), dataType, varindex, row["Instance"].ToString()));
                    }
                }
            }

            return appVars;
        }
        #endregion

        public IList<IRestoreReference> GetParameterRestoreList()
        {
            throw new NotImplementedException();
        }

        public void StartStopParameterRestore(bool start)
        {
            throw new NotImplementedException();
        }

        public bool SetPassword(string password)
        {
            throw new NotImplementedException();
        }
    }
}
