using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using GARDEZO.Core.DataTable;
using GARDEZO.Core.Common.File;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.DataTable.Base;

namespace GARDEZO.DataTable.Vdb
{
    /// <summary>
    ///     VDB Helper Class
    ///     Example of a Vdb:
    ///     \$TABLE BBJnrOfFields NBR_OF_FIELDS 2
    ///     \$TABLE BBJnrOfVariables NBR_OF_VARIABLES 3
    /// *** Column/Field headings ***
    /// BBJ_Type BBJ_Addr BBJ_Mod_Index BBJ_Tab_Index BBJ_Rec_Index BBJ_Variable_Name BBJ_Comment
    /// *** Variables ***
    ///124 0 -1 -1 -1 ONLINEMAGIC
    ///2 32 16 0 3 ProductVersion
    ///2 34 16 0 5 BootParameter
    ///\$TABLE DemoAddr NBR_OF_FIELDS 12
    /// *** Column/Field headings ***
    /// IF_Type IF_Addr IF_Mod_Index IF_Tab_Index IF_Rec_Index IF_Prm Widget-Name SubMenu HideSF Avksrs_Trans_Strings Avsprinter_Type Avssg_Zero_Calib
    /// *** Variables ***
    ///2 15490 -1 -1 -1 START_PRODUCTION 20002 180
    ///2 15494 -1 -1 -1 STACK_OVERFLOW 20001 180
    ///\$TABLE Startup NBR_OF_FIELDS 6
    /// *** Column/Field headings ***
    /// DOWNLOAD_TABLE_BOOT_ID DOWNLOAD_TABLE_SW_ID FB_IDENT FB_BID_IDENT ParamFileVersion SerialNumberFile
    /// *** Variables ***
    ///02.04.0006ÿ58.8.8ÿFB-90640-02-05-010ÿFB-BOOTLOADER-PRODÿ8ÿ14232014\$TABLE Lang NBR_OF_FIELDS 3
    /// </summary>
    public class VdbFile : DataSetBase, IBinaryFile
    {
        /// <summary>
        /// Matched as a plain substring, so the backslash and dollar sign are literal text in the
        /// file, not a regex.
        /// </summary>
        private const string TableTitleName = @"\$TABLE";
        private const char Tab = '\t';

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="tables">Tables to add</param>
        public VdbFile(IEnumerable<IDataTable> tables)
        {
            foreach (var table in tables)
            {
                DataSetTables.Add(table);
            }
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="fileStream">Filestream to load</param>
        public VdbFile(Stream fileStream)
        {
            // Tables are parsed only after the whole stream has been read into memory, because
            // each table is located by scanning ahead for the next title row.
            ParseTables(Load(fileStream));
        }

        /// <summary>
        ///     Converts the filestream into an array of strings representing all the rows in the file
        /// </summary>
        /// <param name="fileStream">Stream</param>
        /// <returns>List of strings</returns>
        private IList<string> Load(Stream fileStream)
        {
            using (var streamReader = new StreamReader(fileStream))
            {
                var rows = new List<string>();
                var row = streamReader.ReadLine();
                while (row != null)
                {
                    // Undoes the escape applied on write: the two-character sequence backslash-n
                    // becomes a real line feed, so multi-line cells survive the round trip. A
                    // doubled backslash is kept for the cells, so "\\n" stays a backslash and an n.
                    rows.Add(LineFeedEscape.Replace(row, escape => escape.Value == @"\n" ? "\n" : escape.Value));
                    row = streamReader.ReadLine();
                }
                return rows;
            }
        }

        private void ParseTables(IList<string> rows)
        {
            var tableTitleIndexes = GetTableTitleRowIndexes(rows);

            foreach (var tableTitleIndex in tableTitleIndexes)
            {
                var header = rows[tableTitleIndex];

                // A title row is "\$TABLE<tab>name<tab>attribute"; the first tab ends the marker
                // and the second separates name from attribute.
                var nameEndIndex = header.IndexOf(Tab);
                var temp = header.Substring(nameEndIndex + 1);

                nameEndIndex = temp.IndexOf(Tab);
                var tableName = temp.Substring(0, nameEndIndex);
                var tableType = temp.Substring(nameEndIndex + 1);

                // The attribute defaults to 0 when its text is not an integer, because the result
                // of TryParse is ignored.
                int.TryParse(tableType, out var attribute);

                //First row after header has column titles
                header = rows[tableTitleIndex + 1];
                var headerColumns = GetRowValues(header);

                // A table with no column headings is skipped entirely, and its data rows are never
                // read.
                if (headerColumns.Count == 0)
                    continue;

                var table = new VdbTable(headerColumns, tableName, attribute);
                var rowIndex = tableTitleIndex + 1;
                // Reading stops at the next row holding "\$" or at the end of the file. A "\$"
                // inside a data cell therefore ends the table early.
                do
                {
                    rowIndex++;
                    if (rowIndex == rows.Count)
                        break;

                    var row = rows[rowIndex];

                    if (!row.Contains(@"\$"))
                    {
                        table.AddNewRowWithCells(GetRowValues(row));
                    }
                } while (!rows[rowIndex].Contains(@"\$"));

                DataSetTables.Add(table);
            }
        }

        private IEnumerable<int> GetTableTitleRowIndexes(IList<string> rows)
        {
            var titleIndexes = new List<int>();
            foreach (var row in rows)
            {
                if (row.Contains(TableTitleName))
                {
                    // IndexOf returns the first equal row, so two identical title rows both
                    // resolve to the first one's position, and that table is parsed twice.
                    titleIndexes.Add(rows.IndexOf(row));
                }
            }
            return titleIndexes;
        }

        /// <summary>
        /// Backslash-n, and a doubled backslash, which Load keeps for the cells.
        /// </summary>
        private static readonly Regex LineFeedEscape = new Regex(@"\\[\\n]");

        /// <summary>
        /// Backslash-t, backslash-f and a doubled backslash in a cell.
        /// </summary>
        private static readonly Regex CellEscape = new Regex(@"\\[\\tf]");

        private static string UnescapeCell(string cell)
        {
            return CellEscape.Replace(cell, escape => escape.Value == @"\t" ? Tab.ToString() : escape.Value == @"\f" ? "\f" : @"\");
        }

        /// <summary>
        /// Splits on tabs and unescapes backslash-t, backslash-f and a doubled backslash in each
        /// cell. Consecutive tabs yield empty cells, but a trailing tab yields no final empty cell.
        /// </summary>
        private List<string> GetRowValues(string row)
        {
            var cells = new List<string>();
            var buildedString = string.Empty;
            foreach (var c in row)
            {
                if (c == Tab)
                {
                    cells.Add(UnescapeCell(buildedString));
                    buildedString = string.Empty;
                }
                else
                {
                    buildedString += c;
                }
            }
            if (buildedString.Length > 0)
            {
                cells.Add(UnescapeCell(buildedString));
            }
            // An empty line yields one empty cell rather than none, so it still becomes a row with
            // a single empty value.
            if (row == string.Empty)
                cells.Add(row);
            return cells;
        }

        /// <summary>
        /// Writes the same text layout that the parser reads. Line feeds and tabs inside cells are
        /// escaped so they do not break rows or columns.
        /// </summary>
        private byte[] GetAsBinary()
        {
            var sb = new StringBuilder();

            foreach (VdbTable table in Tables)
            {
                //Creates Header
                sb.AppendLine(@"\$TABLE" + Tab + table.TableName + Tab + table.Attribute);

                //Creates Column Header
                foreach (IDataTableColumn col in table.Columns)
                {
                    sb.Append(col.Name);
                    if (!table.IsLastCol(col))
                    {
                        sb.Append(Tab);
                    }
                }

                //Line Feed
                sb.Append(Environment.NewLine);

                //Creates Rows
                foreach (var line in table.Rows)
                {
                    foreach (IDataTableColumn col in table.Columns)
                    {
                        var cell = line[col];
                        if (cell != null)
                        {
                            // A backslash is doubled first, so one written before n, t or f
                            // is not read back as an escape. Backslash-f is not re-escaped on
                            // write, even though the reader unescapes it.
                            sb.Append(cell.ToString().Replace(@"\", @"\\").Replace('\n'.ToString(), "\\n").Replace(Tab.ToString(), @"\t"));
                        }
                        if (!table.IsLastCol(col))
                        {
                            sb.Append(Tab);
                        }
                    }
                    // The final row of the final table gets no trailing newline, so the file ends
                    // without one.
                    if (IsLastTable(table) && table.IsLastRow(line)) continue;
                    //Line Feed
                    sb.Append(Environment.NewLine);
                }
            }

            // The output is UTF-8 without a byte-order mark, since GetBytes writes only the
            // characters.
            return Encoding.UTF8.GetBytes(sb.ToString());
        }

        private bool IsLastTable(IDataTable table)
        {
            // IndexOf uses the list's equality, so this only holds if the same table object is not
            // added twice.
            return DataSetTables.IndexOf(table) == DataSetTables.Count - 1;
        }

        /// <summary>
        ///     This file type as a binary blob
        /// </summary>
        public byte[] AsBinary
        {
            get { return GetAsBinary(); }
        }

        /// <summary>
        ///     Gets a table by table name.
        /// </summary>
        /// <param name="name">Name of the table</param>
        /// <returns>IDataTable matching the name specified</returns>
        public override IDataTable this[string name]
        {
            get
            {
                foreach (var table in DataSetTables)
                {
                    if (table.TableName == name)
                        return table;
                }
                // Lookup is by exact, case-sensitive name; the first match wins when names repeat.
                throw new ArgumentOutOfRangeException(nameof(name), "Table does not exist in the dataset.");
            }
        }
    }
}
