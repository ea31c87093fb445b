/*
 * Loads a whole device data table into memory, giving a VdbTable of strings when ParsingRules
 * marks the table as text and a VbnTable of packed binary rows otherwise. Both loaders first get
 * the row count and the cached column list, then try ReadTableUsingGetColumn. Only if that returns
 * false do they read the table again one cell or one row at a time. The bulk reader pulls column
 * data through repeated ReadColumn requests whose responses may split a cell, and it carries its
 * cursor (current row, byte offset, pending columns) from one request to the next.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.DataTable;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.DataTable;
using GARDEZO.DataTable.Vbn;
using GARDEZO.DataTable.Vdb;

#endregion

namespace GARDEZO.Device.V100.DataTable
{
    public class V100DataTableService : V100DataTableServiceBase
    {
        // ReSharper disable SuggestBaseTypeForParameter
        public V100DataTableService(IDataCacheFactory cacheFactory, IDataTableObject dataTableObject, IReferenceFactory referenceFactory, ILogger logger)
            : base(cacheFactory, dataTableObject, referenceFactory, logger)
        {
        }

        /// <summary>
        /// Either loader returns null for a table with no rows.
        /// </summary>
        protected override IDataTable GetDataTableToCache(IMtReference index)
        {
            if (ParsingRules.IsTextTable(index.Table))
            {
                return LoadVdbTableFromDrive(index);
            }

            return LoadVbnTableFromDrive(index);
        }

        /// <summary>
        /// rowCount is set before anything else; on zero the method logs and returns null without
        /// reading columns, so callers test the count rather than the list.
        /// </summary>
        private IList<V100DataTableColumn> GetTableInfo(IMtReference index, out int rowCount)
        {
            rowCount = DataTableObject.GetRowCount(index);
            if (rowCount == 0)
            {
                Logger.WarningWithFormat("Empty table found, M{0} T{1}", index.Module, index.Table);
                return null;
            }

            return GetDataTableColumns(index);
        }

        private IDataTable LoadVdbTableFromDrive(IMtReference index)
        {
            int rowCount;
            IList<V100DataTableColumn> columns = GetTableInfo(index, out rowCount);
            // An empty table yields null, not a table without rows.
            if (rowCount == 0)
            {
                return null;
            }

            // First try to load VDB using ReadColumn.
            IDataTable dataTable;
            if (ReadTableUsingGetColumn(rowCount, index, columns, out dataTable))
            {
                return dataTable;
            }

            // Fall back to using single cells if for some reason ReadColumn algorithm fails.
            Logger.WarningWithFormat("Could not read VDB by cols M{0}, T{1}, reading by cells.", index.Module, index.Table);
            var strColumns = new List<string>();
            foreach (var col in columns)
            {
                strColumns.Add(col.Name);
            }
            // The fallback builds the VdbTable from column names alone, and rows are appended in
            // order, so table row i is drive row i.
            var vdb = new VdbTable(strColumns, null, 0);
            
            // Drive rows are 1-based, so the loop runs from 1 to rowCount inclusive; row 0 is
            // where the base class reads column metadata for text tables.
            for (var i = 1; i <= rowCount; i++)
            {
                var row = new List<string>();
                foreach (IDataTableColumn column in vdb.Columns)
                {
                    IReference reference = ReferenceFactory.CreateHmiMtrReference(index.Module, index.Table, (short) i);
                    string value;
                    byte status;
                    if (DataTableObject.GetCellAsString(reference, column.Name, out value, out status))
                    {
                        // Line breaks stored as the two characters backslash and n become a real
                        // newline, the same as in the bulk reader.
                        row.Add(value.Replace("\\n", '\n'.ToString()));
                    }
                    else
                    {
                        // One unreadable cell aborts the whole load with an exception instead of
                        // returning a partial table.
                        throw new Exception("Error loading cell.");
                    }
                }

                vdb.AddNewRowWithCells(row);
            }

            return vdb;
        }

        private IDataTable LoadVbnTableFromDrive(IMtReference index)
        {
            int rowCount;
            IList<V100DataTableColumn> columns = GetTableInfo(index, out rowCount);
            if (rowCount == 0)
            {
                return null;
            }

            // rowSize, the sum of the declared column sizes, is both the stride of the packed data
            // and the number of bytes copied from each row below.
            int rowSize = 0;
            foreach (var column in columns)
            {
                rowSize += column.Size;
            }

            // First try to load VBN using ReadColumn.
            IDataTable dataTable;
            if (ReadTableUsingGetColumn(rowCount, index, columns, out dataTable))
            {
                return dataTable;
            }

            // Fall back to using single rows if for some reason ReadColumn algorithm fails.
            Logger.WarningWithFormat("Could not read VBN by cols M{0}, T{1}, reading by rows.", index.Module, index.Table);
            var data = new byte[0];
            var rows = new List<byte[]>();
            for (var i = 1; i <= rowCount; i++)
            {
                IReference reference = ReferenceFactory.CreateHmiMtrReference(index.Module, index.Table, (short)i);
                byte[] row;
                byte status;
                // A row shorter than rowSize is rejected; a longer one is accepted and cut to
                // rowSize bytes by the copy below.
                if (!DataTableObject.GetRow(reference, out row, out status) || row == null || row.Length < rowSize)
                {
                    throw new Exception("Error loading row.");
                }
                rows.Add(row);
                // The buffer grows by rowSize for each row, so after row i it holds exactly
                // i*rowSize bytes; for example 3 rows of 6 bytes give 18.
                var newData = new byte[data.Length + rowSize];
                Array.Copy(data, newData, data.Length);
                Array.Copy(row, 0, newData, data.Length, rowSize);
                data = newData;
            }

            var vbnColumns = new List<VbnTableColumn>();
            foreach (var column in columns)
            {
                vbnColumns.Add(new VbnTableColumn
                {
                    IecType = (ushort)column.DataType,
                    Size = column.Size,
                    Name = column.Name
                });
            }

            // The header stores rowSize and rowCount as ushort and the column count as byte, next
            // to the column list built above.
            var header = new VbnTableHeader(1, (ushort)rowSize, vbnColumns, (byte)vbnColumns.Count, (ushort)rowCount);
            dataTable = new VbnTable(header, data);

            return dataTable;
        }

        /// <summary>
        /// Reads every column through repeated ReadColumn calls and returns true with a finished
        /// table, or false on any bad response or exception so the caller can fall back. Each
        /// request names the pending 1-based column indexes, a start row and a byte offset inside
        /// that row's cell. A response may carry several whole columns and then part of the next,
        /// and its last column may stop mid-cell, which the next request resumes at offset.
        /// </summary>
        private bool ReadTableUsingGetColumn(int rowCount, IMtReference index, IList<V100DataTableColumn> columns, out IDataTable dataTable)
        {
            dataTable = null;
            var rows = new List<byte[]>();
            var strValues = new List<string>();
            var currentRow = 1;
            ushort offset = 0;
            int rowSize = 0;
            var columnIndexes = new List<int>();
            
            try
            {
                // Every row buffer starts zeroed at full row length, so bytes that no response
                // covers stay zero in the result.
                for (var i = 0; i < rowCount; i++)
                {
                    SetRowData(i + 1, new byte[RowLength(columns)], rows);
                    strValues.Add(string.Empty);
                }

                // Column indexes are 1-based, as the drive expects; the head of columnIndexes is
                // always the column currently being filled.
                for (var i = 0; i < columns.Count; i++)
                {
                    rowSize += columns[i].Size;
                    columnIndexes.Add(i + 1);
                }

                do
                {
                    IReference reference = ReferenceFactory.CreateHmiMtrReference(index.Module, index.Table, (short) currentRow);
                    IList<int> byteSizes;
                    IList<IList<byte>> values; 
                    byte status;

                    // The request starts at currentRow and offset for the head column and asks for
                    // all columns still pending.
                    if (DataTableObject.ReadColumn(reference, offset, columnIndexes, out byteSizes, out values, out status))
                    {
                        // A response with lists of different lengths, or with more columns than
                        // requested, is treated as corrupt.
                        if (byteSizes.Count != values.Count || byteSizes.Count > columnIndexes.Count)
                        {
                            Logger.ErrorWithFormat("Invalid answer message(byteSizes.Count={0}, values.Count={1}, columnIndexes.Count={2}) for datatable get column indexes message in table mt={3},{4}.", byteSizes.Count, values.Count, columnIndexes.Count, index.Module, index.Table);
                            return false;
                        }

                        // A single empty value list means the drive returned no data at
                        // currentRow.
                        if (values.Count == 1 && values[0].Count == 0)
                        {
                            Logger.ErrorWithFormat("No data firstRow={2}) in data table mt={0},{1}.", index.Module, index.Table, currentRow);
                            return false;
                        }

                        ushort remainingBytes = 0;
                        var rowWritten = false;

                        // A nonzero offset means the previous response stopped inside the cell at
                        // currentRow, and the first remainingBytes bytes of this response finish
                        // it; for example size 4 and offset 2 give remainingBytes 2.
                        if (offset != 0)
                        {
                            remainingBytes = (ushort)(byteSizes[0] - offset);
                        }
                    
                        while (values.Count > 0)
                        {
                            // Parse column info.
                            int colIndex = columnIndexes[0];
                            var byteSize = byteSizes[0];
                            var byteSizeTable = columns[colIndex - 1].Size;
                            // For text tables the declared size is not enforced, and the size the
                            // drive reports is taken as the cell size.
                            if (ParsingRules.IsTextTable(index.Table))
                            {
                                byteSizeTable = byteSize;
                            }

                            // rows2 counts the whole cells after the resumed part, and
                            // remainingBytes2 counts the bytes of a cell cut off at the end.
                            // Example: 10 bytes of a 4-byte column with nothing to resume give
                            // rows2 = 2 and remainingBytes2 = 2.
                            var rows2 = (values[0].Count - remainingBytes) / byteSize;
                            var remainingBytes2 = (ushort)((values[0].Count - remainingBytes) % byteSize);
                            if (byteSize > byteSizeTable)
                            {
                                Logger.ErrorWithFormat("Invalid byte size({0}>{1}) for column index={2} in table mt={3},{4}.", byteSize, byteSizeTable, colIndex, index.Module, index.Table);
                                return false;
                            }
                            // currentRow + rows2 is the row after the last full cell, so it may
                            // reach rowCount + 1 but not go past it.
                            if (currentRow + rows2 > rowCount + 1)
                            {
                                Logger.ErrorWithFormat("Too many rows(firstRow={5}, rows={0}, tableRows={1}) in data for column index={2} in table mt={3},{4}.", rows2, rowCount, colIndex, index.Module, index.Table, currentRow);
                                return false;
                            }

                            int columnOffset;
                            // columnOffset is the byte position where this column starts inside
                            // each row buffer.
                            GetColumn(columns, colIndex, out columnOffset);

                            if (columnOffset < 0)
                            {
                                Logger.ErrorWithFormat("Invalid column offset for column{0} in table mt={1},{2}.", colIndex, index.Module, index.Table);
                                return false;
                            }

                            // Parse first row.
                            if (remainingBytes != 0 && !rowWritten)
                            {
                                // Binary bytes continue the cell at columnOffset + offset, and
                                // text bytes are appended to the row's string. rowWritten limits
                                // this to once per response, and currentRow then moves past the
                                // finished cell.
                                var rowData = GetRowData(currentRow, rowCount, columns, rows);
                                if (!ParsingRules.IsTextTable(index.Table))
                                {
                                    for (var i = 0; i < remainingBytes; i++)
                                    {
                                        rowData[columnOffset + offset + i] = values[0][i];
                                    }
                                }
                                else
                                {
                                    string str = Encoding.UTF8.GetString(new List<byte>(values[0]).ToArray(), 0, remainingBytes);
                                    strValues[currentRow - 1] += str;
                                }

                                currentRow++;
                                rowWritten = true;
                            }

                            // Parse rest.
                            for (var i = 0; i < rows2; i++)
                            {
                                // Cell i starts in the response at remainingBytes + i*byteSize; in
                                // the example above, rows 1 and 2 take bytes 0-3 and 4-7.
                                var rowData = GetRowData(currentRow + i, rowCount, columns, rows);
                                if (!ParsingRules.IsTextTable(index.Table))
                                {
                                    for (var j = 0; j < byteSizes[0]; j++)
                                    {
                                        rowData[columnOffset + j] = values[0][remainingBytes + i * byteSize + j];
                                    }
                                }
                                else
                                {
                                    // Text from each column of a row is appended to the same
                                    // string, so each row ends up with one string.
                                    string str = Encoding.UTF8.GetString(new List<byte>(values[0]).ToArray(), remainingBytes + i * byteSize, byteSize);
                                    strValues[currentRow + i - 1] += str;
                                }
                            }

                            // Parse last part.
                            if (values.Count == 1 && remainingBytes2 != 0)
                            {
                                // Only the last column in a response can end mid-cell, and its
                                // partial bytes go to the start of the cell in row currentRow +
                                // rows2; in the example, bytes 8-9 fill bytes 0-1 of row 3's cell.
                                var rowData = GetRowData(currentRow + rows2, rowCount, columns, rows);
                                byte value = 0;
                                for (var i = 0; i < remainingBytes2; i++)
                                {
                                    value = values[0][remainingBytes + rows2 * byteSize + i];
                                    if (!ParsingRules.IsTextTable(index.Table))
                                    {
                                        rowData[columnOffset + i] = value;
                                    }
                                }

                                if (ParsingRules.IsTextTable(index.Table))
                                {
                                    string str = Encoding.UTF8.GetString(new List<byte>(values[0]).ToArray(), remainingBytes + rows2 * byteSize, remainingBytes2);
                                    strValues[currentRow + rows2 - 1] += str;
                                }
                                // if there was a zero -> parse is complete in this column
                                if (value == 0)
                                {
                                    remainingBytes = 0;
                                }
                                else
                                {
                                    // Otherwise the cut-off byte count becomes the next offset; in
                                    // the example, the next request resumes row 3 at offset 2 and
                                    // fills its last 2 bytes.
                                    remainingBytes = remainingBytes2;
                                }
                            }
                            else
                            {
                                // No partial cell carries over when the response holds further
                                // columns or the last cell ended exactly.
                                remainingBytes = 0;
                            }

                            // The head column is complete once the row after its last cell reaches
                            // rowCount + 1. It is then dropped with its response entries, and the
                            // next column starts again at row 1, offset 0, possibly from this same
                            // response.
                            if (currentRow + rows2 >= rowCount + 1)
                            {
                                // remove
                                if (currentRow + rows2 > rowCount + 1)
                                {
                                    Logger.WarningWithFormat("Read too many rows({0}>{1}) for column index {2}.", currentRow + rows2, rowCount + 1, columnIndexes[0]);
                                }
                                columnIndexes.RemoveAt(0);
                                byteSizes.RemoveAt(0);
                                values.RemoveAt(0);

                                currentRow = 1;
                                offset = 0;
                            }
                            else
                            {
                                // An unfinished column must be the only one left in the response,
                                // because the next request resumes it from currentRow.
                                if (byteSizes.Count != 1 || values.Count != 1)
                                {
                                    Logger.ErrorWithFormat("Datatable get column message hadn't enough rows for column index {0}.", columnIndexes[0]);
                                    return false;
                                }
                                // remove all items
                                byteSizes.Clear();
                                // Emptying both lists ends the inner loop, and the outer loop then
                                // requests the remaining rows of the same column.
                                values.Clear();

                                currentRow += rows2;
                                offset = remainingBytes;
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                } while (columnIndexes.Count > 0);

                // For binary tables the row buffers are joined in row order into one block; for
                // example 5 rows of 6 bytes give 30 bytes.
                if (!ParsingRules.IsTextTable(index.Table))
                {
                    var allData = new byte[0];
                    foreach (var row in rows)
                    {
                        allData = Combine(allData, row);
                    }

                    var vbnColumns = new List<VbnTableColumn>();
                    foreach (var column in columns)
                    {
                        vbnColumns.Add(new VbnTableColumn
                        {
                            IecType = (ushort)column.DataType,
                            Size = column.Size,
                            Name = column.Name
                        });
                    }

                    // Uses the same header layout as the row-by-row fallback.
                    var header = new VbnTableHeader(1, (ushort)rowSize, vbnColumns, (byte)columns.Count, (ushort)rowCount);
                    dataTable = new VbnTable(header, allData);
                }
                else
                {
                    var strColumns = new List<string>();
                    foreach (var col in columns)
                    {
                        strColumns.Add(col.Name);
                    }

                    // For text tables each row's string becomes a one-cell row, cut at its first
                    // NUL and with escaped newlines expanded.
                    var vdb = new VdbTable(strColumns, null, 0);
                    foreach (var value in strValues)
                    {
                        if (value.Contains("\0"))
                        {
                            vdb.AddNewRowWithCells(new List<string>() { value.Substring(0, value.IndexOf('\0')).Replace("\\n", '\n'.ToString()) });
                        }
                        else
                        {   
                            vdb.AddNewRowWithCells(new List<string>() { value.Replace("\\n", '\n'.ToString()) });                     
                        }
                    }
                    dataTable = vdb;
                }

                return true;
            }
            catch (Exception e)
            {
                // Any exception is logged and turned into a false return, so the caller falls back
                // to the slower read.
                Logger.Error(string.Format("Column parser exception. {0}", e.Message), e);
                return false;
            }
        }

        /// <summary>
        /// Returns a new array holding first followed by second; neither input is changed.
        /// </summary>
        private byte[] Combine(byte[] first, byte[] second)
        {
            var ret = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, ret, 0, first.Length);
            Buffer.BlockCopy(second, 0, ret, first.Length, second.Length);
            return ret;
        }

        /// <summary>
        /// Takes a 1-based row index, returns null for rows past count, and allocates a zeroed
        /// buffer for a slot that is still null.
        /// </summary>
        private byte[] GetRowData(int index, int count, IList<V100DataTableColumn> columns, List<byte[]> rows)
        {
            index--;
            if (index >= count)
            {
                return null;
            }

            if (rows[index] == null)
            {
                rows[index] = new byte[RowLength(columns)];
            }

            return rows[index];
        }

        /// <summary>
        /// The byte offset of a 1-based column is the sum of the earlier columns' sizes; sizes 2, 4
        /// and 8 give offset 6 for column 3 and 0 for column 1.
        /// </summary>
        private void GetColumn(IList<V100DataTableColumn> columns, int colIndex, out int colOffset)
        {
            colOffset = 0;
            colIndex--;
            for (var i = 0; i < colIndex; i++)
            {
                colOffset += columns[i].Size;
            }
        }

        /// <summary>
        /// Sum of all declared column sizes, which is the byte length of one packed row.
        /// </summary>
        private int RowLength(IList<V100DataTableColumn> columns)
        {
            var length = 0;

            foreach (var column in columns)
            {
                    length += column.Size;
            }

            return length;
        }

        /// <summary>
        /// Pads rows with nulls up to the 1-based index and then stores data there, so rows can be
        /// filled in any order.
        /// </summary>
        private void SetRowData(int index, byte[] data, IList<byte[]> rows)
        {
            while (rows.Count < index)
            {
                rows.Add(null);
            }

            rows[index - 1] = data;
        }
    }
}
