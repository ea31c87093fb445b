/*
 * Lets the user edit one numeric entry of the shared wizard view model through a text field and a
 * seek bar, and copies view-model values into the views through MvvmLight bindings. OnAttach keeps
 * the hosting WizardActivity, and OnCreateView caches the views, hooks the seek bar and the Enter
 * key, and asks that activity for this page's index. LoadFragment creates the bindings and seeds
 * the current value from the array entry at the view model's current index. UnloadFragment and
 * OnDestroy detach the bindings again. Each user edit writes the page index and then the new value
 * into the view model and shows the cancel and confirm buttons.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;

// ReSharper disable InconsistentNaming

#nullable enable

namespace WLCP.Android.UI.Fragments
{
    public class WizardNumericParameterFragment : WlcpFragment, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Android re-creates fragments through a public parameterless constructor, so this one has
        /// to stay even though it does nothing.
        /// </summary>
        public WizardNumericParameterFragment()
        {
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public WizardNumericParameterFragment(bool isWizardFirstParam) : base(isWizardFirstParam)
        {
        }

        /// <summary>
        /// The null-conditional call leaves this null when the locator has no LoggerFactory.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(nameof(ParameterEditNumericActivity), createFile: true);
        private WizardActivity? _activity;
        private Button? _graphButton;
        private TextView? _paramNameTitleTextView;
        private TextView? _paramUnitTextView;
        private TextView? _paramInfoTitleTextView;
        private SeekBar? _valueSeekBar;
        private EditText? _valueEditText;
        private TextView? _minValueTextView;
        private TextView? _maxValueTextView;
        private ImageButton? _infoButton;
        private Binding? _valueBinding;
        private Binding? _progressBinding;
        private Binding? _minValueBinding;
        private Binding? _maxValueBinding;
        private Binding? _paramNameTitleBinding;
        private Binding? _paramUnitBinding;
        private Binding? _paramInfoTitleBinding;
        private Binding? _progressBarBinding;
        private Binding? _isEditableBinding;
        /// <summary>
        /// True only between the start and end of a touch drag, so Progress changes made by the
        /// binding are not written back into the view model.
        /// </summary>
        private bool _allowValueChange;
        /// <summary>
        /// Set on the first LoadFragment and never reset.
        /// </summary>
        private bool _isCommandSet;
        /// <summary>
        /// Array slot this page edits; OnCreateView replaces the initial 0 with the activity's
        /// answer, which is null when no WizardActivity is attached.
        /// </summary>
        private int? fragmentIndex = 0;

        private Button? GraphButton => _graphButton;
        public TextView? ParamNameTitleTextView => _paramNameTitleTextView;
        public TextView? ParamUnitTextView => _paramUnitTextView;
        public TextView? ParamInfoTitleTextView => _paramInfoTitleTextView;
        private SeekBar? ValueSeekBar => _valueSeekBar;
        public EditText? ValueEditText => _valueEditText;
        public TextView? MinValueTextView => _minValueTextView;
        public TextView? MaxValueTextView => _maxValueTextView;
        /// <summary>
        /// Looked up in the hosting activity's layout, not this fragment's view, on every access.
        /// </summary>
        public ProgressBar? LoadingBar => Activity?.FindViewById<ProgressBar>(Resource.Id.progress_bar);
        private ImageButton? InfoButton => _infoButton;

        /// <summary>
        /// Resolved through the locator on each access, so every page reads and writes the same
        /// view model.
        /// </summary>
        private static WizardViewModel WizardVm => ViewModelLocator.Current.WizardVm;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.lyt_fragment_wizard_param_numeric, container, false);

            _graphButton = view.FindViewById<Button>(Resource.Id.btn_graph);

            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.tv_param_name_title);
            _paramUnitTextView = view.FindViewById<TextView>(Resource.Id.tv_param_unit);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.tv_param_info_title);
            _valueSeekBar = view.FindViewById<SeekBar>(Resource.Id.sk_bar_value);
            _valueEditText = view.FindViewById<EditText>(Resource.Id.et_param_value);
            _minValueTextView = view.FindViewById<TextView>(Resource.Id.tv_value_min);
            _maxValueTextView = view.FindViewById<TextView>(Resource.Id.tv_value_max);
            _infoButton = view.FindViewById<ImageButton>(Resource.Id.ib_info);

            _valueSeekBar.SetOnSeekBarChangeListener(this);
            _valueEditText.KeyPress += EditTextValueEntered;

            // Android calls OnAttach before OnCreateView, so _activity is already set here when
            // the host is a WizardActivity.
            fragmentIndex = _activity?.GetFragmentIndex(this, true);

            return view;
        }

        public override void OnAttach(global::Android.Content.Context context)
        {
            base.OnAttach(context);
            // Exact type comparison: a context that is a subclass of WizardActivity is not kept,
            // and _activity stays null.
            if (context.GetType() == typeof(WizardActivity))
            {
                _activity = context as WizardActivity;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            _activity = null;
        }

        public override void OnDestroy()
        {
            // Bindings are detached before the base teardown so none updates views that are being
            // destroyed.
            ClearBindings();
            base.OnDestroy();
        }

        /// <summary>
        /// Each binding is detached before its reference is dropped, so none keeps updating the
        /// views.
        /// </summary>
        void ClearBindings()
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
            _progressBarBinding?.Detach();
            _progressBarBinding = null;
            _isEditableBinding?.Detach();
            _isEditableBinding = null;
        }

        void BindData()
        {
            // IsThinking is turned into a Visibility value for the activity-level progress bar.
            _progressBarBinding = this.SetBinding(() => WizardVm.IsThinking, () => LoadingBar.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _paramNameTitleBinding = this.SetBinding(() => WizardVm.ParameterTextFirst)
                .WhenSourceChanges(() =>
                {
                    // A null or empty parameter text is ignored, so the title keeps its previous
                    // text.
                    if (!string.IsNullOrEmpty(WizardVm.ParameterTextFirst) && ParamNameTitleTextView != null)
                    {
                        ParamNameTitleTextView.Text = WizardVm.ParameterTextFirst;
                    }
                });

            _paramUnitBinding = this.SetBinding(() => WizardVm.UnitFirst)
                .WhenSourceChanges(() =>
                {
                    if (ParamUnitTextView != null)
                    {
                        // The unit is shown in parentheses, e.g. "V" becomes "(V)" and an empty
                        // unit becomes "()".
                        ParamUnitTextView.Text = $"({WizardVm.UnitFirst})";
                    }
                });

            BindActiveData();
        }

        void BindActiveData()
        {
            // If any view is missing, for example before OnCreateView has run, no value bindings
            // are created.
            if (ValueEditText is null || ValueSeekBar is null || MinValueTextView is null || MaxValueTextView is null) return;

            _valueBinding = this.SetBinding(() => WizardVm.CurrentValueFirst).WhenSourceChanges(
                () =>
                {
                    ValueEditText.Text = $"{WizardVm.CurrentValueFirst}";
                });
            _progressBinding = this.SetBinding(() => WizardVm.CurrentValuePercentFirst)
                .WhenSourceChanges(() =>
                {
                    ValueSeekBar.Progress = WizardVm.CurrentValuePercentFirst;
                });
            _minValueBinding = this.SetBinding(() => WizardVm.MinValueFirst)
                .WhenSourceChanges(() =>
                {
                    MinValueTextView.Text = WizardVm.MinValueFirst.ToString();
                });
            _maxValueBinding = this.SetBinding(() => WizardVm.MaxValueFirst)
                .WhenSourceChanges(() =>
                {
                    MaxValueTextView.Text = WizardVm.MaxValueFirst.ToString();
                });
        }

        void EditTextValueEntered(object? sender, View.KeyEventArgs e)
        {
            // Only a key-down of Enter is acted on; every other key event is marked unhandled so
            // the EditText processes it normally.
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
            {

                if (!string.IsNullOrEmpty(ValueEditText.Text))
                {
                    // The index is assigned before the value, so the view model already holds this
                    // page's slot when the new value arrives.
                    WizardVm.CurrentArrayIndexFirst = fragmentIndex!.Value;
                    WizardVm.CurrentValueFirst = ValueEditText.Text;
                    _activity!.ShowCancelAndConfirmButtons(true);
                }
                // Forcing the source-to-target update rewrites the field from CurrentValueFirst,
                // so an empty entry falls back to the view model's current value.
                _valueBinding!.ForceUpdateValueFromSourceToTarget();
#nullable disable
                // Hides the soft keyboard once the entry has been confirmed with Enter.
                var inputManager = (global::Android.Views.InputMethods.InputMethodManager)Activity.GetSystemService(global::Android.Content.Context.InputMethodService);
                inputManager.HideSoftInputFromWindow(ValueEditText.WindowToken, 0);

#nullable enable
            }
            else e.Handled = false;
        }

        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            // Progress changes outside a touch drag, such as those set by _progressBinding, stop
            // here.
            if (!_allowValueChange) return;
            WizardVm.CurrentArrayIndexFirst = fragmentIndex!.Value;
            // The seek bar position is handed over as a percentage and the view model derives the
            // value from it.
            WizardVm.CurrentValuePercentFirst = progress;

            _activity?.ShowCancelAndConfirmButtons(true);
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            _allowValueChange = true;
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
            _allowValueChange = false;
        }

        /// <summary>
        /// Nothing here is awaited. If the array has entries, the value at the current index is
        /// copied into CurrentValueFirst; e.g. with ArrayCountFirst 3 and CurrentArrayIndexFirst 1,
        /// entry 1's value becomes the text that _valueBinding then puts into the edit field.
        /// </summary>
        public override async void LoadFragment()
        {
            BindData();

            if (!_isCommandSet)
            {
                _isCommandSet = true;
            }

            _activity?.ShowCancelAndConfirmButtons(true);

            if (WizardVm.ArrayCountFirst > 0)
            {
                WizardVm.CurrentValueFirst = $"{WizardVm.ArrayValuesFirst[WizardVm.CurrentArrayIndexFirst].value}";
            }

            // The info command is run with true as its parameter only when CanExecute allows it.
            InfoButton!.Click += (a, e) =>
            {
                if (WizardVm.InfoCommand.CanExecute(true))
                {
                    WizardVm.InfoCommand.Execute(true);
                }
            };
        }

        /// <summary>
        /// Hides the cancel and confirm buttons and detaches the bindings; the views keep the last
        /// text they were given.
        /// </summary>
        public override async void UnloadFragment()
        {
            _activity?.ShowCancelAndConfirmButtons(false);
            ClearBindings();
        }
    }
}
