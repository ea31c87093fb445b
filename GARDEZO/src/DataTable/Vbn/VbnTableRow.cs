/*
 * Row of a VBN table, with one initially null cell per parent column.
 */
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Base;

namespace GARDEZO.DataTable.Vbn
{
    public class VbnTableRow : DataTableRowBase
    {
        public VbnTableRow(IDataTable parent) : base(parent)
        {
        }
    }
}
