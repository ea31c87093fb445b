/*
 * Turns a VBN byte image into a table. The header is parsed first, its column descriptors become
 * the table columns, and the bytes after the header are cut into rows by the summed column sizes,
 * each cell decoded by IecTypeConverter from its IEC type and size. GetAsBinary joins the
 * re-serialised header with the kept row bytes.
 */
using System;
using System.IO;

using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.DataTable.Base;

namespace GARDEZO.DataTable.Vbn
{
    public class VbnTable : DataTableBase
    {
        protected readonly VbnTableHeader Header;
        protected readonly byte[] Data;

        /// <summary>
        /// CreateHeader parses the same bytes twice, once for the header passed on and once for
        /// CutHeader to find where the rows begin.
        /// </summary>
        public VbnTable(byte[] data) : this(CreateHeader(data), CutHeader(CreateHeader(data), data))
        {
        }

        public VbnTable(VbnTableHeader header, byte[] data)
        {
            Data = data;
            Header = header;
            Parse();
        }

        private void Parse()
        {
            var rowSize = 0;
            foreach (var column in Header.Columns)
            {
                TableColumns.Add(column);
                rowSize += column.Size;
            }

            // A total row size of 0 would never advance the loop below, so it is rejected whenever
            // there is row data.
            if (Data.Length > 0 && rowSize <= 0)
                throw new InvalidDataException("Invalid VBN column sizes.");

            var index = 0;
            // Rows are read back to back, each advancing index by the summed column sizes, until
            // the data is used up.
            while (index < Data.Length)
            {
                var row = new VbnTableRow(this);
                foreach (var column in Header.Columns)
                {
                    // The fourth argument is always true, whatever the header's option bits say.
                    row[column] = IecTypeConverter.GetValue(Data, index, column.IecType, true, column.Size);
                    index += column.Size;
                }
                TableRows.Add(row);
            }
        }

        internal byte[] GetAsBinary()
        {
            var bytes = new byte[Header.Data.Length + Data.Length];
            Array.Copy(Header.Data, bytes, Header.Data.Length);
            Array.Copy(Data, 0, bytes, Header.Data.Length, Data.Length);
            return bytes;
        }

        private static VbnTableHeader CreateHeader(byte[] data)
        {
            // A row count of 0 is passed because the header bytes do not carry it; descriptors
            // start right after the six fixed bytes.
            var header = new VbnTableHeader(data, 0);
            header.AddColumns(data, 6);
            return header;
        }

        private static byte[] CutHeader(VbnTableHeader header, byte[] data)
        {
            var newData = new byte[data.Length - header.TotalHeaderSize];
            Array.Copy(data, header.TotalHeaderSize, newData, 0, newData.Length);
            return newData;
        }

        /// <summary>
        ///     Table name
        /// </summary>
        public override string TableName
        {
            get { return null; }
        }
    }
}
