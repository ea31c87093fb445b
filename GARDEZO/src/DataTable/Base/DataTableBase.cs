using System.Collections.Generic;

using GARDEZO.Core.Platform.Data.DataTable;

namespace GARDEZO.DataTable.Base
{
    /// <summary>
    /// Columns and rows are kept in lists that subclasses fill directly.
    /// </summary>
    public abstract class DataTableBase : IDataTable
    {
        #region Instance variables

        /// <summary>
        ///     The collection of columns for this table
        /// </summary>
        protected IList<IDataTableColumn> TableColumns
        {
            get { return _columns; }
        }

        /// <summary>
        ///     The collection of rows for this table
        /// </summary>
        protected IList<IDataTableRow> TableRows
        {
            get { return _rows; }
        }

        #endregion

        private readonly DataTableColumnCollection _columns = new DataTableColumnCollection();
        private readonly DataTableRowCollection _rows = new DataTableRowCollection();

        #region IDataTable

        /// <summary>
        ///     Defines the table columns
        /// </summary>
        public IDataTableColumnCollection Columns
        {
            get { return _columns; }
        }

        /// <summary>
        ///     Defines the table rows
        /// </summary>
        public IDataTableRowCollection Rows
        {
            get { return _rows; }
        }

        /// <summary>
        ///     Gets the name of the table
        /// </summary>
        public abstract string TableName { get; }

        #endregion
    }

    /// <summary>
    /// A column list that can also be searched by name.
    /// </summary>
    public class DataTableColumnCollection : List<IDataTableColumn>, IDataTableColumnCollection
    {
        /// <summary>
        ///     Gets if a column is already contained within the table columns
        /// </summary>
        /// <param name="columnName">name of the column to check for</param>
        /// <returns></returns>
        public bool Contains(string columnName)
        {
            foreach (var column in this)
            {
                // A column with a null name throws here.
                if (column.Name.Equals(columnName))
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Stores cells in a dictionary keyed by column name. The columns are captured when the row is
    /// created, so columns added later are missing from it.
    /// </summary>
    public abstract class DataTableRowBase : IDataTableRow, GARDEZO.Core.Platform.Data.Collection.ICollection<object>
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        protected DataTableRowBase(IDataTable parent)
        {
            foreach (var column in parent.Columns)
            {
                // Throws if two columns share a name, because dictionary keys must be unique.
                _values.Add(column.Name, null);
            }
        }

        /// <summary>
        ///     Gets/Sets a cell value via column reference
        /// </summary>
        /// <param name="column">IDataTableColumn Cell column reference</param>
        /// <returns>object Value of cell</returns>
        public object this[IDataTableColumn column]
        {
            get { return _values[column.Name]; }
            // Unlike the string indexer, this setter silently adds an unknown column name.
            set { _values[column.Name] = value; }
        }

        /// <summary>
        ///     Gets/Sets a cell value via column name
        /// </summary>
        /// <param name="columnName">Name of the column</param>
        /// <returns>object Value of cell</returns>
        public object this[string columnName]
        {
            get
            {
                if (_values.ContainsKey(columnName))
                    return _values[columnName];
                throw new System.ArgumentException(string.Format("Column with name {0} not found.", columnName));
            }
            set
            {
                if (!_values.ContainsKey(columnName))
                    throw new System.ArgumentException(string.Format("Column with name {0} not found.", columnName));
                _values[columnName] = value;
            }
        }

        /// <summary>
        ///     Gets if a column is contained within the table
        /// </summary>
        /// <param name="columnName">name of the table</param>
        /// <returns></returns>
        public bool Contains(string columnName)
        {
            return _values.ContainsKey(columnName);
        }

        public int Count
        {
            get { return _values.Count; }
        }

        /// <summary>
        ///     The name of the row
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        ///     Gets/Sets a cell value by index
        /// </summary>
        /// <param name="index">Index of the cell</param>
        /// <returns>object Value of cell</returns>
        public object this[int index]
        {
            get
            {
                var i = 0;
                // Position is taken from the dictionary's enumeration order. This usually matches
                // insertion order but is not guaranteed, and each lookup is linear.
                foreach (var key in _values.Keys)
                {
                    if (i == index)
                        return _values[key];
                    i++;
                }
                throw new System.ArgumentException(string.Format("Column with index {0} not found.", index));
            }
            set
            {
                var i = 0;
                foreach (var key in _values.Keys)
                {
                    if (i == index)
                    {
                        _values[key] = value;
                        return;
                    }
                    i++;
                }
                throw new System.ArgumentException(string.Format("Column with index {0} not found.", index));
            }
        }
    }

    /// <summary>
    /// A row list that supports simple string filtering.
    /// </summary>
    public class DataTableRowCollection : List<IDataTableRow>, IDataTableRowCollection
    {
        /// <summary>
        ///     Select rows from a table where column "column" = string comparison.
        /// </summary>
        /// <param name="column">Name of the column that the comparison is against</param>
        /// <param name="comparison">Value to use in the equality comparison</param>
        /// <param name="queryOperator">Specifies the query </param>
        /// <returns></returns>
        public IDataTableRowCollection Select(string column, string comparison,
            SelectQuery queryOperator = SelectQuery.Equals)
        {
            var result = new DataTableRowCollection();
            foreach (var row in this)
            {
                if (((GARDEZO.Core.Platform.Data.Collection.ICollection<object>)row)[column] == null)
                    continue;
                switch (queryOperator)
                {
                    case SelectQuery.StartsWith:
                        // A null cell is skipped, and an unknown column throws
                        // ArgumentException. The comparison is culture-sensitive.
                        if (((GARDEZO.Core.Platform.Data.Collection.ICollection<object>)row)[column].ToString().StartsWith(comparison))
                            result.Add(row);
                        break;
                    // Every operator other than StartsWith falls back to ordinal equality.
                    default:
                        if (((GARDEZO.Core.Platform.Data.Collection.ICollection<object>)row)[column].ToString().Equals(comparison))
                            result.Add(row);
                        break;
                }
            }
            return result;
        }
    }
}
