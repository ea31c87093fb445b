/*
 * Reads and writes the header of a VBN binary table: six fixed bytes of option bits, row size,
 * header size and column count, followed by column descriptors zero-padded to a multiple of the
 * row size. When loading, the byte-array constructor decodes the fixed bytes, and AddColumns must
 * then be called to read the descriptors. When building, the other constructor encodes the fixed
 * bytes from the supplied columns. Data serialises both parts into one array TotalHeaderSize bytes
 * long, because header size is counted in row-size units rather than bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GARDEZO.DataTable.Vbn
{
    public class VbnTableHeader
    {
        private readonly byte _optionBits;
        private readonly ushort _datarowSize;
        private readonly ushort _headerSize;
        private readonly ushort _rowCount;
        private readonly byte _colCount;

        private readonly List<VbnTableColumn> _columns = new List<VbnTableColumn>();

        /// <summary>
        ///     Constructor to get a new file-header for a new VBN-file
        /// </summary>
        /// <param name="options"></param>
        /// <param name="dataRowSize"></param>
        /// <param name="columns"></param>
        /// <param name="colCount"></param>
        /// <param name="rowCount"></param>
        public VbnTableHeader(byte options, ushort dataRowSize, List<VbnTableColumn> columns, byte colCount,
            ushort rowCount) : this(CreateHeader(options, dataRowSize, columns, colCount), rowCount)
        {
            // The chained parsing constructor leaves the column list empty, so the caller's list
            // replaces it here, and the header keeps that same list object.
            _columns = columns;
        }

        /// <summary>
        ///     Constructor to load a parent from an existing VBN-file
        /// </summary>
        /// <param name="headerData"></param>
        /// <param name="rowCount"></param>
        public VbnTableHeader(byte[] headerData, ushort rowCount)
        {
            try
            {
                _rowCount = rowCount;
                if (headerData.Length < 6)
                    throw new InvalidDataException("Invalid VBN file header size.");
                _optionBits = headerData[0];
                // Files with option bit 8 (unpacked) or bit 16 (multiple tables) are rejected
                // before any sizes are read.
                if (Unpacked)
                    throw new NotImplementedException("Handling unpacked VBN Files not implemented!");
                if (MultipleTables)
                    throw new NotImplementedException("Parsing VBN Files with multiple tables not implemented!");
                // Row size and header size are stored low byte first whatever the LittleEndian bit
                // says; bytes 0x10 and 0x00 at offsets 1 and 2 give a row size of 16.
                _datarowSize = (ushort)(headerData[2] << 8);
                _datarowSize += headerData[1];
                _headerSize = (ushort)(headerData[4] << 8);
                _headerSize += headerData[3];
                _colCount = headerData[5];
            }
            catch (Exception ex)
            {
                // Every failure above, including the NotImplementedException cases, is rethrown as
                // a plain Exception that keeps only the message.
                throw new Exception("Error while parsing VBNHeader. " + ex.Message);
            }
        }

        private static byte[] CreateHeader(byte options, ushort dataRowSize, IEnumerable<VbnTableColumn> columns,
            byte colCount)
        {
            var colData = GetColumnData(columns, dataRowSize);
            // The padding in GetColumnData makes this division exact; with a row size of 16 and
            // one column named "ab", 7 descriptor bytes pad to 10, and (10 + 6) / 16 gives a
            // header size of 1. A row size of 0 throws DivideByZeroException inside GetColumnData.
            var headerSize = (ushort)((colData.Length + 6) / dataRowSize);
            return new[]
            {
                options,
                (byte) dataRowSize,
                (byte) (dataRowSize >> 8),
                (byte) headerSize,
                (byte) (headerSize >> 8),
                colCount
            };
        }

        private byte[] HeaderData
        {
            get { return GetHeaderData(); }
        }

        private byte[] ColumnData
        {
            get { return GetColumnData(_columns, _datarowSize); }
        }

        public byte[] Data
        {
            get
            {
                // The six fixed bytes go first and the padded descriptors follow. If the stored
                // header size is too small to hold both, Array.Copy throws ArgumentException.
                var data = new byte[TotalHeaderSize];
                Array.Copy(HeaderData, data, HeaderData.Length);
                Array.Copy(ColumnData, 0, data, HeaderData.Length, ColumnData.Length);
                return data;
            }
        }

        /// <summary>
        /// Reads descriptors until the list holds the column count from byte 5. Each descriptor is
        /// a two-byte type and a two-byte size, low byte first, then a length byte and that many
        /// one-byte characters. Once the list is full, a second call reads nothing.
        /// </summary>
        public void AddColumns(byte[] data, int offset)
        {
            while (_columns.Count < _colCount)
            {
                var column = new VbnTableColumn();
                column.IecType = data[offset++];
                column.IecType += (ushort)(data[offset++] << 8);
                column.Size = data[offset++];
                column.Size += (ushort)(data[offset++] << 8);
                var length = data[offset++];
                for (var i = 0; i < length; i++)
                {
                    // Each byte maps directly to a char; with a zero length byte, Name stays null.
                    column.Name += ((char)data[offset++]).ToString();
                }
                _columns.Add(column);
            }
        }

        #region Getters

        /// <summary>
        /// LittleEndian is bit 0, ReadOnly bit 1, Unpacked bit 3 and MultipleTables bit 4 of the
        /// option byte.
        /// </summary>
        public bool LittleEndian
        {
            get { return (_optionBits & 1) != 0; }
        }

        public bool ReadOnly
        {
            get { return (_optionBits & 2) != 0; }
        }

        public bool Unpacked
        {
            get { return (_optionBits & 8) != 0; }
        }

        public bool MultipleTables
        {
            get { return (_optionBits & 16) != 0; }
        }

        /// <summary>
        /// Version is bits 2 and 3 shifted down, so option byte 0x05 gives version 1 with
        /// LittleEndian set; parsing rejects bit 3, so a loaded header reports only version 0 or 1.
        /// </summary>
        public byte VersionNumber
        {
            get { return (byte)(_optionBits >> 2 & 3); }
        }

        public ushort RowSize
        {
            get { return _datarowSize; }
        }

        public ushort RowCount
        {
            get { return _rowCount; }
        }

        public ushort TotalHeaderSize
        {
            // A header size of 2 with a row size of 16 gives 32 bytes; the product is cut to 16
            // bits.
            get { return (ushort)(_headerSize * _datarowSize); }
        }

        public List<VbnTableColumn> Columns
        {
            get { return _columns; }
        }

        #endregion

        #region Private Getters

        private byte[] GetHeaderData()
        {
            return new[]
            {
                _optionBits,
                (byte) _datarowSize,
                (byte) (_datarowSize >> 8),
                (byte) _headerSize,
                (byte) (_headerSize >> 8),
                _colCount
            };
        }

        private static byte[] GetColumnData(IEnumerable<VbnTableColumn> columns, ushort rowsize)
        {
            var columnData = new byte[0];
            foreach (var column in columns)
            {
                var offset = 0;
                var colData = new byte[5 + column.Name.Length];
                colData[offset++] = (byte)column.IecType;
                colData[offset++] = (byte)(column.IecType >> 8);
                colData[offset++] = (byte)column.Size;
                colData[offset++] = (byte)(column.Size >> 8);
                // The name length takes one byte, so a name over 255 characters stores a wrapped
                // length while all its characters are still written, each cut to its low byte.
                colData[offset++] = (byte)column.Name.Length;
                for (var i = 0; i < column.Name.Length; i++)
                {
                    colData[offset++] = (byte)column.Name[i];
                }

                var temp = new byte[columnData.Length + colData.Length];
                Array.Copy(columnData, temp, columnData.Length);
                Array.Copy(colData, 0, temp, columnData.Length, colData.Length);
                columnData = temp;
            }

            // Zero bytes are appended until the six fixed bytes plus the descriptors reach a whole
            // multiple of rowsize.
            var padding = (columnData.Length + 6)%rowsize;
            if (padding == 0)
                return columnData;
            var paddedColData = new byte[columnData.Length + (rowsize - padding)];
            Array.Copy(columnData, paddedColData, columnData.Length);
            columnData = paddedColData;
            return columnData;
        }

        #endregion
    }
}
