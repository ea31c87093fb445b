/*
 * Builds the VFS write record for a pool. Its second argument group, Lines[1], holds only name,
 * attributes and load date, which is one column fewer than dir and file. The record struct carries
 * just the object index and the inherited Pool number.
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
    /// Pool statement command.
    /// </summary>
    public class PoolStatement : CommandBase
    {
        private string Name
        {
            get { return Lines[1][0].ValueAsString; }
        }

        private ushort Attrib
        {
            // Attributes sit in column 1 here, not column 2 as in dir and file, and
            // Convert.ToUInt16 throws outside 0..65535.
            get { return System.Convert.ToUInt16(Lines[1][1].Value); }
        }

        private string Date
        {
            get { return Lines[1][2].ValueAsString; }
        }

        public PoolStatement(IList<IExpression[]> lines, string name, Encoding encoding) : base(lines, name, encoding)
        {
        }

        public override IVfsWriteStruct GetAsWriteStruct()
        {
            return new NXVfsWriteStruct(Encoding)
            {
                EditableRecordStruct =
                {
                    Index = VfsCommand.VFS_POOL_OBJ,
                    Pool = Pool
                },
                Attributes = Attrib,
                Name = Name,
                LoadDate = Date
            };
        }
    }
}
