/*
 * Keeps a named table of string columns added by name and rows appended as given, and renders the
 * whole table as a JSON array with one object per row. Each object pairs every column name with
 * its cell as a JSON string, and cells are read by position through the row's integer indexer.
 */
using System.Text;

using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Base;

namespace GARDEZO.DataTable.Basic
{
    public class BasicTable : DataTableBase
    {
        private readonly string _name;

        public BasicTable(string name = null)
        {
            _name = name;
        }

        public override string TableName
        {
            get { return _name; }
        }

        public void AddColumn(string name)
        {
            TableColumns.Add(new BasicTableColumn(name));
        }

        public void AddRow(IDataTableRow row)
        {
            TableRows.Add(row);
        }

        /// <summary>
        /// Builds JSON by hand, escaping quotes, backslashes and control characters in names
        /// and values. An empty table yields an empty string, not "[]".
        /// </summary>
        public string AsJson
        {
            get
            {
                var sb = new StringBuilder();
                if (Rows.Count > 0)
                {
                    sb.Append("[");
                    for (var i = 0; i < Rows.Count; i++)
                    {
                        sb.Append("{");
                        // Cells are looked up by column position, so a row created before a later
                        // AddColumn has too few cells and the positional indexer throws
                        // ArgumentException.
                        for (var j = 0; j < TableColumns.Count; j++)
                        {
                            // Every pair but the last gets a trailing comma; columns A and B with
                            // cells 1 and null give {"A":"1","B":""}.
                            if (j < TableColumns.Count - 1)
                            {
                                sb.Append("\"" + JsonEscape(TableColumns[j].Name) + "\":\"" + JsonEscape(((ICollection<object>)Rows[i])[j]) + "\",");
                            }
                            else if (j == TableColumns.Count - 1)
                            {
                                sb.Append("\"" + JsonEscape(TableColumns[j].Name) + "\":\"" + JsonEscape(((ICollection<object>)Rows[i])[j]) + "\"");
                            }
                        }
                        // Rows are separated by commas, with none after the last object.
                        sb.Append(i == Rows.Count - 1 ? "}" : "},");
                    }
                    sb.Append("]");
                }
                return sb.ToString();
            }
        }

        private static string JsonEscape(object value)
        {
            var s = value == null ? string.Empty : value.ToString();
            var sb = new StringBuilder(s.Length);
            foreach (var c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    default:
                        if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                        else sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
