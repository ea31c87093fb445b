/*
 * Result of reading or changing a wizard parameter; Value is nullable.
 */
namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IWizardParameterValue
{
    ParameterError ErrorCode { get; }
    int? Value { get; }
}
