/*
 * Builds a named table of string columns with an integer attribute from a list of column names,
 * then fills it one row at a time from cell lists. IsLastCol and IsLastRow tell a writer where
 * separators end.
 */
using System.Collections.Generic;

using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Base;

namespace GARDEZO.DataTable.Vdb
{
    public class VdbTable : DataTableBase
    {
        private readonly string _name;
        private readonly int _tableAttribute;

        public VdbTable(IEnumerable<string> columnNames, string name = null, int attribute = 0)
        {
            _name = name;
            _tableAttribute = attribute;
            AddColumns(columnNames);
        }

        private void AddColumns(IEnumerable<string> columnNames)
        {
            foreach (var columnName in columnNames)
            {
                // Null or empty names are dropped, so positions shift: names A, empty, B give
                // columns A and B, and cells x, y, z then fill A with x and B with y.
                if (!string.IsNullOrEmpty(columnName))
                {
                    TableColumns.Add(new VdbTableColumn(columnName));
                }
            }
        }

        public void AddNewRowWithCells(IList<string> cellValues)
        {
            var row = new VdbTableRow(this);
            // All columns exist by this point, so the new row has one cell per column, and it is
            // listed before its cells are filled.
            TableRows.Add(row);
            var x = 0;
            foreach (var tableColumn in TableColumns)
            {
                // Extra cells are ignored and missing ones leave the remaining cells null; three
                // columns with two values leave the third null.
                if (cellValues.Count > x)
                {
                    row[tableColumn] = cellValues[x++];
                }
            }
        }

        internal bool IsLastCol(IDataTableColumn col)
        {
            // Each call is a linear search by object equality.
            return TableColumns.IndexOf(col) == TableColumns.Count - 1;
        }

        internal bool IsLastRow(IDataTableRow row)
        {
            return TableRows.IndexOf(row) == TableRows.Count - 1;
        }

        /// <summary>
        ///     Gets the name of this table
        /// </summary>
        public override string TableName
        {
            get { return _name; }
        }

        public int Attribute
        {
            get { return _tableAttribute; }
        }
    }
}
