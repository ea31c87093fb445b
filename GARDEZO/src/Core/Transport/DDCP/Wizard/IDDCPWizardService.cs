/*
 * Runs the drive's wizard: start and stop it, describe the current page, move to the next screen
 * with a key press, and read or change wizard parameters. parameterIndex defaults to null, for
 * parameters used without an index.
 */
using GARDEZO.Core.Transport.DDCP.Control;

namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IDDCPWizardService
{
    IStartStopWizardResponse StartWizard();
    IStartStopWizardResponse StopWizard();
    IDescribeWizardPageResponse DescribeWizardPage();
    KeyPressStatus GotoNextWizardScreen(Keys keysPressed);
    IWizardParameterValue ChangeWizardParameterValue(byte wizardParameterNumber, int value, ushort? parameterIndex = null);
    IWizardParameterValue ReadWizardParameterValue(byte wizardParameterNumber, ushort? parameterIndex = null);
}
