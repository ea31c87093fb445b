/*
 * Adds header positions 2 and 3 as the file number and directory type. Both are virtual so that a
 * subclass can move them when it inserts more fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Device.NXBase.Drive.Application.Expression;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement.Base
{
    public abstract class FileCommandBase : DirectoryCommandBase
    {
        protected FileCommandBase(IList<IExpression[]> lines, string name, Encoding encoding)
            : base(lines, name, encoding)
        {
        }

        protected virtual ushort Fcb { get { return Convert.ToUInt16(Lines[0][2].Value); } }
        protected virtual ushort DirectoryType { get { return Convert.ToUInt16(Lines[0][3].Value); } }
    }
}
