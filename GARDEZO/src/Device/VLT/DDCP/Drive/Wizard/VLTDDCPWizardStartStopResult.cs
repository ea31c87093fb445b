/*
 * Result of starting or stopping a wizard. Ok is fixed when the object is constructed. Only code
 * in this assembly can set the error code, the text and help ids and their translated texts.
 */
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Transport.DDCP;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardStartStopResult : IWizardStartStopResult
    {
        public VLTDDCPWizardStartStopResult(bool ok)
        {
            Ok = ok;
        }

        #region Implementation of IWizardStartStopResult

        public bool Ok { get; }

        public WizardStatus ErrorCode { get; internal set; }

        public ushort? TextId { get; internal set; }

        public string Text { get; internal set; }

        public ushort? HelpId { get; internal set; }

        public string Help { get; internal set; }

        #endregion
    }
}
