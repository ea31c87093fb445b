/*
 * Builds the V100 drive's data model from tables read through the cached data table service:
 * application and firmware variable lists, plus menus and menu items that the data element factory
 * creates from references. Application variables are the rows of table M4T80. Firmware variables
 * start from table M3T92, whose rows name the module tables to scan; a row in those tables is
 * either a variable itself (tables 79 and 80) or a pointer that FindVariable follows recursively.
 * Each read of a variable property rebuilds its cache from the tables. Menu navigation starts at
 * M4T100, and GetMenu and GetMenuItems fall back to the factory when an element is not already of
 * the wanted type.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Platform.IO.Compression;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Variable;
using GARDEZO.Common.Utils.Conversion;
using RowCollection = GARDEZO.Core.Platform.Data.Collection.ICollection<object>;

namespace GARDEZO.Device.V100.Drive.Data
{
    public class V100DataModelService : IDataModelService
    {
        private readonly IDataCacheFactory _dataCacheFactory;
        private readonly IDataElementFactory _dataElementFactory;
        private readonly ICachedDataTableService _cachedDataTableService;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ILogger _logger;
        
        /// <summary>
        /// Holds the cache from the latest read of FirmwareVariables, and the next field the one
        /// from ApplicationVariables; each read builds a new cache and replaces the old one before
        /// using it.
        /// </summary>
        private IDataCache<IMtrReference, IVariable> _fwVars;
        private IDataCache<IMtrReference, IVariable> _appVars;

        public V100DataModelService(IDataCacheFactory dataCacheFactory, 
                                    IDataElementFactory dataElementFactory,
                                    ICachedDataTableService cachedDataTableService,
                                    IReferenceFactory referenceFactory,
                                    ILogger logger
            )
        {
            _dataCacheFactory = dataCacheFactory;
            _dataElementFactory = dataElementFactory;
            _cachedDataTableService = cachedDataTableService;
            _referenceFactory = referenceFactory;
            _logger = logger;
        }
        public string GetDataTypeName(ushort dataType)
        {
            return IecTypeConverter.GetDataTypeName(dataType);
        }

        public IEnumerable<IVariable> ApplicationVariables
        {
            get
            {
                // The table is read and the cache rebuilt on every access. The result is null, not
                // an empty sequence, when table M4T80 is not in the cache.
                _appVars = GetApplicationVariables();
                if (_appVars == null)
                {
                    return null;
                }
                return _appVars.GetCachedValues();
            }
        }

        public IEnumerable<IVariable> FirmwareVariables
        {
            get
            {
                _fwVars = GetFirmwareVariables();
                if (_fwVars == null)
                {
                    return null;
                }
                return _fwVars.GetCachedValues();
            }
        }
        
        /// <summary>
        /// Each accepted row becomes an ApplicationVariable whose reference is M4T80 with the row
        /// number. The variable is passed as both key and value, so the cache is keyed by its own
        /// reference.
        /// </summary>
        private IDataCache<IMtrReference, IVariable> GetApplicationVariables()
        {
            // The application table (M4T80) contains all variables.
            var applicationTable = _cachedDataTableService.GetCachedTable(_referenceFactory.CreateHmiMtrReference(4, 80, 0));

            if (applicationTable == null)
            {
                return null;
            }

            IDataCache<IMtrReference, IVariable> appVars = _dataCacheFactory.CreateMtrCache<IVariable>();
            
            // The 1-based counter doubles as the row number in the variable's reference, while the
            // data comes from Rows[i - 1]. For example, the third row (Rows[2]) becomes M4T80R3.
            for (int i = 1; i <= applicationTable.Rows.Count; i++)
            {
                string name = ((RowCollection)applicationTable.Rows[i - 1])["VarName"].ToString();
                // ushort.Parse and uint.Parse throw on text that is not a number or is out of
                // range, and nothing here catches the exception, so one such row ends the whole
                // build.
                ushort type = ushort.Parse(((RowCollection)applicationTable.Rows[i - 1])["Type"].ToString());
                uint address = uint.Parse(((RowCollection)applicationTable.Rows[i - 1])["Address"].ToString());

                // Names starting with "-" or "[" are skipped, as are types that IecTypeConverter
                // does not report as numeric. FindVariablesFromTable applies the same filter to
                // firmware variables.
                if (!name.StartsWith("-") && !name.StartsWith("[") && IecTypeConverter.IsNumeric(type))
                {
                    // Determine new virtual M and T: application table index + current row index.
                    ApplicationVariable newVariable = new ApplicationVariable(type, address, 4, 80, (short)i, name);

                    appVars.AddValueToCache(newVariable, newVariable);
                }
            }

            return appVars;
        }

        /// <summary>
        /// Each row of M3T92 names a module and a table. Rows with module 0 are skipped. Table 0
        /// means the module's tables 1, 2, 79 and 14 are scanned in that order; any other value
        /// scans only that table. For example, Table_MODULE 5 with Table_TABLE 0 reads M5T1, M5T2,
        /// M5T79 and M5T14.
        /// </summary>
        private IDataCache<IMtrReference, IVariable> GetFirmwareVariables()
        {
            // The indexes are hard coded.
            IDataTable serializableTable = _cachedDataTableService.GetCachedTable(_referenceFactory.CreateHmiMtrReference(3, 92, 0));
            if (serializableTable == null)
            {
                return null;
            }

            IDataCache<IMtrReference, IVariable> fwVars = _dataCacheFactory.CreateMtrCache<IVariable>();

            foreach (IDataTableRow row in serializableTable.Rows)
            {
                RowCollection rowCollection = row;
                // Convert.ToInt16 turns a null cell into 0, so a row with no module is skipped. A
                // value outside the short range throws.
                short moduleNumber = Convert.ToInt16(rowCollection["Table_MODULE"]);
                short tableNumber = Convert.ToInt16(rowCollection["Table_TABLE"]);

                if (moduleNumber != 0)
                {
                    if (tableNumber == 0)
                    {
                        foreach (var variable in FindVariablesFromTable(moduleNumber, 1))
                        {
                            fwVars.AddValueToCache(variable, variable);
                        }

                        foreach (var variable in FindVariablesFromTable(moduleNumber, 2))
                        {
                            fwVars.AddValueToCache(variable, variable);
                        }

                        foreach (var variable in FindVariablesFromTable(moduleNumber, 79))
                        {
                            fwVars.AddValueToCache(variable, variable);
                        }

                        foreach (var variable in FindVariablesFromTable(moduleNumber, 14))
                        {
                            fwVars.AddValueToCache(variable, variable);
                        }
                    }
                    else
                    {
                        foreach (var variable in FindVariablesFromTable(moduleNumber, tableNumber))
                        {
                            fwVars.AddValueToCache(variable, variable);
                        }
                    }
                }
            }

            return fwVars;
        }
        /// <summary>
        /// The table is fetched at row 0 only to count its rows; each row is then resolved
        /// separately. A missing table gives an empty list rather than null, so the callers'
        /// foreach loops need no null check.
        /// </summary>
        private IEnumerable<IVariable> FindVariablesFromTable(short module, short table)
        {
            List<IVariable> variables = new List<IVariable>();

            IDataTable dataTable = _cachedDataTableService.GetCachedTable(_referenceFactory.CreateHmiMtrReference(module, table, 0));

            if (dataTable == null)
            {
                return variables;
            }

            for (short i = 1; i <= dataTable.Rows.Count; i++)
            {
                // FindVariable may return null for rows that point nowhere; those rows are dropped
                // together with the filtered names and types.
                IVariable variable = FindVariable(module, table, i);
                if (variable != null
                    && !variable.Name.StartsWith("-")
                    && !variable.Name.StartsWith("[")
                    && IecTypeConverter.IsNumeric(variable.DataType))
                {
                    variables.Add(variable);
                }
            }

            return variables;
        }

        /// <summary>
        /// In tables 79 and 80 the row itself describes the variable through its name, type and
        /// address. In any other table the row holds a Var_MODULE/Var_TABLE/Var reference, and the
        /// method calls itself with that reference until it reaches table 79 or 80. For example, a
        /// row with 4, 80 and 7 resolves to the variable at M4T80R7. The table is requested with
        /// the row-level reference but is still indexed at row - 1.
        /// </summary>
        private IVariable FindVariable(short module, short table, short row)
        {
            IDataTable dataTable = _cachedDataTableService.GetCachedTable(_referenceFactory.CreateHmiMtrReference(module, table, row));

            if (dataTable == null)
            {
                return null;
            }
            
            if (table == 80 || table == 79)
            {
                string name = ((RowCollection)dataTable.Rows[row - 1])["VarName"].ToString();
                ushort type = ushort.Parse(((RowCollection)dataTable.Rows[row - 1])["Type"].ToString());
                uint address = uint.Parse(((RowCollection)dataTable.Rows[row - 1])["Address"].ToString());
                return new FirmwareVariable(type, address, module, table, row, name);
            }

            short desMod = short.Parse(((RowCollection)dataTable.Rows[row - 1])["Var_MODULE"].ToString());
            short desTab = short.Parse(((RowCollection)dataTable.Rows[row - 1])["Var_TABLE"].ToString());
            short desRow = short.Parse(((RowCollection)dataTable.Rows[row - 1])["Var"].ToString());

            // A zero in any part of the reference marks a row with no target. Such a row yields
            // null, which FindVariablesFromTable drops.
            if (desMod != 0 && desTab != 0 && desRow != 0)
            {
                return FindVariable(desMod, desTab, desRow);
            }

            return null;
        }

        /// <summary>
        /// Only MenuType.Main is handled, with its root at M4T100; every other menu type returns
        /// null.
        /// </summary>
        public IList<IMenuElement> GetRootMenu(MenuType menuType = MenuType.Main, IArchive supportArchive = null, Progress progress = null)
        {
            switch(menuType)
            {
                case Core.Drive.Data.MenuType.Main:
                    return GetRootMenu(_referenceFactory.CreateHmiMtrReference(4, 100, 0));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null when the factory does not produce an IMenu for the reference. Otherwise it
        /// returns the root's children, which V100Menu builds on first access.
        /// </summary>
        public IList<IMenuElement> GetRootMenu(IReference reference)
        {
            var rootMenu = _dataElementFactory.CreateMenuElement(reference) as IMenu;

            if (rootMenu == null)
                return null;

            return rootMenu.Children;
        }

        /// <summary>
        /// An element that is not already an IMenu is created again from its reference. The result
        /// is null if that still is not a menu.
        /// </summary>
        public IList<IMenuElement> GetMenu(IMenuElement reference)
        {
            var menu = reference as IMenu;

            if (menu == null)
            {
                return this.GetRootMenu(reference.Reference);
            }

            return menu.Children;
        }

        /// <summary>
        /// Elements that are already IMenuItem objects are used as they are, and the rest are
        /// created again from their reference. The output has one entry per input, and an entry is
        /// null when the factory does not give an IMenuItem.
        /// </summary>
        public IList<IMenuItem> GetMenuItems(IList<IMenuElement> references)
        {
            IList<IMenuItem> menuItems = new List<IMenuItem>();

            foreach (var reference in references)
            {
                var menuItem = reference as IMenuItem;
                menuItems.Add(menuItem ?? this.GetMenuItem(reference.Reference));
            }
            
            return menuItems;
        }

        /// <summary>
        /// Every reference is created through the factory. An entry is null when the result is not
        /// an IMenuItem, so the output count always equals the input count.
        /// </summary>
        public IList<IMenuItem> GetMenuItems(IList<IReference> references)
        {
            IList<IMenuItem> menuItems = new List<IMenuItem>();

            foreach (var reference in references)
            {
                menuItems.Add(this.GetMenuItem(reference));
            }

            return menuItems;
        }

        private IMenuItem GetMenuItem(IReference reference)
        {
            return _dataElementFactory.CreateMenuElement(reference) as IMenuItem;
        }

        /// <summary>
        /// Each call rebuilds the requested list from the tables, and a missing source table gives
        /// null. Any type other than Application or Firmware throws NotSupportedException.
        /// </summary>
        public IEnumerable<IVariable> GetVariables(VariableType type, IArchive supportArchive = null)
        {
            switch (type)
            {
                case VariableType.Application:
                    return ApplicationVariables;
                case VariableType.Firmware:
                    return FirmwareVariables;
                default:
                    throw new NotSupportedException(string.Format("{0} Not supported in V100.", type));
            }
        }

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
