/*
 * Shows one numeric parameter for editing: a seek bar, a text field, min/max labels and name, unit
 * and help text, all kept in step with view models through MVVM Light bindings. OnCreateView finds
 * the views and registers the seek-bar and key listeners. LoadFragment then creates the bindings,
 * wires the host activity's confirm button to the numeric set-value command once, and loads the
 * current value. UnloadFragment hides the buttons, halts that load and detaches the bindings;
 * OnDestroy detaches them too. Input reaches the view model two ways: Enter in the text field
 * writes Value, and dragging the seek bar writes CurrentValue. Either may reveal the activity's
 * cancel and confirm buttons.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Binding = GalaSoft.MvvmLight.Helpers.Binding;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Converters;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Newtonsoft.Json;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Android.UI.NullViewModels;
using WLCP.Core.Logger;

namespace WLCP.Android.UI.Fragments
{
    /// <summary>
    /// A <see cref="WlcpFragment"/> for editing numeric parameter values.
    /// </summary>
    public class ParameterEditNumericFragment : WlcpFragment, SeekBar.IOnSeekBarChangeListener
    {
        public ParameterEditNumericFragment()
        {
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public ParameterEditNumericFragment(bool isWizardFirstParam) : base(isWizardFirstParam)
        {
        }

        #region Private Members

        /// <summary>
        /// Created only when the locator has a logger factory; otherwise the field stays null.
        /// </summary>
        private readonly ILogger _logger =
            ViewModelLocator.Current.LoggerFactory?.Create(nameof(ParameterEditNumericActivity), true);
        /// <summary>
        /// Host activity; set only when the attaching context is exactly ParameterEditArrayActivity
        /// and cleared on detach. Calls through it use null-conditional access, so button updates
        /// are skipped when it is null.
        /// </summary>
        private ParameterEditArrayActivity _activity;
        private Button _graphButton;
        private TextView _paramNameTitleTextView;
        private TextView _paramUnitTextView;
        private TextView _paramInfoTitleTextView;
        private TextView _paramHelpTextTextView;
        private SeekBar _valueSeekBar;
        private EditText _valueEditText;
        private TextView _minValueTextView;
        private TextView _maxValueTextView;

        /// <summary>
        /// Each binding is kept in a field so ClearBindings can detach it; a binding that was never
        /// created stays null and is skipped there.
        /// </summary>
        private Binding
            _valueBinding,
            _progressBinding,
            _minValueBinding,
            _maxValueBinding,
            _paramNameTitleBinding,
            _paramUnitBinding,
            _paramInfoTitleBinding,
            _paramHelpTextBinding,
            _progressBarBinding,
            _isEditableBinding;

        /// <summary>
        /// _allowValueChange is true only while the user drags the seek bar, so progress set in
        /// code by the bindings is not written back. _isCommandSet keeps the confirm button from
        /// being wired to the command more than once across loads.
        /// </summary>
        private bool _allowValueChange,
                     _isCommandSet;

        /// <summary>
        /// Read from the locator on every access rather than cached, so it always reflects the
        /// locator's current array view model.
        /// </summary>
        private ParameterEditArrayViewModel ParamEditArrayVm =>
            ViewModelLocator.Current.ArrayParameter;

        #endregion


        #region Public Properties

        private Button GraphButton => _graphButton;

        public TextView ParamNameTitleTextView => _paramNameTitleTextView;

        public TextView ParamUnitTextView => _paramUnitTextView;

        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView;

        public TextView ParamHelpTextTextView => _paramHelpTextTextView;

        private SeekBar ValueSeekBar => _valueSeekBar;

        public EditText ValueEditText => _valueEditText;

        public TextView MinValueTextView => _minValueTextView;

        public TextView MaxValueTextView => _maxValueTextView;

        /// <summary>
        /// Looked up in the host activity's view tree, not in this fragment's layout; it is null
        /// while the fragment has no activity.
        /// </summary>
        public ProgressBar LoadingBar => Activity?.FindViewById<ProgressBar>(Resource.Id.include_loading);

        #endregion


        #region Public Property ViewModels

        /// <summary>
        /// When ViewModel or its NumericViewModel is null, a fresh NullEditNumericViewModel is
        /// returned on each access, so bindings and calls never meet null, but nothing set on that
        /// fallback is kept between accesses.
        /// </summary>
        private IEditNumericViewModel NumericViewModel =>
            ViewModel?.NumericViewModel ?? new NullEditNumericViewModel();

        #endregion


        /// <inheritdoc cref="Fragment"/>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the container adds the returned view itself.
            View view = inflater.Inflate(Resource.Layout.fragment_parameter_edit_numeric, container, false);

            _graphButton = view.FindViewById<Button>(Resource.Id.parameter_edit_numeric_graph_button);
            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.parameter_edit_numeric_title_text);
            _paramUnitTextView = view.FindViewById<TextView>(Resource.Id.parameter_edit_numeric_unit_text);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.parameter_edit_numeric_info_title_text);
            _paramHelpTextTextView = view.FindViewById<TextView>(Resource.Id.parameter_edit_numeric_info_content_text);
            _valueSeekBar = view.FindViewById<SeekBar>(Resource.Id.parameter_edit_numeric_slider);
            _valueEditText = view.FindViewById<EditText>(Resource.Id.parameter_edit_numeric_value_edit_text);
            _minValueTextView = view.FindViewById<TextView>(Resource.Id.parameter_edit_numeric_min_range_text);
            _maxValueTextView = view.FindViewById<TextView>(Resource.Id.parameter_edit_numeric_max_range_text);

            // This fragment is the seek-bar listener; see OnProgressChanged and the tracking-touch
            // methods.
            _valueSeekBar.SetOnSeekBarChangeListener(this);
            _valueEditText.KeyPress += EditTextValueEntered;

            return view;
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // The exact runtime type is compared, so a subclass of ParameterEditArrayActivity
            // leaves _activity null.
            if (context.GetType() == typeof(ParameterEditArrayActivity))
            {
                _activity = context as ParameterEditArrayActivity;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _activity = null;
        }

        public override void OnDestroy()
        {
            // Bindings are detached before the base teardown so no source change can update views
            // being destroyed.
            ClearBindings();
            base.OnDestroy();
        }

       
        /// <summary>
        /// Each binding is detached before its reference is dropped; BindData must run again before
        /// values reappear.
        /// </summary>
        private void ClearBindings()
        {
            _valueBinding?.Detach();
            _valueBinding = null;
            _progressBinding?.Detach();
            _progressBinding = null;
            _minValueBinding?.Detach();
            _minValueBinding = null;
            _maxValueBinding?.Detach();
            _maxValueBinding = null;
            _paramNameTitleBinding?.Detach();
            _paramNameTitleBinding = null;
            _paramUnitBinding?.Detach();
            _paramUnitBinding = null;
            _paramInfoTitleBinding?.Detach();
            _paramInfoTitleBinding = null;
            _paramHelpTextBinding?.Detach();
            _paramHelpTextBinding = null;
            _progressBarBinding?.Detach();
            _progressBarBinding = null;
            _isEditableBinding?.Detach();
            _isEditableBinding = null;
        }

        private void BindData()
        {
            // Shows the activity's loading bar while the numeric view model reports IsThinking.
            _progressBarBinding = this.SetBinding(() => NumericViewModel.IsThinking, () => LoadingBar.Visibility)
                                      .ConvertSourceToTarget((source) => BooleanToVisibilityConverter.Convert(source));

            _paramInfoTitleBinding = this.SetBinding(() => ParamEditArrayVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // A null or empty name leaves the title's previous text in place instead of blanking
            // it.
            _paramNameTitleBinding = this.SetBinding(() => ParamEditArrayVm.ParameterName)
                                         .WhenSourceChanges(() =>
                                         {
                                             if (!string.IsNullOrEmpty(ParamEditArrayVm.ParameterName) && ParamNameTitleTextView != null)
                                             {
                                                 ParamNameTitleTextView.Text = ParamEditArrayVm.ParameterName;
                                             }
                                         });

            _paramUnitBinding = this.SetBinding(() => NumericViewModel.Unit)
                                    .WhenSourceChanges(() =>
                                    {
                                        if (ParamUnitTextView != null)
                                        {
                                            // The unit is wrapped in parentheses; a unit of "mm"
                                            // shows as "(mm)".
                                            ParamUnitTextView.Text = $"({NumericViewModel.Unit})";
                                        }
                                    });

            _paramHelpTextBinding = this.SetBinding(() => ParamEditArrayVm.HelpText)
                                        .WhenSourceChanges(() =>
                                        {
                                            if (!string.IsNullOrEmpty(ParamEditArrayVm.HelpText) && ParamHelpTextTextView != null)
                                            {
                                                ParamHelpTextTextView.Text = ParamEditArrayVm.HelpText;
                                            }
                                        });

            // The inputs follow IsEditable, so a later change back to editable enables them again.
            _isEditableBinding = this.SetBinding(() => ParamEditArrayVm.IsEditable)?.WhenSourceChanges(() =>
                                     {
                                         // Each view is checked separately, so one missing input
                                         // still lets the other follow IsEditable.
                                         if (_valueEditText != null)
                                         {
                                             _valueEditText.Enabled = ParamEditArrayVm.IsEditable;
                                         }

                                         if (_valueSeekBar != null)
                                         {
                                             _valueSeekBar.Enabled = ParamEditArrayVm.IsEditable;
                                         }
                                     });

            // Runs after the descriptive bindings; if any value view is missing, only those
            // descriptive bindings exist.
            BindActiveData();
        }

        private void BindActiveData()
        {
            // If any of the four views is missing, none of the value, progress, min or max
            // bindings is created.
            if (ValueEditText == null ||
                ValueSeekBar == null ||
                MinValueTextView == null ||
                MaxValueTextView == null)
            {
                return;
            }

            _valueBinding = this.SetBinding(() => NumericViewModel.Value)
                                .WhenSourceChanges(() =>
                                {
                                    // Value is the text form shown in the field; CurrentValue
                                    // below is the integer that positions the seek bar.
                                    ValueEditText.Text = NumericViewModel.Value;
                                });

            _progressBinding = this.SetBinding(() => NumericViewModel.CurrentValue)
                                   .WhenSourceChanges(() =>
                                   {
                                       // Setting Progress raises OnProgressChanged, which ignores
                                       // it because _allowValueChange is false outside a drag.
                                       ValueSeekBar.Progress = NumericViewModel.CurrentValue;
                                   });

            _minValueBinding = this.SetBinding(() => NumericViewModel.MinValue, () => MinValueTextView.Text);
            _maxValueBinding = this.SetBinding(() => NumericViewModel.MaxValue, () => MaxValueTextView.Text);
        }

        private void EditTextValueEntered(object sender, View.KeyEventArgs e)
        {
            // Only key-down is handled; key-up and every other key are marked unhandled so the
            // EditText keeps its normal behaviour.
            if (e.Event.Action == KeyEventActions.Down)
            {
                switch (e.KeyCode)
                {
                    case Keycode.Enter:
                        // With empty text the view model is left unchanged, but the keyboard is
                        // still hidden below.
                        if (!string.IsNullOrEmpty(ValueEditText.Text))
                        {
                            // Written through ParamEditArrayVm.CurrentViewModel rather than the
                            // NumericViewModel property the bindings use.
                            ParamEditArrayVm.CurrentViewModel.NumericViewModel.Value = ValueEditText.Text;

                            // The buttons appear only when the command accepts the new value and
                            // the parameter is editable.
                            if (ParamEditArrayVm.CurrentViewModel.NumericViewModel.SetValueCommand.CanExecute(null) && ParamEditArrayVm.Editable)
                            {
                                _activity?.ShowCancelAndConfirmButtons(true);
                            }
                        }

                        // Hides the soft keyboard after every Enter, whether or not a value was
                        // written.
                        var service = (InputMethodManager) Activity.GetSystemService(Context.InputMethodService);
                        service.HideSoftInputFromWindow(ValueEditText.WindowToken, HideSoftInputFlags.None);
                        break;
                    default:
                        e.Handled = false;
                        break;
                }
            }
            else
            {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Dragging to 42 sets CurrentValue to 42 and may then reveal the cancel and confirm
        /// buttons.
        /// </summary>
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            if (!_allowValueChange)
            {
                return;
            }

            IEditViewModelChoice viewModel = ViewModel;
            if ((viewModel?.NumericViewModel == null))
            {
                return;
            }

            viewModel.NumericViewModel.CurrentValue = progress;
            if (viewModel.NumericViewModel.SetValueCommand.CanExecute(null) && ParamEditArrayVm.Editable)
            {
                // Skips the button update when the fragment is detached or its activity is
                // closing.
                if (Activity == null || Activity.IsFinishing)
                {
                    return;
                }

                _activity?.ShowCancelAndConfirmButtons(true);
            }
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            // Opens the window in which seek-bar changes count as user edits.
            _allowValueChange = true;
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
            _allowValueChange = false;
        }

        /// <summary>
        /// Each call creates new bindings in BindData, so every load must be paired with
        /// UnloadFragment, which detaches them.
        /// </summary>
        public override async void LoadFragment()
        {
            BindData();
        
            if (!_isCommandSet)
            {
                // SetCommand ties the confirm button's Click to SetValueCommand; the _isCommandSet
                // flag limits this to the first load.
                _activity?.ConfirmButton.SetCommand(nameof(_activity.ConfirmButton.Click), NumericViewModel.SetValueCommand);
            }
        
            _isCommandSet = true;
        
            // The button check waits until the current value has loaded, since CanExecute may
            // depend on it.
            await NumericViewModel.LoadCurrentValueAsync();
            if (NumericViewModel.SetValueCommand.CanExecute(null) && ParamEditArrayVm.Editable)
            {
                _activity?.ShowCancelAndConfirmButtons(true);
            }
        }

        public override async void UnloadFragment()
        {
            // NumericViewModel always returns an instance, so this only names it for the calls
            // below.
            if (!(NumericViewModel is IEditNumericViewModel viewModel))
            {
                return;
            }
        
            // Buttons are hidden before awaiting the halt, and bindings are cleared only once the
            // halt completes.
            _activity?.ShowCancelAndConfirmButtons(false);
            await viewModel.HaltLoadCurrentValueAsync();
        
            ClearBindings();
        }
    }
}
