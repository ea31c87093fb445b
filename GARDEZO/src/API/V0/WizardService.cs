/*
 * Steps a device's setup wizard: starting and stopping it, describing the current page, moving
 * between screens by key codes, and reading or changing wizard parameter values, all forwarded to
 * IWizardService.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Drive.Wizard;

namespace GARDEZO.API.V0
{
    public class WizardService : MappableBase<IWizardService>
    {
        public WizardService(IWizardService original) : base(original)
        { }

        public IWizardStartStopResult StartWizard() => OriginalObject.StartWizard();
        public IWizardStartStopResult StopWizard() => OriginalObject.StopWizard();
        public IWizardPageDescriptionResult DescribeWizardPage() => OriginalObject.DescribeWizardPage();
        /// <summary>
        /// Without an argument the OK key bit is sent, so a bare call acts like pressing OK on the
        /// current screen.
        /// </summary>
        public Core.Transport.DDCP.Control.KeyPressStatus ChangeWizardScreen(Core.Transport.DDCP.Control.Keys keysPressed = Core.Transport.DDCP.Control.Keys.OkKeyboardBit) => OriginalObject.ChangeWizardScreen(keysPressed);
        public Core.Transport.DDCP.Control.KeyPressStatus NextWizardScreen() => OriginalObject.NextWizardScreen();
        public Core.Transport.DDCP.Control.KeyPressStatus PreviousWizardScreen() => OriginalObject.PreviousWizardScreen();
        /// <summary>
        /// The parameter number defaults to 1, and a null activeIndex is passed on unchanged.
        /// </summary>
        public IWizardParameterValue ChangeWizardParameterValue(int value, byte wizardParameterNumber = 1, ushort? activeIndex = null) => OriginalObject.ChangeWizardParameterValue(value, wizardParameterNumber, activeIndex);
        public IWizardParameterValue ReadWizardParameterValue(byte wizardParameterNumber = 1, ushort? activeIndex = null) => OriginalObject.ReadWizardParameterValue(wizardParameterNumber, activeIndex);
    }
}
