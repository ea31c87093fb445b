/*
 * Shows and edits the second numeric parameter of a wizard page, keeping a seek bar, a text field,
 * min and max labels and titles in step with the shared WizardViewModel. OnAttach captures the
 * hosting WizardActivity, OnCreateView finds the views and asks that activity for this page's
 * index, and LoadFragment writes the index into the view model and creates the bindings. Pressing
 * Enter in the text field or dragging the seek bar stores the index and new value in the view
 * model and shows the cancel and confirm buttons. UnloadFragment and OnDestroy detach the
 * bindings.
 */
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using GalaSoft.MvvmLight.Helpers;
using System.Diagnostics;
using WLCP.Android.Util;
using WLCP.Android.Converters;
using WLCP.Common.Source.ViewModels;

using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;
using System.Linq.Expressions;
using WLCP.Common.Source.Models;
using Java.Lang;
using Exception = System.Exception;

namespace WLCP.Android.UI.Fragments
{
    public class WizardNumericParameterFragmentSecond : WlcpFragment, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Android recreates fragments through a public parameterless constructor.
        /// </summary>
        public WizardNumericParameterFragmentSecond()
        {
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public WizardNumericParameterFragmentSecond(bool isWizardFirstParam) : base(isWizardFirstParam)
        {
        }

        /// <summary>
        /// The logger is null when the locator has no LoggerFactory.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?
            .Create(typeof(ParameterEditNumericActivity).Name, true);

        /// <summary>
        /// Holds the host only while it is attached and is exactly a WizardActivity; it is null
        /// before OnAttach, after OnDetach, or when the host is another type.
        /// </summary>
        private WizardActivity _activity;

        private Button _graphButton;
        private TextView _paramNameTitleTextView;
        private TextView _paramUnitTextView;
        private TextView _paramInfoTitleTextView;

        private SeekBar _valueSeekBar;
        private EditText _valueEditText;

        private TextView _minValueTextView;
        private TextView _maxValueTextView;

        private ImageButton _infoButton;

        private Binding _valueBinding;
        private Binding _progressBinding;
        private Binding _minValueBinding;
        private Binding _maxValueBinding;
        private Binding _paramNameTitleBinding;
        private Binding _paramUnitBinding;
        private Binding _paramInfoTitleBinding;
        private Binding _progressBarBinding;
        private Binding _isEditableBinding;

        /// <summary>
        /// True only between OnStartTrackingTouch and OnStopTrackingTouch. This lets
        /// OnProgressChanged ignore the progress set by the binding, so only a user drag writes
        /// back to the view model and the binding and listener do not feed each other in a loop.
        /// </summary>
        private bool _allowValueChange;
        /// <summary>
        /// Index of this page among the activity's fragments. It stays 0 until OnCreateView and
        /// becomes null there if no WizardActivity is attached.
        /// </summary>
        private int? fragmentIndex = 0;
        private bool _isCommandSet;

        private Button GraphButton { get { return _graphButton; } }

        public TextView ParamNameTitleTextView { get { return _paramNameTitleTextView; } }
        public TextView ParamUnitTextView { get { return _paramUnitTextView; } }
        public TextView ParamInfoTitleTextView { get { return _paramInfoTitleTextView; } }

        private SeekBar ValueSeekBar { get { return _valueSeekBar; } }
        public EditText ValueEditText { get { return _valueEditText; } }

        public TextView MinValueTextView { get { return _minValueTextView; } }
        public TextView MaxValueTextView { get { return _maxValueTextView; } }

        /// <summary>
        /// Looked up on the hosting activity's view each time, not in this fragment's view; it is
        /// null while detached.
        /// </summary>
        public ProgressBar LoadingBar => Activity?.FindViewById<ProgressBar>(Resource.Id.activity_root_progress);
        private ImageButton InfoButton { get { return _infoButton; } }

        /// <summary>
        /// The view model comes from the shared locator, so this page sets CurrentArrayIndexSecond
        /// before it writes values.
        /// </summary>
        private static WizardViewModel WizardVm
        {
            get { return ViewModelLocator.Current.WizardVm; }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            var view = inflater.Inflate(Resource.Layout.content_parameter_edit_numeric, container, false);

            _graphButton = view.FindViewById<Button>(Resource.Id.graph);
            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.ParamNameTitle);
            _paramUnitTextView = view.FindViewById<TextView>(Resource.Id.ParamUnit);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.ParamInfoTitle);
            _valueSeekBar = view.FindViewById<SeekBar>(Resource.Id.ParamValue1);
            _valueEditText = view.FindViewById<EditText>(Resource.Id.ParamInput);
            _minValueTextView = view.FindViewById<TextView>(Resource.Id.ParamMin);
            _maxValueTextView = view.FindViewById<TextView>(Resource.Id.ParamMax);
            _infoButton = view.FindViewById<ImageButton>(Resource.Id.info_button);

            _valueSeekBar.SetOnSeekBarChangeListener(this);
            // KeyPress receives every key, so the handler passes on any key other than Enter.
            ValueEditText.KeyPress += EditTextValueEntered;

            // Android calls OnAttach before OnCreateView, so _activity is already set here when
            // the host is a WizardActivity.
            this.fragmentIndex = this._activity?.GetFragmentIndex(this, false);

            return view;
        }

        public override void OnAttach(global::Android.Content.Context context)
        {
            base.OnAttach(context);
            // The type comparison is exact, so a subclass of WizardActivity is not captured.
            if (context.GetType() == typeof(WizardActivity))
            {
                _activity = context as WizardActivity;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            this._activity = null;
        }

        public override void OnDestroy()
        {
            // Detaching the bindings stops view-model changes from reaching the views of a
            // destroyed fragment.
            ClearBindings();
            base.OnDestroy();
        }

        /// <summary>
        /// Detaches each binding before dropping its reference.
        /// </summary>
        private void ClearBindings()
        {
            // Each step is null-conditional, so a second ClearBindings, as when UnloadFragment
            // runs before OnDestroy, does nothing.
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

        private void BindData()
        {
            // When IsThinking is true the activity's progress bar is shown; when it is false the
            // bar is Gone.
            _progressBarBinding = this.SetBinding(() => WizardVm.IsThinking, () => LoadingBar.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _paramNameTitleBinding = this.SetBinding(() => WizardVm.ParameterTextSecond)
            .WhenSourceChanges(() =>
            {
                // Empty titles are skipped, so the last non-empty text stays on screen.
                if (!string.IsNullOrEmpty(WizardVm.ParameterTextSecond) && ParamNameTitleTextView != null)
                {
                    ParamNameTitleTextView.Text = WizardVm.ParameterTextSecond;
                }
            });

            _paramUnitBinding = this.SetBinding(() => WizardVm.UnitSecond)
            .WhenSourceChanges(() =>
            {
                if (ParamUnitTextView != null)
                {
                    // A unit of "V" is shown as "(V)", and an empty unit gives "()".
                    ParamUnitTextView.Text = $"({WizardVm.UnitSecond})";
                }
            });

            // The value, percent and range bindings are made only when all of their views exist.
            BindActiveData();
        }

        private void BindActiveData()
        {
            // The views are null before OnCreateView, so no value bindings are created before
            // then.
            if (ValueEditText == null || ValueSeekBar == null || MinValueTextView == null || MaxValueTextView == null)
                return;

            _valueBinding = this.SetBinding(() => WizardVm.CurrentValueSecond)
                    .WhenSourceChanges(() =>
                    {
                        // Writes the view model's value as text, replacing whatever the user
                        // typed.
                        ValueEditText.Text = WizardVm.CurrentValueSecond.ToString();
                    });

            _progressBinding = this.SetBinding(() => WizardVm.CurrentValuePercentSecond)
                .WhenSourceChanges(() =>
                {
                    // Setting Progress here calls OnProgressChanged, which drops the change unless
                    // a user drag is under way.
                    ValueSeekBar.Progress = WizardVm.CurrentValuePercentSecond;
                });

            _minValueBinding = this.SetBinding(() => WizardVm.MinValueSecond)
                .WhenSourceChanges(() =>
                {
                    MinValueTextView.Text = WizardVm.MinValueSecond.ToString();
                });

            _maxValueBinding = this.SetBinding(() => WizardVm.MaxValueSecond)
                .WhenSourceChanges(() =>
                {
                    MaxValueTextView.Text = WizardVm.MaxValueSecond.ToString();
                });
        }

        private void EditTextValueEntered(object sender, View.KeyEventArgs e)
        {
            // Handling only the key-down event makes each Enter press act once.
            if (e.Event.Action == KeyEventActions.Down && e.KeyCode == Keycode.Enter)
            {
                // Empty text stores nothing, but the forced update below still puts the view
                // model's value back into the field.
                if (!string.IsNullOrEmpty(ValueEditText.Text))
                {
                    // The index is written before the value, in the same order as in
                    // OnProgressChanged and LoadFragment.
                    WizardVm.CurrentArrayIndexSecond = fragmentIndex.Value;
                    // The view model receives the raw text as a string.
                    WizardVm.CurrentValueSecond = ValueEditText.Text;

                    _activity.ShowCancelAndConfirmButtons(true);
                }

                // Force update edit text to overwrite invalid input
                _valueBinding.ForceUpdateValueFromSourceToTarget();

                // The soft keyboard is hidden after every Enter, whether or not a value was
                // stored.
                InputMethodManager imm = (InputMethodManager)Activity.GetSystemService(global::Android.Content.Context.InputMethodService);
                imm.HideSoftInputFromWindow(ValueEditText.WindowToken, 0);
            }
            else
            {
                // Unhandled keys go on to the EditText, so normal typing still works.
                e.Handled = false;
            }
        }

        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            if (!_allowValueChange)
                return;

            WizardVm.CurrentArrayIndexSecond = fragmentIndex.Value;
            WizardVm.CurrentValuePercentSecond = progress;
            // The call is null-conditional here, so a drag while detached still updates the view
            // model.
            this._activity?.ShowCancelAndConfirmButtons(true);
        }

        public void OnStartTrackingTouch(SeekBar seekBar)
        {
            _allowValueChange = true;
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
            _allowValueChange = false;
        }

        public override async void LoadFragment()
        {
            // Uses the index found in OnCreateView, and BindActiveData relies on the views found
            // there too.
            WizardVm.CurrentArrayIndexSecond = fragmentIndex.Value;
            BindData();

            if (!_isCommandSet)
            {
                _isCommandSet = true;
            }

            this._activity?.ShowCancelAndConfirmButtons(true);

            // Loads this page's stored value: with ArrayCountSecond 3 and index 1, Item2 of
            // ArrayValuesSecond[1] becomes the current value as a string.
            if (WizardVm.ArrayCountSecond > 0)
                WizardVm.CurrentValueSecond = WizardVm.ArrayValuesSecond[WizardVm.CurrentArrayIndexSecond].Item2.ToString();

            // The handler is removed before being added, so repeated loads attach it only once.
            this.InfoButton.Click -= InfoButtonClicked;
            this.InfoButton.Click += InfoButtonClicked;
        }

        private void InfoButtonClicked(object sender, EventArgs e)
        {
            // Both CanExecute and Execute receive false as the parameter.
            if (WizardVm.InfoCommand.CanExecute(false))
            {
                WizardVm.InfoCommand.Execute(false);
            }
        }

        public override async void UnloadFragment()
        {
            // Hides the cancel and confirm buttons and drops the bindings set up by LoadFragment,
            // but the info button handler stays attached.
            this._activity?.ShowCancelAndConfirmButtons(false);
            ClearBindings();
        }
    }
}
