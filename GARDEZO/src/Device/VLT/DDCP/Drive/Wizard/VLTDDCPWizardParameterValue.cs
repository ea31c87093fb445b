/*
 * Carries the outcome of a wizard parameter operation: a success flag and an optional integer
 * value.
 */
using GARDEZO.Core.Drive.Wizard;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardParameterValue : IWizardParameterValue
    {
        public VLTDDCPWizardParameterValue(bool ok, int? value)
        {
            Ok = ok;
            Value = value;
        }

        public bool Ok { get; internal set; }
        public int? Value { get; internal set; }
    }
}
