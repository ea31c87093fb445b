/*
 * Holds a data set's tables in one list that subclasses fill through the internal DataSetTables
 * and callers read through Tables; subclasses define lookup by name.
 */
using System.Collections.Generic;

using GARDEZO.Core.DataTable;
using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.DataTable.Base
{
    public abstract class DataSetBase : IDataSet
    {
        private readonly IList<IDataTable> _tables = new List<IDataTable>();

        internal IList<IDataTable> DataSetTables
        {
            get { return _tables; }
        }

        public abstract IDataTable this[string name] { get; }

        public IEnumerable<IDataTable> Tables
        {
            get { return _tables; }
        }
    }
}
