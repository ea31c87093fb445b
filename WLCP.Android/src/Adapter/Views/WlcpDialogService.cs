/*
 * Shows modal dialogs on WlcpActivityBase.CurrentActivity and turns each user choice into an
 * awaitable Task through a TaskCompletionSource. Button handlers call TrySetResult, so only the
 * first outcome counts. Dialogs with text input or custom buttons are kept in _dialog so that
 * DismissDialog can close and dispose them. Only the most recent of these is tracked. Toasts use
 * the context passed to the constructor.
 */
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WLCP.Android.UI.Fragments;
using WLCP.Common.Resources;
using WLCP.Common.Source.Helpers.Views;

namespace WLCP.Android.Adapter.Views
{
	/// <summary>
	/// Helper class for dialogs
	/// </summary>
	public class WlcpDialogService : IWlcpDialogService
    {
        /// <summary>
        /// the current or actual context
        /// </summary>
        private readonly Context _context;
        /// <summary>
        /// Set by the text, info, credentials and menu-password dialogs; each new dialog replaces
        /// the previous reference.
        /// </summary>
        private AlertDialog _dialog;

        /// <inheritdoc />
        public WlcpDialogService(Context context)
        {
            // Used only for toasts; dialogs are built on the current activity instead.
            _context = context;
        }

		/// <inheritdoc/>
		public async Task<string> ShowDisconnectDialogAsync(string title, string text, string btnCancel, string btnContinue, Action onOk, Action onCancel)
        {
	        // The result is always null; the task only signals which button was pressed, and the
	        // matching callback runs first.
	        var tcs = new TaskCompletionSource<string>();

			AlertDialog.Builder builder = new AlertDialog.Builder(WlcpActivityBase.CurrentActivity);
			builder.SetTitle(title);
			builder.SetMessage(text);
			// Back and outside touches are ignored, so only the two buttons complete the task.
			builder.SetCancelable(false);

		    var dialog = builder.Create();

            builder.SetPositiveButton(btnContinue, (sender, args) =>
            {
				dialog.Cancel();
				onOk();
				tcs.TrySetResult(null);
            });
            builder.SetNegativeButton(btnCancel, (sender, args) =>
            {
                onCancel();
                tcs.TrySetResult(null);
            });

			// Show builds the dialog from the builder's settings at this point, so it includes
			// both buttons set above.
			builder.Show();

			return await tcs.Task;

		}

		/// <inheritdoc/>
		public Task<string> ShowTextDialogAsync(string title, string message)
        {
            var tcs = new TaskCompletionSource<string>();

            // Input is masked as a password. OK returns the entered text, and Cancel or back
            // returns null.
            var editText = new EditText(WlcpActivityBase.CurrentActivity)
            {
                InputType = InputTypes.ClassText | InputTypes.TextVariationPassword
            };

			AlertDialog.Builder builder = new AlertDialog.Builder(WlcpActivityBase.CurrentActivity);
			builder.SetTitle(title);
            builder.SetMessage(message);

			builder.SetPositiveButton(global::Android.Resource.String.Ok, (sender, args) => { tcs.TrySetResult(editText.Text.ToString()); DismissDialog();});
            builder.SetNegativeButton(global::Android.Resource.String.Cancel, (sender, args) => { tcs.TrySetResult(null); DismissDialog();});

            _dialog = builder.Create();

            _dialog.SetView(editText);

            // Cancelling with back or an outside touch resolves null, and TrySetResult ignores it
            // when a button has already set the result.
            _dialog.CancelEvent += (a, e) => { tcs.TrySetResult(null); DismissDialog();};

            _dialog.Show();

			return tcs.Task;
		}

		/// <inheritdoc/>
		public async Task<string> ShowDriveSelectDialogAsync(
            string title, string[] driveNames, string btnCancel, string btnContinue, Action onOk, Action onCancel)
        {
            var tcs = new TaskCompletionSource<string>();
			AlertDialog.Builder builder = new AlertDialog.Builder(WlcpActivityBase.CurrentActivity);

			// Starts at 0 to match the preselected first item and changes with each tap. The
			// result is the index as text, e.g. choosing the third drive gives "2".
			int selectedIndex = 0;

            builder.SetTitle(title);
            builder.SetSingleChoiceItems(driveNames, 0, (sender, args) => { selectedIndex = args.Which; });
            builder.SetCancelable(false);

			var dialog = builder.Create();

			builder.SetPositiveButton(btnContinue, (sender, args) =>
			{
				dialog.Cancel();
				onOk();
				tcs.TrySetResult(selectedIndex.ToString());
			});
			
			builder.SetNegativeButton(btnCancel, (sender, args) =>
			{
				onCancel();
				tcs.TrySetResult(null);
			});

			builder.Show();

			// Cancel yields null; continue yields the index string after onOk has run.
			return await tcs.Task;
		}

		/// <inheritdoc/>
		public Task<string> ShowInfoDialogAsync(string title, string message, IList<string> buttons, IList<Action> actions, Action noKey)
        {
            var tcs = new TaskCompletionSource<string>();

			AlertDialog.Builder builder = new AlertDialog.Builder(WlcpActivityBase.CurrentActivity);
            
            // Build custom title to set font size
            var titleText = new TextView(WlcpActivityBase.CurrentActivity)
            {
                Text = title
            };
            // Padding and the 20 dip bold black text replace the default title so its size can be
            // controlled.
            titleText.SetPadding(60, 20, 60, 5);
            titleText.SetTextSize(global::Android.Util.ComplexUnitType.Dip, 20);
            titleText.SetTypeface(global::Android.Graphics.Typeface.Default, global::Android.Graphics.TypefaceStyle.Bold);
            titleText.SetTextColor(global::Android.Graphics.Color.Black);

            builder.SetCustomTitle(titleText);
            builder.SetMessage(message);

            // Takes at most three buttons: index 0 is positive, 1 negative and 2 neutral; any more
            // are ignored. actions needs an entry for every button that is used.
            for (var i = 0; i < Math.Min(buttons.Count, 3); i++)
            {
                switch (i)
                {
                    case 0:
	                    builder.SetPositiveButton(buttons[i], (sender, args) =>
	                    {
		                    // This dialog is dismissed before the action runs, which may show the
		                    // next stored dialog; the task is resolved before the action too, so an
		                    // awaiting caller is released even if the action throws.
		                    DismissDialog();
		                    tcs.TrySetResult(null);
		                    actions[0]();
	                    });
						break;

					case 1:
						builder.SetNegativeButton(buttons[i], (sender, args) =>
						{
							DismissDialog();
							tcs.TrySetResult(null); 
							actions[1]();
						} );
						break;

					case 2:
						builder.SetNeutralButton(buttons[i], (sender, args) =>
						{ 
							DismissDialog();
							tcs.TrySetResult(null);
							actions[2]();
						});
						break;
					}
			}

			_dialog = builder.Create();

			// noKey, if given, runs when the dialog is dismissed without a button, such as by back.
			_dialog.CancelEvent += (a, e) => { DismissDialog(); tcs.TrySetResult(null); noKey?.Invoke(); };

			_dialog.Show();

			return tcs.Task;
		}

		/// <inheritdoc/>
		public Task<string> ShowErrorAsync(string title, string message, string btnText)
		{
			var tcs = new TaskCompletionSource<string>();

			AlertDialog.Builder alert = new AlertDialog.Builder(WlcpActivityBase.CurrentActivity);
			alert.SetTitle(title);
			alert.SetMessage(message);
			alert.SetCancelable(false);
			// Not cancelable, so the task completes only when the single button is pressed, always
			// with null.
			alert.SetPositiveButton(btnText, (sender, e) => { tcs.TrySetResult(null); });

			alert.Create();
			alert.Show();

			return tcs.Task;
        }

        private void DismissDialog()
        {
            // Does nothing when no tracked dialog exists. Otherwise it closes the dialog and then
            // releases its native object.
            if (_dialog == null) return;
            _dialog.Dismiss();
            _dialog.Dispose();
        }

        public async Task<bool> ShowDeviceModeChangeConfirmationDialogAsync(string title, string message,
			string btnCancel, string btnContinue)
        {
            var tcs = new TaskCompletionSource<bool>();

			AlertDialog.Builder alert = new AlertDialog.Builder(WlcpActivityBase.CurrentActivity);
			alert.SetTitle(title);
            alert.SetMessage(message);
            alert.SetCancelable(false);
			// Continue gives true and cancel gives false; the dialog cannot be cancelled, so no
			// other outcome exists.
			alert.SetPositiveButton(btnContinue, (sender, e) => { tcs.TrySetResult(true); });
			alert.SetNegativeButton(btnCancel, (sender, e) => { tcs.TrySetResult(false); });

			alert.Create();
			alert.Show();

            return await tcs.Task;
        }

        public async Task<string> ShowChangeCredentialsDialogAsync(string title, string message, string btncontinue, string btnCancel, Action onCancel)
        {
	        var tcs = new TaskCompletionSource<string>();

	        var editText = new EditText(WlcpActivityBase.CurrentActivity)
	        {
		       InputType = InputTypes.ClassText | InputTypes.TextVariationPassword
	        };

	        AlertDialog.Builder builder = new AlertDialog.Builder(WlcpActivityBase.CurrentActivity);
	        builder.SetTitle(title);
	        builder.SetMessage(message);

	        builder.SetPositiveButton(btncontinue, (sender, args) => { tcs.TrySetResult(editText.Text.ToString()); DismissDialog();});
	        // onCancel runs only for the Cancel button; a back cancel resolves null without
	        // calling it.
	        builder.SetNegativeButton(btnCancel, (sender, args) => { tcs.TrySetResult(null); DismissDialog(); onCancel?.Invoke(); });
	       
	        _dialog = builder.Create();

	        _dialog.SetView(editText);

	        _dialog.CancelEvent += (a, e) => { tcs.TrySetResult(null); DismissDialog();};

	        _dialog.Show();

	        return await tcs.Task;
		}

        public async Task<string> ShowMenuPasswordDialogAsync()
        {
	        var tcs = new TaskCompletionSource<string>();

	        // Shows a numeric keypad without masking. The entered digits are returned as text.
	        var editText = new EditText(WlcpActivityBase.CurrentActivity)
	        {
		        InputType = InputTypes.ClassNumber
			};

	        var title = AppResources.Error_Msg_AccessDenied;
	        var message = AppResources.Error_Msg_EnterPassword;
	        var btnContinue = AppResources.General_Continue;
	        var btnCancel = AppResources.General_Cancel;

			// The await sits inside the using block, so the builder is disposed only after the
			// user has answered.
			using (var builder = new AlertDialog.Builder(WlcpActivityBase.CurrentActivity))
			{
				builder.SetTitle(title);
				builder.SetMessage(message);

				builder.SetPositiveButton(btnContinue, (sender, args) => { tcs.TrySetResult(editText.Text.ToString()); DismissDialog(); });
				builder.SetNegativeButton(btnCancel, (sender, args) => { tcs.TrySetResult(null); DismissDialog(); });

				_dialog = builder.Create();

				_dialog.SetView(editText);

				_dialog.CancelEvent += (a, e) => { tcs.TrySetResult(null); DismissDialog(); };

				_dialog.Show();

				return await tcs.Task;
			}
		}

        public void ShowToastMessage(string message)
        {
            // Uses the constructor's context and shows the message for the long toast duration.
            var toast = Toast.MakeText(_context, message, ToastLength.Long);
            toast.Show();
		}
	}
}
