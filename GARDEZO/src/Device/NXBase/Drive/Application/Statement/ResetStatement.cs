/*
 * Adds nothing to CommandBase, so only Pool and StatementName are usable, and both build methods
 * throw NotSupportedException.
 */
using System.Collections.Generic;
using System.Text;
using GARDEZO.Device.NXBase.Drive.Application.Expression;
using GARDEZO.Device.NXBase.Drive.Application.Statement.Base;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement
{
    public class ResetStatement : CommandBase
    {
        public ResetStatement(IList<IExpression[]> lines, string name, Encoding encoding)
            : base(lines, name, encoding)
        {
        }
    }
}
