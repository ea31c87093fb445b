/*
 * Base for statements built from parsed lines of expressions. The first line is a header whose
 * positions subclasses read as identifiers, starting with Pool at index 0. The second line, where
 * used, holds the payload. Both build methods throw NotSupportedException unless a subclass
 * overrides them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARDEZO.Core.Drive.Application;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.NXBase.Drive.Application.Expression;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement.Base
{
    public abstract class CommandBase : IVfsStatement
    {
        protected CommandBase(IList<IExpression[]> lines, string name, Encoding encoding)
        {
            Lines = lines;
            StatementName = name;
            Encoding = encoding;
        }

        protected IList<IExpression[]> Lines { get; private set; }
        /// <summary>
        /// The value is evaluated on every access. Convert.ToUInt16 throws OverflowException for
        /// values outside 0 to 65535.
        /// </summary>
        public ushort Pool { get { return Convert.ToUInt16(Lines[0][0].Value); } }
        public string StatementName { get; private set; }
        protected Encoding Encoding { get; set; }

        public virtual IVfsWriteStruct GetAsWriteStruct()
        {
            throw new NotSupportedException();
        }

        public virtual IList<IVfsWriteRecord> GetRecordStructs()
        {
            throw new NotSupportedException();
        }
    }
}
