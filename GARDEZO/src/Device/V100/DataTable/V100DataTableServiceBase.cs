/*
 * Provides the shared base for loading device data tables: it reads and caches column layouts per
 * module/table reference and leaves fetching the table data to a derived class through
 * GetDataTableToCache. Binary tables get their columns from GetColumnInfo responses that list
 * names, type codes and sizes, while text tables get them from named cells in row 0. After a
 * layout is cached, the indexing table at reference 9,204,0 is searched for the table's titlePtr,
 * using CachedDataTableService when one has been supplied. GetTable loads the table afresh on
 * every call; only column layouts are cached here.
 */
#region

using System;
using System.Collections.Generic;
using System.Globalization;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.DataTable;

#endregion

namespace GARDEZO.Device.V100.DataTable
{
    public abstract class V100DataTableServiceBase : IDataTableService
    {
        /// <summary>
        /// Column layouts per module/table reference; only successful loads are stored, so a failed
        /// load is tried again next time.
        /// </summary>
        private readonly IDataCache<IMtReference, IList<V100DataTableColumn>> _columns;
        protected readonly IReferenceFactory ReferenceFactory;
        /// <summary>
        /// Fetched on the first AddToCache that needs it and kept after that; while it stays null,
        /// each later call fetches it again.
        /// </summary>
        private IDataTable _indexingTable;
        private readonly IMtReference _idexingTableIndex;

        /// <summary>
        /// Can be set after construction; when it is null, the indexing table lookup is skipped.
        /// </summary>
        public ICachedDataTableService CachedDataTableService
        {
            private get;
            set;
        }

        // ReSharper disable once InconsistentNaming
        protected ILogger Logger { get; private set; }
        protected IDataTableObject DataTableObject { get; private set; }

        protected V100DataTableServiceBase(IDataCacheFactory cacheFactory, IDataTableObject dataTableObject, IReferenceFactory referenceFactory, ILogger logger, ICachedDataTableService cachedDataTableService = null)
        {
            ReferenceFactory = referenceFactory;
            Logger = logger;
            DataTableObject = dataTableObject;
            CachedDataTableService = cachedDataTableService;
            _columns = cacheFactory.CreateMtCache<IList<V100DataTableColumn>>();
            _idexingTableIndex = ReferenceFactory.CreateHmiMtrReference(9, 204, 0);
        }

        /// <summary>
        /// Returns the cached list when present; otherwise it loads the list and caches only a
        /// non-null result, so callers can get null when loading fails.
        /// </summary>
        protected IList<V100DataTableColumn> GetDataTableColumns(IMtReference index)
        {
            IList<V100DataTableColumn> columns = _columns.GetValueFromCache(index);
            if (columns != null)
            {
                return columns;
            }

            columns = GetDataTableColumnsToCache(index);
            if (columns != null)
            {
                AddToCache(index, columns);
            }
            
            return columns;
        }

        /// <summary>
        /// Returns the columns in the drive's order, or null as soon as a binary response is
        /// missing, short or malformed, or a text type cell can't be read. A text table with no
        /// name in cell 1 gives an empty list.
        /// </summary>
        private IList<V100DataTableColumn> GetDataTableColumnsToCache(IMtReference index)
        {
            var cols = new List<V100DataTableColumn>();
            if (!ParsingRules.IsTextTable(index.Table))
            {
                var firstRow = 0;
                var firstStuckrow = 0;
                while (true)
                {
                    byte[] data;
                    byte status;
                    if (!DataTableObject.GetColumnInfo(index, (ushort)(firstRow + 1), out data, out status))
                    {
                        Logger.ErrorWithFormat("Unable to load column info M{0}, T{1}. No data in column info.", index.Module, index.Table);
                        return null;
                    }

                    if (data == null || data.Length < 4)
                    {
                        Logger.ErrorWithFormat("Unable to load column info M{0}, T{1}. Column info too short.", index.Module, index.Table);
                        return null;
                    }

                    var pos = 0;
                    // Each response starts with two big-endian 16-bit values: the first is added
                    // to firstRow and the second is the last row. The rest is a list of
                    // NUL-terminated names, each followed by a big-endian 16-bit type and a
                    // big-endian 16-bit size.
                    firstRow += (data[pos++] << 8) + data[pos++];
                    var lastRow = (data[pos++] << 8) + data[pos++];
                    var str = string.Empty;
                    // Example: the bytes 0,3,0,3,'A',0,0,1,0,4 give firstRow 3, lastRow 3 and one
                    // column A with type 1 and size 4, and the outer loop then ends.
                    while (pos < data.Length)
                    {
                        if (data[pos] != 0)
                        {
                            str += ((char)data[pos++]).ToString();
                            continue;
                        }

                        // Skip zero.
                        pos++;
                        // A name must be followed by four bytes for type and size, or the whole
                        // load fails.
                        if (pos + 4 > data.Length)
                        {
                            Logger.ErrorWithFormat("Unable to load column info M{0}, T{1}. Column info too short.", index.Module, index.Table);
                            return null;
                        }

                        var type = (data[pos++] << 8) + data[pos++];
                        // Every code from 801 to 899 is stored as the single value 0x10.
                        if (type > 800 && type < 900)
                        {
                            type = 0x10; // Type CHAR.
                        }

                        var size = (data[pos++] << 8) + data[pos++];

                        cols.Add(new V100DataTableColumn(str, type, size));
                        str = string.Empty;
                    }

                    // All column info has arrived once firstRow reaches lastRow.
                    if (firstRow == lastRow)
                    {
                        break;
                    }

                    // firstStuckrow counts the passes that did not finish; the 102nd such pass
                    // fails the load.
                    if (firstStuckrow++ > 100)
                    {
                        Logger.ErrorWithFormat("Unable to load column info M{0}, T{1}. Got stuck in a loop.", index.Module, index.Table);
                        return null;
                    }
                }
            }
            else
            {
                // Read column info from server cell.
                var i = 1;
                // Column i's name is in cell "i" of row 0 and its type in cell "i+1000", so column
                // 3 uses cells 3 and 1003; the first empty or unreadable name cell ends the list.
                while (true)
                {
                    IReference reference = ReferenceFactory.CreateHmiMtrReference(index.Module, index.Table, 0);
                    string value;
                    byte status;
                    if (!DataTableObject.GetCellAsString(reference, Convert.ToString(i), out value, out status) || string.IsNullOrEmpty(value))
                    {
                        break;
                    }

                    string typeValue;
                    // When the type cell read fails, no column info is returned.
                    if (DataTableObject.GetCellAsString(reference, Convert.ToString(i + 1000), out typeValue, out status))
                    {
                        ushort type = 0;
                        var size = 0;
                        // An empty type cell gives type 0 and size 0; otherwise the size comes
                        // from IecTypeConverter for the parsed type.
                        if (!string.IsNullOrEmpty(typeValue))
                        {
                            type = Convert.ToUInt16(typeValue);
                            size = IecTypeConverter.GetIecSize(type);
                        }

                        i++;
                        cols.Add(new V100DataTableColumn(value, type, size));
                    }
                    else
                    {
                        Logger.ErrorWithFormat("Unable to load column info M{0}, T{1}. Type cell could not be read.", index.Module, index.Table);
                        return null;
                    }
                }
            }

            return cols;
        }

        /// <summary>
        /// The layout is cached first, so the lookup that follows can only log errors and never
        /// undo it.
        /// </summary>
        private void AddToCache(IMtReference index, IList<V100DataTableColumn> value)
        {
            _columns.AddValueToCache(index, value);

            // The indexing table's own layout is cached without looking up the indexing table.
            if (index.Module == _idexingTableIndex.Module && index.Table == _idexingTableIndex.Table)
            {
                return;
            }

            string tableName = null;

            try
            {
                if (_indexingTable == null && CachedDataTableService != null)
                {
                    // Get Datatable_index from arbitrarily chosen index 9,204,0.
                    _indexingTable = CachedDataTableService.GetCachedTable(_idexingTableIndex);
                }

                if (_indexingTable != null)
                {
                    // go trough rows to get the table name.
                    foreach (IDataTableRow row in _indexingTable.Rows)
                    {
                        // Cells are compared as text against the invariant-culture form of the
                        // module and table numbers, and the first match gives titlePtr.
                        if (row["Table_MODULE"].ToString() == index.Module.ToString(CultureInfo.InvariantCulture) && row["Table_TABLE"].ToString() == index.Table.ToString(CultureInfo.InvariantCulture))
                        {
                            tableName = row["titlePtr"].ToString();
                            break;
                        }
                    }

                    if (tableName != null)
                    {
                        foreach (IDataTableRow row in _indexingTable.Rows)
                        {
                            if (tableName == row["titlePtr"].ToString())
                            {
                                var realModule = 0;
                                var realTable = 0;
                                var cellModule = row["Table_MODULE"].ToString();
                                var cellTable = row["Table_TABLE"].ToString();

                                if (int.TryParse(cellTable, out realTable) && int.TryParse(cellModule, out realModule))
                                {
                                    _columns.AddValueToCache(index, value);
                                }
                                else
                                {
                                    Logger.DebugWithFormat("Failed to parse datacolumn indexing table with titlePtr {0}, M {1}, T {2}", tableName, cellTable, cellModule);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from the lookup is logged and swallowed, and the cached layout
                // stays in place.
                Logger.Error("Datatable column indexing table exception occurred!", e);
            }
        }

        /// <summary>
        /// Passes straight to the derived loader; the table itself is not cached at this level.
        /// </summary>
        public IDataTable GetTable(IMtReference index)
        {
            return GetDataTableToCache(index);
        }

        protected abstract IDataTable GetDataTableToCache(IMtReference index);
    }
}
