/*
 * Adds the record type at header index 6, after the six fields defined by RecordCommandBase.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Device.NXBase.Drive.Application.Expression;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement.Base
{
    public abstract class RecordDataCommandBase : RecordCommandBase
    {
        protected RecordDataCommandBase(IList<IExpression[]> lines, string name, Encoding encoding)
            : base(lines, name, encoding)
        {
        }

        protected ushort RecordType { get { return Convert.ToUInt16(Lines[0][6].Value); } }
    }
}
