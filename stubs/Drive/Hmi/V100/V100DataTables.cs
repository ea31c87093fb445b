// Stand-in for the data table object of a V100 drive (a device we lack): serves its tables.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.V100.Transport;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// Data table object (0x66). Requests are [fn, user(2), module(2), table(2), ...] big-endian;
    /// replies lead with a status byte, except GetRowCount (a bare count, 0 for an unknown table).
    /// ReadColumn sends one block per column, [length(2), byte size(2), codes...], where code n
    /// below 16 is followed by n + 1 raw cells, 128 + n by one cell repeated n + 2 times, and 31
    /// by NUL-terminated strings (text tables). A column that does not fit ends the reply; the
    /// client asks again from the next row.
    /// </summary>
    public class V100DataTables : IHmiObject
    {
        private const byte GetRow = 0x01;
        private const byte GetCellAsString = 0x03;
        private const byte GetRowCount = 0x04;
        private const byte GetColumnInfo = 0x07;
        private const byte ReadColumn = 0x09;
        private const byte StringsCode = 31;
        private const byte RepeatCode = 128;
        private const int MaxRaw = 16;
        private const int MaxRepeat = 129;
        private const int TypeCellOffset = 1000;

        private readonly Dictionary<(short, short), V100Table> _tables = new Dictionary<(short, short), V100Table>();

        public byte Number => (byte)ProtocolMessagePacket.DataTable;

        public void Add(short module, short table, V100Table content)
        {
            _tables[(module, table)] = content;
        }

        public V100Table Get(short module, short table)
        {
            return _tables.TryGetValue((module, table), out var content) ? content : null;
        }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var table = Get(CustomBitConverter.ToInt16(data, 3, false), CustomBitConverter.ToInt16(data, 5, false));
            switch (data[0])
            {
                case GetRowCount:
                    return CustomBitConverter.GetBytes((ushort)(table?.Rows.Count ?? 0), false);
                case GetRow:
                {
                    var row = CustomBitConverter.ToInt16(data, 7, false);
                    if (table == null || row < 1 || row > table.Rows.Count)
                    {
                        return V100Status.Reply(V100Status.NotFound);
                    }
                    var cells = Enumerable.Range(0, table.Columns.Count).Select(column => table.Cell(row, column));
                    return CustomBitConverter.Combine(new[] { V100Status.Reply(V100Status.Ok) }.Concat(cells).ToArray());
                }
                case GetCellAsString:
                    return Cell(table, CustomBitConverter.ToInt16(data, 7, false), CustomBitConverter.ToString(data, 9, 20));
                case GetColumnInfo:
                    return table == null
                        ? V100Status.Reply(V100Status.NotFound)
                        : ColumnInfo(table, CustomBitConverter.ToUInt16(data, 7, false), CustomBitConverter.ToUInt16(data, 9, false));
                case ReadColumn:
                {
                    var row = CustomBitConverter.ToInt16(data, 7, false);
                    var rowOffset = CustomBitConverter.ToUInt16(data, 9, false);
                    if (table == null || row < 1 || row > table.Rows.Count || rowOffset != 0)
                    {
                        return V100Status.Reply(V100Status.NotFound);
                    }
                    var columns = new List<int>();
                    for (var i = 13; i + 1 < data.Length; i += 2)
                    {
                        columns.Add(CustomBitConverter.ToUInt16(data, i, false));
                    }
                    return Columns(table, row, columns, CustomBitConverter.ToUInt16(data, 11, false));
                }
                default:
                    return V100Status.Reply(V100Status.NotImplemented);
            }
        }

        /// <summary>
        /// Row 0 describes the columns: cell "n" is the name of column n ("" past the last), cell
        /// "1000 + n" its type.
        /// </summary>
        private static byte[] Cell(V100Table table, short row, string column)
        {
            if (table == null || row < 0 || row > table.Rows.Count)
            {
                return V100Status.Reply(V100Status.NotFound);
            }
            string text;
            if (row == 0)
            {
                if (!int.TryParse(column, out var number))
                {
                    return V100Status.Reply(V100Status.NotFound);
                }
                var described = number > TypeCellOffset ? number - TypeCellOffset : number;
                text = described > table.Columns.Count
                    ? string.Empty
                    : number > TypeCellOffset ? table.Columns[described - 1].Type.ToString() : table.Columns[described - 1].Name;
            }
            else
            {
                var index = table.ColumnIndex(column);
                if (index < 0)
                {
                    return V100Status.Reply(V100Status.NotFound);
                }
                text = table.CellText(row, index);
            }
            return CustomBitConverter.Combine(new[] { V100Status.Ok }, Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// [status, columns in this reply(2), all columns(2), {name, NUL, type(2), size(2)}...].
        /// </summary>
        private static byte[] ColumnInfo(V100Table table, ushort firstColumn, ushort maxReply)
        {
            var entries = new List<byte>();
            var count = 0;
            for (var i = firstColumn - 1; i < table.Columns.Count; i++)
            {
                var column = table.Columns[i];
                var entry = CustomBitConverter.Combine(CustomBitConverter.GetBytes(column.Name, true),
                    CustomBitConverter.GetBytes(column.Type, false), CustomBitConverter.GetBytes((ushort)column.Size, false));
                if (5 + entries.Count + entry.Length > maxReply)
                {
                    break;
                }
                entries.AddRange(entry);
                count++;
            }
            return CustomBitConverter.Combine(new[] { V100Status.Ok }, CustomBitConverter.GetBytes((ushort)count, false),
                CustomBitConverter.GetBytes((ushort)table.Columns.Count, false), entries.ToArray());
        }

        /// <summary>
        /// The first column from row, each next one from row 1, as many whole cells as fit.
        /// </summary>
        private static byte[] Columns(V100Table table, int row, IList<int> columns, ushort maxReply)
        {
            var reply = new List<byte> { V100Status.Ok };
            foreach (var number in columns)
            {
                if (number < 1 || number > table.Columns.Count)
                {
                    return V100Status.Reply(V100Status.NotFound);
                }
                byte[] block = null;
                var rows = 0;
                for (var count = 1; row + count - 1 <= table.Rows.Count; count++)
                {
                    var candidate = Block(table, number - 1, row, count);
                    if (reply.Count + candidate.Length > maxReply)
                    {
                        break;
                    }
                    block = candidate;
                    rows = count;
                }
                if (block == null)
                {
                    break;
                }
                reply.AddRange(block);
                if (row + rows - 1 < table.Rows.Count)
                {
                    break;
                }
                row = 1;
            }
            return reply.ToArray();
        }

        private static byte[] Block(V100Table table, int column, int row, int count)
        {
            var cells = Enumerable.Range(row, count).Select(r => table.Cell(r, column)).ToList();
            var codes = new List<byte>();
            int byteSize;
            if (table.IsText)
            {
                byteSize = cells.Max(cell => cell.Length) + 1;
                codes.Add(StringsCode);
                foreach (var cell in cells)
                {
                    codes.AddRange(cell);
                    codes.Add(0);
                }
            }
            else
            {
                byteSize = table.Columns[column].Size;
                for (var i = 0; i < cells.Count;)
                {
                    var run = Run(cells, i);
                    if (run >= 2)
                    {
                        codes.Add((byte)(RepeatCode + run - 2));
                        codes.AddRange(cells[i]);
                        i += run;
                        continue;
                    }
                    var raw = 1;
                    while (i + raw < cells.Count && raw < MaxRaw && Run(cells, i + raw) < 2)
                    {
                        raw++;
                    }
                    codes.Add((byte)(raw - 1));
                    for (var j = i; j < i + raw; j++)
                    {
                        codes.AddRange(cells[j]);
                    }
                    i += raw;
                }
            }
            return CustomBitConverter.Combine(CustomBitConverter.GetBytes((ushort)(codes.Count + 4), false),
                CustomBitConverter.GetBytes((ushort)byteSize, false), codes.ToArray());
        }

        private static int Run(IList<byte[]> cells, int start)
        {
            var run = 1;
            while (start + run < cells.Count && run < MaxRepeat && cells[start + run].SequenceEqual(cells[start]))
            {
                run++;
            }
            return run;
        }
    }
}
