/*
 * Converts the expressions on the second line into one byte buffer, then cuts it into write
 * records of at most MaxDataBlock bytes. Each record repeats the header fields from the first
 * line. TransferBlock counts down to 1 on the last chunk, and an empty data line yields an empty
 * list. Numbers use the byte order chosen at construction, big-endian unless isLittleEndian is
 * set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.NXBase.Drive.Application.Expression;
using GARDEZO.Device.NXBase.Drive.Application.Statement.Base;
using GARDEZO.Device.NXBase.Transport.Vfs;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement
{
    public class RecordDataStatement : RecordDataCommandBase
    {
        private readonly bool _isLittleEndian;
        private const int MaxDataBlock = 236;

        public RecordDataStatement(IList<IExpression[]> lines, string name, Encoding encoding, bool isLittleEndian = false)
            : base(lines, name, encoding)
        {
            _isLittleEndian = isLittleEndian;
        }

        internal IExpression[] Data
        {
            get { return Lines[1]; }
        }

        public override IList<IVfsWriteRecord> GetRecordStructs()
        {
            var listOfBytes = new List<byte>();

            // Text takes priority over numbers. Text is encoded with the statement's Encoding, and
            // only StringExpression adds a zero terminator, so a CharExpression contributes its
            // bare bytes. Numbers are written by Size, 1, 2 or 4 bytes, with the sign of Value
            // choosing a signed or unsigned cast. Any other size adds nothing.
            foreach (var expression in Data)
            {
                if (expression.ValueAsString != null)
                {
                    listOfBytes.AddRange(Encoding.GetBytes(expression.ValueAsString));
                    if (expression is StringExpression) listOfBytes.Add(0);
                }
                else if (expression.Size == 1 && expression.Value >= 0)
                    listOfBytes.AddRange(CustomBitConverter.GetBytes((byte)expression.Value, _isLittleEndian));
                else if (expression.Size == 1)
                    listOfBytes.AddRange(CustomBitConverter.GetBytes((sbyte)expression.Value, _isLittleEndian));
                else if (expression.Size == 2 && expression.Value >= 0)
                    listOfBytes.AddRange(CustomBitConverter.GetBytes((ushort)expression.Value, _isLittleEndian));
                else if (expression.Size == 2)
                    listOfBytes.AddRange(CustomBitConverter.GetBytes((short)expression.Value, _isLittleEndian));
                else if (expression.Size == 4 && expression.Value >= 0)
                    listOfBytes.AddRange(CustomBitConverter.GetBytes((uint)expression.Value, _isLittleEndian));
                else if (expression.Size == 4)
                    listOfBytes.AddRange(CustomBitConverter.GetBytes((int)expression.Value, _isLittleEndian));
            }

            var list = new List<IVfsWriteRecord>();
            int numberOfDataBytes;

            // This is a ceiling division. For example, 500 bytes give 500/236 = 2 with remainder
            // 28, so 3 blocks.
            var transferBlockCount = listOfBytes.Count / MaxDataBlock;
            if (listOfBytes.Count % MaxDataBlock != 0)
                transferBlockCount++;

            // Each pass advances by the chunk just written, which is 236 bytes except for the
            // final remainder.
            for (var i = 0; i < listOfBytes.Count; i += numberOfDataBytes)
            {
                numberOfDataBytes = listOfBytes.Count - i;
                if (numberOfDataBytes > MaxDataBlock)
                    numberOfDataBytes = MaxDataBlock;

                // TransferBlock takes the remaining count and then decrements it. For 500 bytes,
                // the chunks of 236, 236 and 28 bytes get the numbers 3, 2 and 1.
                var nxVfsWriteRecord = new NXVfsWriteRecord
                {
                    Index = VfsCommand.VFS_RECORD_OBJ,
                    Pool = Pool,
                    DirectoryType = DirectoryType,
                    DirectoryNumber = Dcb,
                    FileType = FileType,
                    FileNumber = Fcb,
                    RecordType = RecordType,
                    RecordNumber = Rcb,
                    TransferBlock = (ushort)transferBlockCount--,
                    RecordData = listOfBytes.ToArray().ToByteArray(i, numberOfDataBytes)
                };
                list.Add(nxVfsWriteRecord);
            }
            return list;
        }
    }
}
