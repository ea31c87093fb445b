/*
 * Builds the VFS write record for a file entry. Lines[1], the statement's second argument group,
 * supplies name, file type, attributes and load date by column. GetAsWriteStruct adds the
 * inherited Pool, DirectoryType, Dcb and Fcb values, so the record identifies both the parent
 * directory and the file, and tags it with the file object index.
 */
using System.Collections.Generic;
using System.Text;
using GARDEZO.Device.NXBase.Drive.Application.Expression;
using GARDEZO.Device.NXBase.Drive.Application.Statement.Base;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.NXBase.Transport.Vfs;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement
{
    /// <summary>
    /// File statement command.
    /// </summary>
    public class FileStatement : FileCommandBase
    {
        private string Name
        {
            get { return Lines[1][0].ValueAsString; }
        }

        private ushort Type
        {
            get { return System.Convert.ToUInt16(Lines[1][1].Value); }
        }

        private ushort Attrib
        {
            get { return System.Convert.ToUInt16(Lines[1][2].Value); }
        }

        private string Date
        {
            get { return Lines[1][3].ValueAsString; }
        }

        public FileStatement(IList<IExpression[]> lines, string name, Encoding encoding) : base(lines, name, encoding)
        {
        }

        public override IVfsWriteStruct GetAsWriteStruct()
        {
            // The nested initializer sets members on the EditableRecordStruct instance the
            // constructor created rather than assigning a new one.
            return new NXVfsWriteStruct(Encoding)
            {
                EditableRecordStruct =
                {
                    Index = VfsCommand.VFS_FCB_OBJ,
                    Pool = Pool,
                    DirectoryType = DirectoryType,
                    DirectoryNumber = Dcb,
                    FileType = Type,
                    FileNumber = Fcb
                },
                Attributes = Attrib,
                Name = Name,
                LoadDate = Date
            };
        }
    }
}
