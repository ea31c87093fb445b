/*
 * Builds a single write struct for a record. Identifiers come from the header line through
 * RecordCommandBase, and the name, type, attributes and load date come from the second line in
 * that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.NXBase.Drive.Application.Expression;
using GARDEZO.Device.NXBase.Drive.Application.Statement.Base;
using GARDEZO.Device.NXBase.Transport.Vfs;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement
{
    public class RecordStatement : RecordCommandBase
    {
        public RecordStatement(IList<IExpression[]> lines, string name, Encoding encoding)
            : base(lines, name, encoding)
        {
        }

        /// <summary>
        /// Name and Date read ValueAsString, so they are null unless those positions hold string or
        /// char expressions.
        /// </summary>
        private string Name { get { return Lines[1][0].ValueAsString; } }
        /// <summary>
        /// Convert.ToInt32 throws outside the int range, and the ushort cast then keeps only the
        /// low 16 bits.
        /// </summary>
        private ushort Type { get { return (ushort)Convert.ToInt32(Lines[1][1].Value); } }
        private ushort Attrib { get { return (ushort)Convert.ToInt32(Lines[1][2].Value); } }
        private string Date { get { return Lines[1][3].ValueAsString; } }

        public override IVfsWriteStruct GetAsWriteStruct()
        {
            return new NXVfsWriteStruct(Encoding)
            {
                EditableRecordStruct =
                {
                    Index = VfsCommand.VFS_RCB_OBJ,
                    Pool = Pool,
                    DirectoryType = DirectoryType,
                    DirectoryNumber = Dcb,
                    FileType = FileType,
                    FileNumber = Fcb,
                    RecordType = Type,
                    RecordNumber = Rcb
                },
                Attributes = Attrib,
                Name = Name,
                LoadDate = Date
            };
        }
    }
}
