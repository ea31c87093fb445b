/*
 * Disposable FC link. ExecuteParameterCommand sends one parameter block and returns its response.
 * ExecuteBinaryCommand sends a file-system block and collects the file blocks that come back, 10
 * per burst by default. Both take a timeout that defaults to 0.
 */
using System.Collections.Generic;
using GARDEZO.Core.Transport.FC.FileSystem;

namespace GARDEZO.Core.Transport.FC.Protocol
{
    public interface IFcProtocol : System.IDisposable
    {
        IParameterResponseBlock ExecuteParameterCommand(IParameterCommandBlock telegram, int timeoutInMs = 0);
        IList<IFileBlock> ExecuteBinaryCommand(IFileSystemBlock telegram, byte noOfTelegramsInBurst = 10, int timeoutInMs = 0);
    }
}
