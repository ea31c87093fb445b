/*
 * One wizard choice: the value it sets and its text id.
 */
namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IWizardPageParameterChoice
{
    int Value { get; }
    ushort TextId { get; }
}
