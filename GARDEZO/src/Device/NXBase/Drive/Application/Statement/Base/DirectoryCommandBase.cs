/*
 * Adds the directory number taken from the second header expression, after Pool. It is evaluated
 * and range-checked on each read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Device.NXBase.Drive.Application.Expression;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement.Base
{
    public abstract class DirectoryCommandBase : CommandBase
    {
        protected DirectoryCommandBase(IList<IExpression[]> lines, string name, Encoding encoding)
            : base(lines, name, encoding)
        {
        }

        protected ushort Dcb { get { return Convert.ToUInt16(Lines[0][1].Value); } }

    }
}
