/*
 * Describes the current wizard page. Ok, the error code and the status byte report the outcome.
 * Screen type, language file type, text id and help id are nullable and must be checked before
 * use, and Parameters lists the page's elements.
 */
using System.Collections.Generic;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IDescribeWizardPageResponse
{
    bool Ok { get; }
    ParameterError ErrorCode { get; }
    byte Status { get; }
    bool IsRunning { get; }
    bool IsMainWizard { get; }
    bool IsMiniWizard { get; }
    ScreenType? ScreenType { get; }
    LanguageFileType? LanguageFileType { get; }
    ushort? TextId { get; }
    ushort? HelpId { get; }
    ICommandParameterResponse CommandParameterResponse { get; }
    IList<IWizardPageParameter> Parameters { get; }
}
