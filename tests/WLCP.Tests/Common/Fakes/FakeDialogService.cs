using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WLCP.Common.Source.Helpers.Views;

namespace WLCP.Tests.Common.Fakes
{
    /// <summary>
    /// Stands in for the Android WlcpDialogService: records each dialog; confirmation dialogs
    /// answer with ConfirmAnswer, text dialogs with TextAnswer, info dialogs press button
    /// InfoButtonIndex.
    /// </summary>
    public class FakeDialogService : IWlcpDialogService
    {
        private TaskCompletionSource<(string Title, string Message)> _nextError = new TaskCompletionSource<(string, string)>(TaskCreationOptions.RunContinuationsAsynchronously);

        public List<(string Kind, string Title, string Message)> Shown { get; } = new List<(string, string, string)>();

        public bool ConfirmAnswer { get; set; } = true;

        public string TextAnswer { get; set; }

        public int InfoButtonIndex { get; set; }

        /// <summary>
        /// Completes with the next error dialog shown.
        /// </summary>
        public Task<(string Title, string Message)> NextError => _nextError.Task;

        public Task<string> ShowDisconnectDialogAsync(string title, string text, string btnCancel, string btnContinue, Action onOk, Action onCancel)
        {
            Shown.Add(("Disconnect", title, text));
            if (ConfirmAnswer) onOk(); else onCancel();
            return Task.FromResult<string>(null);
        }

        public Task<string> ShowTextDialogAsync(string title, string message)
        {
            Shown.Add(("Text", title, message));
            return Task.FromResult(TextAnswer);
        }

        public Task<string> ShowDriveSelectDialogAsync(string title, string[] driveNames, string btnCancel, string btnContinue, Action onOk, Action onCancel)
        {
            Shown.Add(("DriveSelect", title, string.Join(",", driveNames)));
            if (ConfirmAnswer) onOk(); else onCancel();
            return Task.FromResult(ConfirmAnswer ? "0" : null);
        }

        public Task<string> ShowInfoDialogAsync(string title, string message, IList<string> buttons, IList<Action> actions, Action noKey)
        {
            Shown.Add(("Info", title, message));
            actions[InfoButtonIndex]();
            return Task.FromResult<string>(null);
        }

        public Task<string> ShowErrorAsync(string title, string message, string btnText)
        {
            Shown.Add(("Error", title, message));
            var done = _nextError;
            _nextError = new TaskCompletionSource<(string, string)>(TaskCreationOptions.RunContinuationsAsynchronously);
            done.SetResult((title, message));
            return Task.FromResult<string>(null);
        }

        public Task<bool> ShowDeviceModeChangeConfirmationDialogAsync(string title, string message, string btnCancel, string btnContinue)
        {
            Shown.Add(("ModeChange", title, message));
            return Task.FromResult(ConfirmAnswer);
        }

        public Task<string> ShowChangeCredentialsDialogAsync(string title, string message, string btncontinue, string btnCancel, Action onCancel)
        {
            Shown.Add(("Credentials", title, message));
            if (TextAnswer == null) onCancel?.Invoke();
            return Task.FromResult(TextAnswer);
        }

        public Task<string> ShowMenuPasswordDialogAsync()
        {
            Shown.Add(("MenuPassword", null, null));
            return Task.FromResult(TextAnswer);
        }

        public void ShowToastMessage(string message)
        {
            Shown.Add(("Toast", null, message));
        }
    }
}
