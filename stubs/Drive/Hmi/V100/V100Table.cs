// Stand-in for one data table of a V100 drive (a device we lack): columns and rows of values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Variable;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// A data table the drive serves. A binary table has typed fixed-size columns whose cells go on
    /// the wire little-endian (IecTypeConverter); a text table (tables 430-500) has the single
    /// column "Text" and sends its cells as strings.
    /// </summary>
    public class V100Table
    {
        public const string TextColumn = "Text";

        public V100Table(params object[] columns)
        {
            // Columns come one by one or as the column triples of links.
            foreach (var column in columns)
            {
                if (column is V100Column[] link)
                {
                    Columns.AddRange(link);
                }
                else
                {
                    Columns.Add((V100Column)column);
                }
            }
        }

        public List<V100Column> Columns { get; } = new List<V100Column>();

        public List<object[]> Rows { get; } = new List<object[]>();

        public bool IsText { get; private set; }

        /// <summary>
        /// A text table whose row n holds the n-th text.
        /// </summary>
        public static V100Table Texts(params string[] texts)
        {
            var table = new V100Table(new V100Column(TextColumn, (ushort)IecDataType.String)) { IsText = true };
            foreach (var text in texts)
            {
                table.Add(text);
            }
            return table;
        }

        /// <summary>
        /// Adds a row; cells follow the columns, a link taking three cells (module, table, row).
        /// </summary>
        public V100Table Add(params object[] cells)
        {
            if (cells.Length != Columns.Count)
            {
                throw new ArgumentException("One cell per column.");
            }
            Rows.Add(cells);
            return this;
        }

        public int RowSize => Columns.Sum(column => column.Size);

        /// <summary>
        /// The cell of a 1-based row as it goes on the wire.
        /// </summary>
        public byte[] Cell(int row, int column)
        {
            var value = Rows[row - 1][column];
            if (IsText)
            {
                return Encoding.UTF8.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            var bytes = new byte[Columns[column].Size];
            IecTypeConverter.SetValue(bytes, 0, Columns[column].Type, true, value, Columns[column].Size);
            return bytes;
        }

        public string CellText(int row, int column)
        {
            return Convert.ToString(Rows[row - 1][column], CultureInfo.InvariantCulture);
        }

        public int ColumnIndex(string name)
        {
            return Columns.FindIndex(column => column.Name == name);
        }
    }
}
