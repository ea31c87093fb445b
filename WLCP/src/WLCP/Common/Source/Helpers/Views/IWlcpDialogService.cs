using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace WLCP.Common.Source.Helpers.Views
{
    /// <summary>
    /// The app's dialogs. Each task completes when the user closes the dialog.
    /// </summary>
    public interface IWlcpDialogService
    {
        Task<string> ShowDisconnectDialogAsync(string title, string text, string btnCancel, string btnContinue, Action onOk, Action onCancel);

        /// <summary>
        /// Asks for a text; null when cancelled.
        /// </summary>
        Task<string> ShowTextDialogAsync(string title, string message);

        /// <summary>
        /// Returns the index of the chosen drive as text, or null when cancelled.
        /// </summary>
        Task<string> ShowDriveSelectDialogAsync(string title, string[] driveNames, string btnCancel, string btnContinue, Action onOk, Action onCancel);

        /// <summary>
        /// Up to three buttons, each running the action at the same index; noKey runs when the
        /// dialog is dismissed without a button.
        /// </summary>
        Task<string> ShowInfoDialogAsync(string title, string message, IList<string> buttons, IList<Action> actions, Action noKey);

        Task<string> ShowErrorAsync(string title, string message, string btnText);

        /// <summary>
        /// True for continue, false for cancel.
        /// </summary>
        Task<bool> ShowDeviceModeChangeConfirmationDialogAsync(string title, string message, string btnCancel, string btnContinue);

        /// <summary>
        /// Asks for a password; null when cancelled.
        /// </summary>
        Task<string> ShowChangeCredentialsDialogAsync(string title, string message, string btncontinue, string btnCancel, Action onCancel);

        /// <summary>
        /// Asks for the drive's menu password; null when cancelled.
        /// </summary>
        Task<string> ShowMenuPasswordDialogAsync();

        void ShowToastMessage(string message);
    }
}
