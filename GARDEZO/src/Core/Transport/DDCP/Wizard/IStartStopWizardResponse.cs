/*
 * Result of starting or stopping a wizard, with optional text and help ids.
 */
namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IStartStopWizardResponse
{
    bool Ok { get; }
    WizardStatus ErrorCode { get; }
    ushort? TextId { get; }
    ushort? HelpId { get; }
}
