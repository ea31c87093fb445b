/*
 * Takes everything from the string edit screen and swaps only the input hint for the one meant for
 * byte strings.
 */
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Connection;
using WLCP.Core.Logger;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// Edit screen of a byte-string parameter: the string screen with its hint for bytes.
    /// </summary>
    public class ParameterEditByteStringViewModel : ParameterEditStringViewModel
    {
        public ParameterEditByteStringViewModel(IDeviceConnection deviceConnection, IEditStringViewModelFactory editorFactory, IStringProvider stringProvider,
            IWlcpNavigation navigation, IWlcpDialogService dialogService, ILogger logger)
            : base(deviceConnection, editorFactory, stringProvider, navigation, dialogService, logger)
        {
        }

        /// <summary>
        /// This override is the class's only difference from the base screen; the constructor
        /// passes every argument through unchanged.
        /// </summary>
        public override string HintInputValue => AppResources.Editing_ByteStringHint;
    }
}
