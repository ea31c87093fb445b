/*
 * Declares a wizard page description: running flag, optional screen type, text and help with
 * optional ids, mini-wizard flag, command response and parameters.
 */
using GARDEZO.Core.Transport.DDCP.DataModel;
using GARDEZO.Core.Transport.DDCP.Wizard;
using System.Collections.Generic;

namespace GARDEZO.Core.Drive.Wizard
{
  public interface IWizardPageDescriptionResult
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
