/*
 * Lets the user view and edit one numeric parameter through a slider and a text field, both
 * mirrored to the shared numeric parameter view model. OnCreate wires MvvmLight bindings that push
 * view model values into the views, and user input flows back through OnProgressChanged and the
 * Enter-key handler. OnResume hands the navigation parameter to ResumeAsync and OnPause calls
 * PauseAsync. Two flags decide whether view model values may be written into the views and whether
 * the Cancel and Confirm buttons may be shown. The buttons run the view model's cancel, select and
 * graphing commands.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using GalaSoft.MvvmLight.Helpers;

namespace WLCP.Android.UI
{
    /// <summary>
    /// StateAlwaysHidden keeps the soft keyboard closed when the window gains focus, so it opens
    /// only when the user taps the value field.
    /// </summary>
    [Activity(Label = "ParameterEditNumericActivity", WindowSoftInputMode = SoftInput.StateAlwaysHidden)]
    public class ParameterEditNumericActivity : SideMenuActivityBase, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Null when the locator has no LoggerFactory, which is why every logging call uses ?.
        /// here.
        /// </summary>
        private readonly WLCP.Core.Logger.ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(nameof(ParameterEditNumericActivity), true);
        /// <summary>
        /// Set only after ResumeAsync finishes and cleared on pause. ShowCancelAndConfirmButtons
        /// does nothing while it is false, so values loaded during resume never reveal the buttons.
        /// </summary>
        private bool _viewInitialized;
        /// <summary>
        /// Gates the value and progress bindings. It is true from the start of OnResume until
        /// OnPause, so view model changes made during PauseAsync are not written back into the
        /// views.
        /// </summary>
        private bool _allowParameterChanges;

        /// <summary>
        /// Resolved from the locator on every access rather than stored, so all bindings and
        /// handlers work against the same shared instance.
        /// </summary>
        private static ParameterEditNumericViewModel ParameterNumericVm => ViewModelLocator.Current.NumericParameter;

        private Button _confirmButton;
        /// <summary>
        /// Each view is looked up on first access and then cached, so these properties only return
        /// views after SetContentView in OnCreate.
        /// </summary>
        private Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.confirmButton));

        private Button _cancelButton;
        private Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.cancelButton));

        private Button _graphButton;
        private Button GraphButton => _graphButton ?? (_graphButton = FindViewById<Button>(Resource.Id.graphButton));

        private TextView _paramNameTitleTextView;
        public TextView ParamNameTitleTextView => _paramNameTitleTextView ?? (_paramNameTitleTextView = FindViewById<TextView>(Resource.Id.paramNameTitleTextView));

        private TextView _paramUnitTextView;
        public TextView ParamUnitTextView => _paramUnitTextView ?? (_paramUnitTextView = FindViewById<TextView>(Resource.Id.paramUnitTextView));

        private TextView _paramInfoTitleTextView;
        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView ?? (_paramInfoTitleTextView = FindViewById<TextView>(Resource.Id.paramInfoTitleTextView));

        private TextView _paramHelpTextTextView;
        public TextView ParamHelpTextTextView => _paramHelpTextTextView ?? (_paramHelpTextTextView = FindViewById<TextView>(Resource.Id.paramHelpTextTextView));

        private SeekBar _valueSeekBar;
        private SeekBar ValueSeekBar => _valueSeekBar ?? (_valueSeekBar = FindViewById<SeekBar>(Resource.Id.valueSeekBar));

        private EditText _valueEditText;
        public EditText ValueEditText => _valueEditText ?? (_valueEditText = FindViewById<EditText>(Resource.Id.valueEditText));

        private TextView _minValueTextView;
        public TextView MinValueTextView => _minValueTextView ?? (_minValueTextView = FindViewById<TextView>(Resource.Id.minValueTextView));

        private TextView _maxValueTextView;
        public TextView MaxValueTextView => _maxValueTextView ?? (_maxValueTextView = FindViewById<TextView>(Resource.Id.maxValueTextView));

        /// <summary>
        /// The bindings are kept in fields so they stay alive for the activity's lifetime instead
        /// of being collected after BindData returns.
        /// </summary>
        private Binding _valueBinding;
        private Binding _progressBinding;
        private Binding _minValueBinding;
        private Binding _maxValueBinding;
        private Binding _paramNameTitleBinding;
        private Binding _paramUnitBinding;
        private Binding _paramInfoTitleBinding;
        private Binding _paramHelpTextBinding;
        private Binding _titleBinding;
        private Binding _subTitleBinding;
        private Binding _editTextEditingEnabledBinding;
        private Binding _seekBarEnabledBinding;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _logger?.Debug("OnCreate");

            SetContentView(Resource.Layout.fragment_param_edit_numeric);
            ShowFloatingButton(false);
            ShowCancelAndConfirmButtons(false);
            // Set once here, so the slider runs from 0 to MaxValue. With MaxValue 100, progress
            // can be 0 to 100 and maps directly onto CurrentValue.
            ValueSeekBar.Max = ParameterNumericVm.MaxValue;
            ValueSeekBar.SetOnSeekBarChangeListener(this);

            // Typed text reaches the view model only when Enter is pressed, not on every
            // keystroke.
            ValueEditText.KeyPress += EditTextValueEntered;
            BindData();

            // Provides localized text for Confirm and Cancel buttons
            CancelButton.Text = ParameterNumericVm.StringProvider.CancelText;
            ConfirmButton.Text = ParameterNumericVm.StringProvider.ConfirmText;

            // Binds buttons to commands
            CancelButton.SetCommand("Click", ParameterNumericVm.CancelCommand);
            // Confirm runs SelectValueCommand, which the view model uses to accept the current
            // value.
            ConfirmButton.SetCommand("Click", ParameterNumericVm.SelectValueCommand);
            GraphButton.SetCommand("Click", ParameterNumericVm.GoToGraphingCommand);

            // Helps TextViews that are long so that they can be scrolled
            ParamHelpTextTextView.MovementMethod = new ScrollingMovementMethod();
        }

        /// <summary>
        /// Must run after SetContentView, because the binding targets are the lazily looked-up
        /// views.
        /// </summary>
        private void BindData()
        {
            // Binding of values that SHOULD NOT change during the activity
            ProgressBarBinding = this.SetBinding(() => ParameterNumericVm.IsThinking, () => LoadingBar.Visibility)
                                     .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _paramInfoTitleBinding = this.SetBinding(() => ParameterNumericVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // Updates user screen when receiving new parameter information from the Adapter
            _paramNameTitleBinding = this.SetBinding(() => ParameterNumericVm.ParameterName)
                .WhenSourceChanges(() =>
                {
                    // An empty name leaves the previous title in place instead of clearing it. The
                    // subtitle binding below follows the same rule.
                    if (!string.IsNullOrEmpty(ParameterNumericVm.ParameterName))
                    {
                        ParamNameTitleTextView.Text = ParameterNumericVm.ParameterName;
                    }
                });
            _paramUnitBinding = this.SetBinding(() => ParameterNumericVm.Unit)
                .WhenSourceChanges(() =>
                {
                    // The unit is wrapped in parentheses, so a unit of "V" shows as "(V)".
                    ParamUnitTextView.Text = "(" + ParameterNumericVm.Unit + ")";
                    // Uses IsEditable as it is when Unit changes. The graph button is visible only
                    // for parameters that cannot be edited.
                    GraphButton.Visibility = ParameterNumericVm.IsEditable ? ViewStates.Invisible : ViewStates.Visible;
                });
            _paramHelpTextBinding = this.SetBinding(() => ParameterNumericVm.HelpText)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParameterNumericVm.HelpText))
                    {
                        ParamHelpTextTextView.Text = ParameterNumericVm.HelpText;
                    }
                });
            _titleBinding = this.SetBinding(() => ParameterNumericVm.Identifier)
                .WhenSourceChanges(() =>
                {
                    // A missing identifier leaves the base title view as it was, hidden or showing
                    // earlier text.
                    if (!string.IsNullOrEmpty(ParameterNumericVm.Identifier))
                    {
                        TitleTextView.Visibility = ViewStates.Visible;
                        TitleTextView.Text = ParameterNumericVm.Identifier;
                    }
                });
            _subTitleBinding = this.SetBinding(() => ParameterNumericVm.ParameterName)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParameterNumericVm.ParameterName))
                    {
                        SubTitleTextView.Visibility = ViewStates.Visible;
                        SubTitleTextView.Text = ParameterNumericVm.ParameterName;
                    }
                });

            _valueBinding = this.SetBinding(() => ParameterNumericVm.CurrentValueShown)
                .WhenSourceChanges(() =>
                {
                    // Writes only between resume and pause. Outside that window the field keeps
                    // what the user typed.
                    if (_allowParameterChanges)
                    {
                        ValueEditText.Text = ParameterNumericVm.CurrentValueShown;
                    }
                });
            _progressBinding = this.SetBinding(() => ParameterNumericVm.CurrentValue)
                .WhenSourceChanges(() =>
                {
                    if (_allowParameterChanges)
                    {
                        // Setting Progress here also calls OnProgressChanged, because fromUser is
                        // not checked there. That writes the same value back to CurrentValue and
                        // shows the buttons once _viewInitialized is true.
                        ValueSeekBar.Progress = ParameterNumericVm.CurrentValue;
                    }
                });
            // Min and max labels use the view model's display strings, not the integer range given
            // to the slider.
            _minValueBinding = this.SetBinding(() => ParameterNumericVm.MinValueShown, () => MinValueTextView.Text);
            _maxValueBinding = this.SetBinding(() => ParameterNumericVm.MaxValueShown, () => MaxValueTextView.Text);

            // Allows editing of the value in edit text and seek bar
            _editTextEditingEnabledBinding = this.SetBinding(() => ParameterNumericVm.IsEditable, () => ValueEditText.Enabled);
            _seekBarEnabledBinding = this.SetBinding(() => ParameterNumericVm.IsEditable, () => ValueSeekBar.Enabled);
        }

        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");
            // The parameter is removed from the navigation service as it is read, so each
            // navigation delivers it to only one resume.
            var param = ((WlcpAndroidNavigationService)ViewModelLocator.Current.Navigation).GetAndRemoveParameter(Intent);

            // Enabled before ResumeAsync so values loaded for the new parameter flow into the text
            // field and slider.
            _allowParameterChanges = true;

            await ParameterNumericVm.ResumeAsync(param);
            // Set only after the load completes, so the progress updates caused by loading do not
            // show the Cancel and Confirm buttons.
            _viewInitialized = true;
        }

        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");
            // Both flags are cleared before awaiting PauseAsync, which stops view model changes
            // during the pause from updating the views or showing the buttons.
            _viewInitialized = false;
            _allowParameterChanges = false;
            await ParameterNumericVm.PauseAsync();
        }

        private void EditTextValueEntered(object sender, View.KeyEventArgs e)
        {
            // Reacts only to the Enter key-down event. The key-up of Enter and all other keys fall
            // through to the else branch.
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
            {
                // Empty text is ignored, so the view model keeps its value, but the keyboard is
                // still hidden.
                if (!string.IsNullOrEmpty(ValueEditText.Text))
                {
                    // Passes the raw text to the view model as the shown value, then reveals the
                    // buttons so the entry can be confirmed or cancelled.
                    ParameterNumericVm.CurrentValueShown = ValueEditText.Text;
                    ShowCancelAndConfirmButtons(true);
                }

                // Hides keyboard after entering value
                var inputManager = (InputMethodManager)GetSystemService(InputMethodService);
                inputManager.HideSoftInputFromWindow(ValueEditText.WindowToken, HideSoftInputFlags.None);
            }
            else
            {
                // Marking the key unhandled lets the EditText process it normally, so characters
                // still appear as the user types.
                e.Handled = false;
            }
        }

        // Shows Cancel and Confirm buttons after any changes to the value entered by the user
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // Takes the slider position as the new integer value whether the change came from the
            // user or from _progressBinding.
            ParameterNumericVm.CurrentValue = progress;
            ShowCancelAndConfirmButtons(true);
        }

        // Checks if view is initialized before setting visibility of buttons
        // This is helpful when rotating the screen, because showCancelAndConfirmButtons would be false
        private void ShowCancelAndConfirmButtons(bool showCancelAndConfirmButtons)
        {
            // Guards against showing the buttons before OnResume has finished loading, including
            // the call made from OnCreate.
            if (_viewInitialized)
            {
                CancelButton.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
                ConfirmButton.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
            }
        }

        /// <summary>
        /// Required by SeekBar.IOnSeekBarChangeListener. Only progress changes matter here, so both
        /// touch callbacks are empty.
        /// </summary>
        public void OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
        }
    }
}
