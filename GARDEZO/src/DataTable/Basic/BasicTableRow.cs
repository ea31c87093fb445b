/*
 * Row for a basic table, with one initially null cell per parent column.
 */
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Base;

namespace GARDEZO.DataTable.Basic
{
    public class BasicTableRow : DataTableRowBase
    {
        public BasicTableRow(IDataTable parent) : base(parent)
        {
        }
    }
}
