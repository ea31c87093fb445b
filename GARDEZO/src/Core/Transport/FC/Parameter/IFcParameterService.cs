/*
 * Reads and writes FC parameters; a write takes the value as a string and optionally as raw bytes.
 */
namespace GARDEZO.Core.Transport.FC.Parameter;

public interface IFcParameterService
{
    IFcReturn ReadParameterValue(IFcParameter parameterDescription, int timeout = 0);
    IFcReturn WriteParameterValue(IFcParameter parameterDescription, string value, byte[] rawValue = null);
}
