/*
 * Edits one string parameter as a pager page: it inflates a layout with name, info and help titles
 * and an edit box, and when the base class reports the page in view, LoadFragment binds those
 * views to the shared array-parameter view model and the host-supplied string view model. Loading
 * also attaches the set-value command to the host's confirm button and loads the current value.
 * Typing in the box asks the host activity to show its cancel and confirm buttons. UnloadFragment
 * hides those buttons, halts a pending load and detaches every binding, so each later load binds
 * afresh.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Xamarin.Essentials;
using Android.Widget;
using System;

using WLCP.Common.Source.ViewModels;

using WLCP.Android.Util;
using WLCP.Android.UI.NullViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Android.Converters;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Core.Logger;

namespace WLCP.Android.UI.Fragments
{
    public class ParameterEditStringFragment : WlcpFragment
    {
        private readonly ILogger _logger;

        public ParameterEditStringFragment() : base()
        {
            var vml = ViewModelLocator.Current;
            var factory = vml.LoggerFactory;
            // The null-conditional call leaves _logger null when the locator has no logger
            // factory.
            _logger = factory?.Create(nameof(ParameterEditStringFragment), true);
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public ParameterEditStringFragment(bool isWizardFirstParam) : this()
        {
            // Chains to the parameterless constructor and then sets the base-class field directly.
            IsWizardFirstParam = isWizardFirstParam;
        }

        ParameterEditArrayActivity _activity;
        TextView _paramNameTitleTextView;
        TextView _paramInfoTitleTextView;
        TextView _paramHelpTextTextView;
        EditText _valueEditText;

        Binding _valueBinding;
        Binding _paramNameTitleBinding;
        Binding _paramInfoTitleBinding;
        Binding _paramHelpTextBinding;
        Binding _progressBarBinding;
        Binding _isEditableBinding;

        /// <summary>
        /// Read from the locator on every access, so it always reflects the locator's current
        /// instance.
        /// </summary>
        ParameterEditArrayViewModel ParamEditArrayVm => ViewModelLocator.Current.ArrayParameter;

        public TextView ParamNameTitleTextView => _paramNameTitleTextView;
        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView;
        public TextView ParamHelpTextTextView => _paramHelpTextTextView;
        public EditText ValueEditText => _valueEditText;
        /// <summary>
        /// Looked up in the host activity rather than in this fragment's view, on every access.
        /// </summary>
        public ProgressBar LoadingBar => Activity.FindViewById<ProgressBar>(Resource.Id.loadProgressBar);

        /// <summary>
        /// When the base view model or its string view model is null, each access creates a new
        /// NullEditStringViewModel, so bindings and commands then target that placeholder.
        /// </summary>
        IEditStringViewModel StringViewModel => ViewModel?.StringViewModel ?? new NullEditStringViewModel();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                                            Bundle savedInstanceState)
        {
            // Inflate the layout for this fragment
            var view = inflater.Inflate(Resource.Layout.parameter_edit_string,
                                        container, false);

            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.parameter_name_title);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.parameter_info_title);
            _paramHelpTextTextView = view.FindViewById<TextView>(Resource.Id.parameter_help_text);
            _valueEditText = view.FindViewById<EditText>(Resource.Id.parameter_value_edit_text);

            // Subscribed here on each view creation and removed in OnDetach.
            ValueEditText.TextChanged += TextChanged;
            ValueEditText.Hint = ParamEditArrayVm.HintInputValue;
            // The hint colour is resolved from a resource through ContextCompat against the host
            // activity.
            ValueEditText.SetHintTextColor(new global::Android.Graphics.Color(global::Android.Support.V4.Content.ContextCompat.GetColor(Activity, Resource.Color.text_hint_color)));

            return view;
        }

        public override void OnAttach(Context a)
        {
            base.OnAttach(a);
            // Requires the exact type, so a subclass of ParameterEditArrayActivity is not kept;
            // _activity then stays null and every _activity?. call below does nothing.
            if (a.GetType() == typeof(ParameterEditArrayActivity))
            {
                _activity = a as ParameterEditArrayActivity;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            ValueEditText.TextChanged -= TextChanged;

            _activity = null;
        }

        public override void OnDestroy()
        {
            // Each field is null-checked and then cleared, so running this after UnloadFragment
            // has already cleared the bindings does nothing.
            ClearBindings();
            base.OnDestroy();
        }

        private void ClearBindings()
        {
            // Each binding is detached from its source and target before the field is cleared.
            _valueBinding?.Detach();
            _valueBinding = null;
            _paramNameTitleBinding?.Detach();
            _paramNameTitleBinding = null;
            _paramInfoTitleBinding?.Detach();
            _paramInfoTitleBinding = null;
            _paramHelpTextBinding?.Detach();
            _paramHelpTextBinding = null;
            _progressBarBinding?.Detach();
            _progressBarBinding = null;
            _isEditableBinding?.Detach();
            _isEditableBinding = null;
        }

        /// <summary>
        /// Runs on every change to the edit box text.
        /// </summary>
        private void TextChanged(object obj, EventArgs args)
        {
            _activity?.ShowCancelAndConfirmButtons(true);
        }

        private void BindData()
        {
            // The converter turns IsThinking into a visibility for the activity's progress bar.
            _progressBarBinding = this.SetBinding(() => StringViewModel.IsThinking, () => LoadingBar.Visibility)
              .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _paramInfoTitleBinding = this.SetBinding(() => ParamEditArrayVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // Source-only binding with a callback; a null or empty name leaves the previous title
            // text in place instead of blanking it.
            _paramNameTitleBinding = this.SetBinding(() => ParamEditArrayVm.ParameterName)
                                            .WhenSourceChanges(() =>
                                            {
                                                if (!string.IsNullOrEmpty(ParamEditArrayVm.ParameterName))
                                                    ParamNameTitleTextView.Text = ParamEditArrayVm.ParameterName;

                                            });

            // Like the name title, an empty or null help text keeps whatever text was shown
            // before.
            _paramHelpTextBinding = this.SetBinding(() => ParamEditArrayVm.HelpText)
                                            .WhenSourceChanges(() =>
                                            {
                                                if (!string.IsNullOrEmpty(ParamEditArrayVm.HelpText))
                                                    ParamHelpTextTextView.Text = ParamEditArrayVm.HelpText;
                                            });

            _isEditableBinding = this.SetBinding(() => ParamEditArrayVm.IsEditable)
                                            .WhenSourceChanges(() =>
                                            {
                                                // The field follows IsEditable, so a later change
                                                // back to editable enables it again.
                                                if (_valueEditText != null)
                                                    _valueEditText.Enabled = ParamEditArrayVm.IsEditable;
                                            });

            BindActiveData();
        }

        /// <summary>
        /// Two-way, so the loaded Value fills the edit box and user edits are written back to
        /// StringViewModel.Value.
        /// </summary>
        private void BindActiveData()
        {
            // Set Binding while loading
            _valueBinding = this.SetBinding(() => StringViewModel.Value, () => ValueEditText.Text, BindingMode.TwoWay);
        }

        // Load is called when the fragment is in view
        public async override void LoadFragment()
        {
            // Runs on every load, creating new bindings in place of those that UnloadFragment
            // detached.
            BindData();

            // The confirm button gets the command only once per fragment instance, using the
            // string view model current at that first load.
            if (!_isCommandSet)
            {
                _activity?.ConfirmButton.SetCommand("Click", StringViewModel.SetValueCommand);
                _isCommandSet = true;
            }

            // LoadFragment is async void, so the base class continues before this await finishes;
            // the buttons are shown afterwards only if the command can already run with a null
            // parameter.
            await StringViewModel.LoadCurrentValueAsync();

            if(StringViewModel.SetValueCommand.CanExecute(null))
            _activity?.ShowCancelAndConfirmButtons(true);
        }

        private bool _isCommandSet;

        public async override void UnloadFragment()
        {
            var viewModel = StringViewModel;
            if (viewModel == null)
                return;

            // Buttons are hidden first, then any pending load is halted before the bindings are
            // detached.
            _activity?.ShowCancelAndConfirmButtons(false);

            await viewModel.HaltLoadCurrentValueAsync();

            ClearBindings();
        }
    }
}
