/*
 * Builds the VFS write record for a directory entry. The private properties read the statement's
 * second argument group, Lines[1], as name, type, attributes and load date, in that column order.
 * GetAsWriteStruct combines them with the inherited Pool and Dcb values into an NXVfsWriteStruct
 * tagged with the directory object index.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Device.NXBase.Drive.Application.Expression;
using GARDEZO.Device.NXBase.Drive.Application.Statement.Base;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.NXBase.Transport.Vfs;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement
{
    /// <summary>
    /// Dir statement command.
    /// </summary>
    public class DirStatement : DirectoryCommandBase
    {
        private string Name
        {
            get { return Lines[1][0].ValueAsString; }
        }

        private ushort Type
        {
            // Convert.ToUInt16 throws if the value falls outside 0..65535, so an out-of-range type
            // shows up only when the struct is built.
            get { return Convert.ToUInt16(Lines[1][1].Value); }
        }

        private ushort Attrib
        {
            get { return Convert.ToUInt16(Lines[1][2].Value); }
        }

        private string Date
        {
            get { return Lines[1][3].ValueAsString; }
        }

        public DirStatement(IList<IExpression[]> lines, string name, Encoding encoding) : base(lines, name, encoding)
        {
        }

        public override IVfsWriteStruct GetAsWriteStruct()
        {
            return new NXVfsWriteStruct(Encoding)
            {
                EditableRecordStruct =
                {
                    Index = VfsCommand.VFS_DCB_OBJ,
                    Pool = Pool,
                    DirectoryType = Type,
                    DirectoryNumber = Dcb
                },
                Attributes = Attrib,
                Name = Name,
                LoadDate = Date
            };
        }
    }
}
