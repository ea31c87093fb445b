/*
 * Header layout for record commands: pool, directory number, file number, record number, directory
 * type, file type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Device.NXBase.Drive.Application.Expression;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement.Base
{
    public abstract class RecordCommandBase : FileCommandBase
    {
        protected RecordCommandBase(IList<IExpression[]> lines, string name, Encoding encoding)
            : base(lines, name, encoding)
        {
        }

        protected override ushort Fcb { get { return Convert.ToUInt16(Lines[0][2].Value); } }
        protected ushort Rcb { get { return Convert.ToUInt16(Lines[0][3].Value);  } }
        /// <summary>
        /// DirectoryType moves to index 4 because the record number occupies index 3 in this
        /// layout.
        /// </summary>
        protected override ushort DirectoryType { get { return Convert.ToUInt16(Lines[0][4].Value); } }
        protected ushort FileType { get { return Convert.ToUInt16(Lines[0][5].Value); } }
    }
}
