/*
 * Wraps the outcome of starting or stopping a wizard. The ok flag, status code and ids are copied
 * once at construction, while text and help are resolved through the parser on each read.
 */
using GARDEZO.Core.Drive.Wizard;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    public class WizardStartStopResult : WLCP.Core.Device.IWizardStartStopResult
    {
        internal readonly global::GARDEZO.Core.Drive.Wizard.IWizardStartStopResult Result;
        private readonly IXmlParser _parser;

        public WizardStartStopResult(global::GARDEZO.Core.Drive.Wizard.IWizardStartStopResult result, IXmlParser parser)
        {
            _parser = parser;
            Result = result;
            Ok = Result.Ok;
            // The status is cast by numeric value into the local WizardStatus, so both enums must
            // keep the same numbering.
            ErrorCode = (WLCP.Core.Device.WizardStatus)Result.ErrorCode;
            TextId = Result?.TextId;
            HelpId = Result?.HelpId;
        }
        public bool Ok { get; }
        public WLCP.Core.Device.WizardStatus ErrorCode { get; }
        public ushort? TextId { get; }

        public string Text
        {
            get
            {
                string output = _parser.GetValueById(Result.Text);
                // A lookup that yields a whole number, such as "42", is returned as an empty
                // string; any other text is passed through.
                if (!int.TryParse(output, out _))
                {
                    return output;
                }
                return "";
            }
        } 
        public ushort? HelpId { get; }

        public string Help
        {
            get
            {
                // Follows the same rule as Text: a purely numeric help lookup becomes an empty
                // string.
                string output = _parser.GetValueById(Result.Help);
                if (!int.TryParse(output, out _))
                {
                    return output;
                }
                return "";
            }
        }
        
    }
}
