/*
 * Describes a formatted type from two cached data tables: one table with a row per member, and one
 * row holding the format string. Both are re-read from the cache on every property access, and
 * Members builds new member objects each time.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.V100.Variable.Formatting
{
    public class V100VariableValueFormatter : IVariableValueFormatter
    {
        private readonly ICachedDataTableService _cachedDataTableService;
        private readonly IMtReference _tableIndex;
        private readonly IMtrReference _formatterRowIndex;
        private IDataTable DecriptionTable => _cachedDataTableService.GetCachedTable(_tableIndex);

        private IDataTableRow FormatterRow
        {
            get
            {
                var table = _cachedDataTableService.GetCachedTable(_formatterRowIndex);
                // References count rows from 1, so Row 1 reads index 0; a row beyond the table
                // gives null, which makes FormatterString null.
                return table.Rows.Count > _formatterRowIndex.Row - 1 ? table.Rows[_formatterRowIndex.Row - 1] : null;
            }
        }

        public V100VariableValueFormatter(ICachedDataTableService cachedDataTableService, IMtReference tableIndex, IMtrReference formatterRowIndex)
        {
            _cachedDataTableService = cachedDataTableService;
            _tableIndex = tableIndex;
            _formatterRowIndex = formatterRowIndex;
        }

        public string FormatterString => FormatterRow?["Text"].ToString();

        public IList<IVariableValueFormatterMember> Members
        {
            get
            {
                var memberFormatterList = new List<IVariableValueFormatterMember>();
                // Member order follows the row order of the description table, and that order
                // defines member indexes.
                foreach (var memberDescription in DecriptionTable.Rows)
                {
                    memberFormatterList.Add(new V100VariableValueFormatterMember(memberDescription));
                }

                return memberFormatterList;
            }
        }
    }
}
