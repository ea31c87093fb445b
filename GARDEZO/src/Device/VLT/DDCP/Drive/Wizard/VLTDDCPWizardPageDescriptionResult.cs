/*
 * Holds the result of describing one wizard page: running state, screen type, optional text and
 * help ids, the command response and the page's parameters. Construction sets the fixed fields,
 * and the other properties are filled afterwards through internal setters. Text and Help resolve
 * their ids through the wizard dictionary, but only for Overlay screens.
 */
using System.Collections.Generic;
using GARDEZO.Core.Drive.Wizard;
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Device.VLT.DDCP.Drive.Wizard
{
    public class VLTDDCPWizardPageDescriptionResult : IWizardPageDescriptionResult
    {
        private readonly ITranslationDictionary _wizardDictionary;

        public VLTDDCPWizardPageDescriptionResult(bool isRunning, ScreenType? screenType, ITranslationDictionary wizardDictionary)
        {
            IsRunning = isRunning;
            ScreenType = screenType;
            _wizardDictionary = wizardDictionary;
        }

        public bool IsRunning { get; }
        public ScreenType? ScreenType { get; }
        public ushort? TextId { get; internal set; }

        public string Text
        {
            get
            {
                // Null is returned when no id was set or the screen is not an Overlay, even if an
                // id exists.
                if(!TextId.HasValue || ScreenType != Core.Transport.DDCP.Wizard.ScreenType.Overlay)
                {
                    return null;
                }
                return _wizardDictionary[TextId.Value];
            }
        }

        public ushort? HelpId { get; internal set; }

        public string Help
        {
            get
            {
                if (!HelpId.HasValue || ScreenType != Core.Transport.DDCP.Wizard.ScreenType.Overlay)
                {
                    return null;
                }
                return _wizardDictionary[HelpId.Value];
            }
        }

        public bool IsMiniWizard { get; internal set; }

        public ICommandParameterResponse CommandParameterResponse { get; internal set; }
        public IList<IWizardParameter> Parameters { get; internal set; }
    }
}
