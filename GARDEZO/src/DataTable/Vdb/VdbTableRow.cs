/*
 * Row of a VDB table, with one initially null cell per parent column.
 */
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Base;

namespace GARDEZO.DataTable.Vdb
{
    public class VdbTableRow : DataTableRowBase
    {
        public VdbTableRow(IDataTable parent) : base(parent)
        {
        }
    }
}
