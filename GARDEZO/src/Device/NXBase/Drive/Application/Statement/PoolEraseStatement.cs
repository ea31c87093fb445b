using System.Collections.Generic;
using System.Text;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.NXBase.Drive.Application.Expression;
using GARDEZO.Device.NXBase.Drive.Application.Statement.Base;

namespace GARDEZO.Device.NXBase.Drive.Application.Statement
{
    /// <summary>
    /// Pool erase statement command.
    /// </summary>
    /// <remarks>
    /// Erases all VFS objects in the selected pool.
    /// </remarks>
    public class PoolEraseStatement : CommandBase
    {
        public PoolEraseStatement(IList<IExpression[]> lines, string name, Encoding encoding) : base(lines, name, encoding)
        {
        }
    }
}
