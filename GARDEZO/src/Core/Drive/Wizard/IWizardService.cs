/*
 * Declares wizard control: start and stop, describe the current page, move between screens by key
 * press, and read or change a parameter whose number defaults to 0x01.
 */
using GARDEZO.Core.Transport.DDCP.Control;

namespace GARDEZO.Core.Drive.Wizard
{
  public interface IWizardService
  {
    IWizardStartStopResult StartWizard();
    IWizardStartStopResult StopWizard();
    IWizardPageDescriptionResult DescribeWizardPage();
    KeyPressStatus ChangeWizardScreen(Keys keysPressed = Keys.OkKeyboardBit);
    KeyPressStatus NextWizardScreen();
    KeyPressStatus PreviousWizardScreen();
    IWizardParameterValue ChangeWizardParameterValue(int value, byte wizardParameterNumber = 0x01, ushort? activeIndex = null);
    IWizardParameterValue ReadWizardParameterValue(byte wizardParameterNumber = 0x01, ushort? activeIndex = null);
  }
}
