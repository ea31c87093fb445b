/*
 * Copies a wizard page result from the drive library once, at construction. It keeps the running
 * and mini-wizard flags, the screen type, text and help with their ids, and an optional command
 * parameter response wrapper. It also builds one WizardParameter per source parameter, all sharing
 * the same parser.
 */
using GARDEZO.Core.Drive.Wizard;
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.GARDEZO.VLT
{
    public class WizardPageDescription : IWizardPageDescription
    {
        internal readonly IWizardPageDescriptionResult PageDescription;
        private readonly IXmlParser _parser;

        public WizardPageDescription(IWizardPageDescriptionResult pageDescription, IXmlParser parser)
        {
            _parser = parser;
            PageDescription = pageDescription;
            IsRunning = PageDescription.IsRunning;
            // The library's screen type is cast to the local nullable enum by numeric value, so
            // both enums must keep the same numbers.
            ScreenType = (ScreenType?)PageDescription.ScreenType;
            Text = PageDescription.Text;
            TextId = PageDescription?.TextId;
            Help = PageDescription.Help;
            HelpId = PageDescription?.HelpId;
            IsMiniWizard = PageDescription.IsMiniWizard;
            // Stays null when the page carries no command parameter response.
            CommandParameterResponse = PageDescription.CommandParameterResponse != null ? new CommandParameterResponse(PageDescription.CommandParameterResponse) : null;

            // Parameters keep the source order and are not filtered by visibility here.
            Parameters = new List<WLCP.Core.Device.IWizardParameter>();
            foreach (var parameter in PageDescription.Parameters)
            {
                Parameters.Add(new WizardParameter(parameter, _parser));
            }
        }
        public bool IsRunning { get; }
        public ScreenType? ScreenType { get; }
        public string Text { get; }
        public ushort? TextId { get; }
        public string Help { get; }
        public ushort? HelpId { get; }
        public bool IsMiniWizard { get; }
        public ICommandParameterResponse CommandParameterResponse { get; }
        public IList<WLCP.Core.Device.IWizardParameter> Parameters { get; }
    }
}
