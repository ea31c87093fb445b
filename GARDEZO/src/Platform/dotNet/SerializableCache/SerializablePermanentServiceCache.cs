/*
 * Persists the table and variable caches owned by other services to an XML file and loads them
 * back. Two local snapshot caches record which value instances were last saved. SaveChanges copies
 * any entry whose instance differs from the snapshot into that snapshot, and it rewrites the whole
 * file only if at least one such difference exists. Restore reads the file, rebuilds tables and
 * variables, and adds each entry to both the snapshot and the owning cache. Because the same
 * instances end up in both, an immediate SaveChanges sees no change and does not rewrite the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable;
using GARDEZO.DataTable.Vbn;
using GARDEZO.DataTable.Vdb;
using GARDEZO.Platform.dotNet.CacheService;
using GARDEZO.Platform.dotNet.SerializableCache.DAO;
using GARDEZO.Core.Variable;

namespace GARDEZO.Platform.dotNet.SerializableCache
{
    public class SerializablePermanentServiceCache : PermanenServiceCacheBase
    {
        private readonly string _filePath;
        private readonly IVariableValueCacheOwner _variableValueCacheOwner;
        private readonly IExposedCachedDataTableService _dataTableCacheOwner;
        private readonly IReferenceFactory _referenceFactory;
        /// <summary>
        /// These snapshots record the table and variable instances present at the last save or
        /// restore. They are compared against the owners' caches to detect changes, and they are
        /// the source of what gets written to the file.
        /// </summary>
        private readonly IDataCache<IMtlReference, IDataTable> _tableCache;
        private readonly IDataCache<IMtrReference, IVariableValue> _variableCache;

        public SerializablePermanentServiceCache(string filePath,
                                                 IDataCacheFactory cacheFactory,
                                                 IVariableValueCacheOwner variableValueCacheOwner,
                                                 IExposedCachedDataTableService dataTableCacheOwner,
                                                 IReferenceFactory referenceFactory,
                                                 ILogger logger)
            : base(variableValueCacheOwner, dataTableCacheOwner, logger)
        {
            _filePath = filePath;
            _variableValueCacheOwner = variableValueCacheOwner;
            _dataTableCacheOwner = dataTableCacheOwner;
            _referenceFactory = referenceFactory;

            _tableCache = cacheFactory.CreateMtlCache<IDataTable>();
            _variableCache = cacheFactory.CreateMtrCache<IVariableValue>();
        }

        /// <summary>
        /// Both sync calls run first and on their own lines, so both snapshots are always brought
        /// up to date, even when the table sync already found a change.
        /// </summary>
        public override void SaveChanges()
        {
            var tableChanges = SyncTableCache();
            var variableChanges = SyncVariableCache();

            if (tableChanges || variableChanges)
            {
                // The file is built from the snapshots, not from the owners' caches, so it also
                // contains entries that are no longer in the owners' caches.
                var cacheItems = new CacheItems
                {
                    Tables = SerializeTableCache(),
                    Variables = SerializeVariableCache()
                };

                // The directory is the part of the path before the last backslash; for example,
                // "data\cache\items.xml" gives "data\cache". A path with no backslash makes
                // LastIndexOf return -1, and Substring then throws ArgumentOutOfRangeException.
                string filePath = _filePath.Substring(0, _filePath.LastIndexOf('\\'));
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(filePath);
                }

                var serializer = new XmlSerializer(typeof (CacheItems));
                // A StreamWriter opened on a path replaces any existing file, so each save
                // rewrites the whole cache.
                var textWriter = new StreamWriter(_filePath);
                serializer.Serialize(textWriter, cacheItems);
                textWriter.Close();
            }
        }

        #region Sync

        /// <summary>
        /// Changes are detected by object identity alone. A different instance under a key, or a
        /// key missing from the snapshot, counts as modified. The same instance counts as unchanged
        /// even if its content differs.
        /// </summary>
        private bool SyncTableCache()
        {
            bool cacheModified = false;

            foreach (IKeyValuePair<IMtlReference, IDataTable> tableCurrent in _dataTableCacheOwner.Cache.GetKeyValuePairs())
            {
                if (!ReferenceEquals(tableCurrent.Value, _tableCache.GetValueFromCache(tableCurrent.Key)))
                {
                    _tableCache.AddValueToCache(tableCurrent.Key, tableCurrent.Value);
                    cacheModified = true;
                }
            }

            return cacheModified;
        }

        /// <summary>
        /// Only VbnTable and VdbTable values are written, and any other table type in the snapshot
        /// is silently left out of the file. The key is stored as module, table and language.
        /// </summary>
        private List<TableItem> SerializeTableCache()
        {
            var items = new List<TableItem>();

            foreach (IKeyValuePair<IMtlReference, IDataTable> tableCurrent in _tableCache.GetKeyValuePairs())
            {
                if (tableCurrent.Value is VbnTable)
                {
                    items.Add(new TableItem(new SerializableIndex(tableCurrent.Key.Module,
                        tableCurrent.Key.Table,
                        tableCurrent.Key.Language), DataTableConverter.VbnTableToBinary(tableCurrent.Value), TableType.Vbn));
                }
                else if (tableCurrent.Value is VdbTable)
                {
                    items.Add(new TableItem(new SerializableIndex(tableCurrent.Key.Module,
                        tableCurrent.Key.Table,
                        tableCurrent.Key.Language),
                        DataTableConverter.VdbTableToBinary(tableCurrent.Value),
                        TableType.Vdb));
                }
            }

            return items;
        }

        /// <summary>
        /// This uses the same identity-based comparison as SyncTableCache. Keys removed from the
        /// owner's cache are never removed from the snapshot.
        /// </summary>
        private bool SyncVariableCache()
        {
            bool cacheModified = false;

            foreach (IKeyValuePair<IReference, IVariableValue> variableCurrent in _variableValueCacheOwner.Cache.GetKeyValuePairs())
            {
                if (!ReferenceEquals(variableCurrent.Value, _variableCache.GetValueFromCache(variableCurrent.Key)))
                {
                    _variableCache.AddValueToCache(variableCurrent.Key, variableCurrent.Value);
                    cacheModified = true;
                }
            }

            return cacheModified;
        }

        /// <summary>
        /// The variable key is stored as module, table and row, and the value is stored as its data
        /// type code and binary form.
        /// </summary>
        private List<VariableItem> SerializeVariableCache()
        {
            var items = new List<VariableItem>();

            foreach (IKeyValuePair<IMtrReference, IVariableValue> variableCurrent in _variableCache.GetKeyValuePairs())
            {
                items.Add(new VariableItem(new SerializableIndex(variableCurrent.Key.Module,
                    variableCurrent.Key.Table,
                    variableCurrent.Key.Row),
                    new VariableValueContainer(variableCurrent.Value.DataType, variableCurrent.Value.ValueAsBinary)));
            }

            return items;
        }

        #endregion

        /// <summary>
        /// A missing file is not an error; the method logs it and leaves the caches empty. Any
        /// exception after that is caught and logged, and entries added before the failure stay in
        /// both caches.
        /// </summary>
        public override void Restore()
        {
            try
            {
                if (!File.Exists(_filePath))
                {
                    Logger.DebugWithFormat("Cache file {0} did not exist.", _filePath);
                    return;
                }

                var serializer = new XmlSerializer(typeof(CacheItems));
                var textReader = new StreamReader(_filePath);
                CacheItems cacheItems;
                // The reader is closed in finally so the file handle is released even when
                // deserialization throws.
                try
                {
                    cacheItems = (CacheItems)serializer.Deserialize(textReader);
                }
                finally
                {
                    textReader.Close();
                }

                foreach (TableItem tableCurrent in cacheItems.Tables)
                {
                    IDataTable table = null;
                    // A type other than Vbn or Vdb leaves table null, and the entry is then logged
                    // as invalid and skipped.
                    switch (tableCurrent.Type)
                    {
                        case TableType.Vbn:
                            table = DataTableConverter.BinaryToVbnTable(tableCurrent.Item);
                            break;
                        case TableType.Vdb:
                            table = DataTableConverter.BinaryToVdbTable(tableCurrent.Item);
                            break;
                    }
                    
                    if (table != null)
                    {
                        // Value1 to Value3 are read back in the order they were written: module,
                        // table, language.
                        var reference = new DeviceReference(tableCurrent.Key.Value1, tableCurrent.Key.Value2, tableCurrent.Key.Value3);
                        // Tables that the parsing rules mark as changeable are skipped without
                        // logging, so they are neither restored nor counted later as already
                        // saved.
                        if (!ParsingRules.IsChangeableTable(reference))
                        {
                            _tableCache.AddValueToCache(reference, table);
                            // The same instance is placed in both the snapshot and the owner's
                            // cache, so the next SaveChanges sees identical references and does
                            // not count these entries as changes.
                            _dataTableCacheOwner.Cache.AddValueToCache(reference, table);
                        }
                    }
                    else
                    {
                        Logger.ErrorWithFormat("Invalid table in file {0}", _filePath);
                    }
                }

                foreach (VariableItem variableCurrent in cacheItems.Variables)
                {
                    IReference key = _referenceFactory.CreateHmiMtrReference(variableCurrent.Key.Value1, variableCurrent.Key.Value2, variableCurrent.Key.Value3);
                    // The value is rebuilt only from its stored type code and binary data; the
                    // remaining arguments are passed as 0, 0, null and null.
                    IVariableValue value = _variableValueCacheOwner.CreateVariableValue(variableCurrent.Item.Type, variableCurrent.Item.Data, 0, 0, null, null);

                    _variableCache.AddValueToCache(key, value);
                    // As with tables, the instance is shared between the snapshot and the owner's
                    // cache, so it does not trigger a rewrite on the next save.
                    _variableValueCacheOwner.Cache.AddValueToCache(key, value);
                }
            }
            catch (Exception e)
            {
                Logger.Error(string.Format("Failed to load cache file {0}. ", _filePath), e);
            }
        }
    }
}
