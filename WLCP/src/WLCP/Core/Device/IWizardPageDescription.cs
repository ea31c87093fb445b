/*
 * The page returned by GetWizardPageDescriptionAsync gives its text and help both as strings and
 * as nullable ids; its ScreenType may be null as well.
 */
using System.Collections.Generic;

namespace WLCP.Core.Device
{
    /// <summary>
    /// The current page of a running wizard.
    /// </summary>
    public interface IWizardPageDescription
    {
        bool IsRunning { get; }

        ScreenType? ScreenType { get; }

        string Text { get; }

        ushort? TextId { get; }

        string Help { get; }

        ushort? HelpId { get; }

        bool IsMiniWizard { get; }

        ICommandParameterResponse CommandParameterResponse { get; }

        IList<IWizardParameter> Parameters { get; }
    }
}
