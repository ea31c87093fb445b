using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Logger;

namespace WLCP.Android.UI.Fragments
{
    /// <inheritdoc />
    /// <summary>
    /// Fragment used to view or edit a string parameter.
    /// </summary>
    /// <seealso cref="T:Android.Support.V4.App.Fragment" />
    public class ParameterEditByteStringFragment : WlcpFragment
    {
        #region Class constants

        /// <summary>
        /// The null-conditional leaves _logger null when no LoggerFactory is registered.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(ParameterEditByteStringFragment).Name, true);

        #endregion

        #region Member variables

        private ParameterEditArrayActivity _activity;
        
        private TextView _paramNameTitleTextView;

        private TextView _paramInfoTitleTextView;

        private TextView _paramHelpTextTextView;

        private EditText _valueEditText;

        private Binding _valueBinding;

        private Binding _paramNameTitleBinding;

        private Binding _paramInfoTitleBinding;

        private Binding _paramHelpTextBinding;

        private Binding _editTextEnabledBinding;

        private Binding _progressBarBinding;

        /// <summary>
        /// Set once in LoadFragment and never reset, so it lasts for the lifetime of this fragment
        /// instance.
        /// </summary>
        private bool _isCommandSet;

        #endregion

        #region Properties

        // Unlike setters, which should use Bindings, events in here require
        // that all input values actually exist in their "set value" Command to work.  As such, look at the relevant
        // VM's properties directly
        private ParameterEditArrayViewModel ParamEditArrayVm => ViewModelLocator.Current.ArrayParameter;

        public TextView ParamNameTitleTextView => _paramNameTitleTextView;

        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView;

        public TextView ParamHelpTextTextView => _paramHelpTextTextView;

        /// <summary>
        /// Falls back to looking the control up in the activity only while the field is unset, for
        /// example before OnCreateView has run.
        /// </summary>
        public EditText ValueEditText => _valueEditText ?? (_valueEditText = Activity?.FindViewById<EditText>(Resource.Id.edit_value));

        /// <summary>
        /// Looked up on every access with no caching, so it yields null whenever the fragment has
        /// no activity.
        /// </summary>
        public ProgressBar LoadingBar => Activity?.FindViewById<ProgressBar>(Resource.Id.activity_parameter_edit_progress_loading);

        /// <summary>
        /// Cast from the ViewModel to the ViewModel associated with this Fragment's View.  If the cast cannot be
        /// achieved, a NullViewModel will be used (default implementations from WLCP.Common.Source.ViewModels does
        /// not have a NullViewModel, only WLCP.Android.UI has it, as a result we need the null providing in this
        /// property).
        /// </summary>
        private IEditStringViewModel StringViewModel => ViewModel?.StringViewModel ?? new NullViewModels.NullEditStringViewModel();

        #endregion

        #region Base overrides

        /// <inheritdoc />
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflate the view and start databinding the UI controls
            var view = inflater.Inflate(Resource.Layout.parameter_edit_one_line, container, false);
            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.tv_parameter_title);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.tv_parameter_subtitle);
            _paramHelpTextTextView = view.FindViewById<TextView>(Resource.Id.tv_parameter_help);
            _valueEditText = view.FindViewById<EditText>(Resource.Id.edit_value);
            
            // Will send a notification to ValueBinding to refresh any time the text is changed (leveraging watchers >
            // any other, simpler method requires user interaction with other controls to indirectly force action).
            ValueEditText.TextChanged += TextChanged;
            // ValueEditText returns the field assigned just above, so this reads from the inflated
            // view rather than from the activity.
            ValueEditText.Hint = ParamEditArrayVm.HintInputValue;

            return view;
        }

        /// <inheritdoc />
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);

            // Set vars for convenience
            if (context.GetType() == typeof(ParameterEditArrayActivity))
            {
                // OnAttach runs before OnCreateView, so ValueEditText here may come from the
                // activity lookup instead of the fragment's own view.
                _activity = context as ParameterEditArrayActivity;
                if (_activity != null)
                {
                    // Runs only when the context's exact type is ParameterEditArrayActivity; a
                    // subclass fails the GetType check and gets no hint colour and no _activity.
                    ValueEditText.SetHintTextColor(new Color(ContextCompat.GetColor(_activity, Resource.Color.grey_tetriary)));
                }
            }
        }

        /// <inheritdoc />
        public override void OnDetach()
        {
            // TextChanged is unsubscribed here, but LoadFragment can still show the buttons
            // afterwards if a load finishes after detach, since it only checks _activity for null.
            base.OnDetach();

            // Unsubscribe from any events
            ValueEditText.TextChanged -= TextChanged;

            // Set vars
            _activity = null;
        }

        /// <inheritdoc />
        public override void OnDestroy()
        {
            // Bindings are dropped before the base class tears the fragment down.
            ClearBindings();
            
            // Done destroying
            base.OnDestroy();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Each binding is detached before its reference is dropped.
        /// </summary>
        private void ClearBindings()
        {
            _valueBinding?.Detach();
            _valueBinding = null;
            _paramNameTitleBinding?.Detach();
            _paramNameTitleBinding = null;
            _paramInfoTitleBinding?.Detach();
            _paramInfoTitleBinding = null;
            _paramHelpTextBinding?.Detach();
            _paramHelpTextBinding = null;
            _editTextEnabledBinding?.Detach();
            _editTextEnabledBinding = null;
            _progressBarBinding?.Detach();
            _progressBarBinding = null;
        }

        // External (e.g. Bluetooth revival requiring a confirm) and internal (e.g. text is noticeably different)
        // stimuli require changes in window appearance
        private void TextChanged(object obj, EventArgs args)
        {
            // Any text change, including one pushed by the two-way value binding, shows the
            // confirm and cancel buttons.
            _activity?.ShowCancelAndConfirmButtons(true);
        }

        /// <summary>
        /// Convenience method used to set basic databinding for this page.  Should only be called once
        /// </summary>
        private void BindData()
        {
            // Bound through StringViewModel, which falls back to a NullEditStringViewModel when
            // ViewModel or its StringViewModel is null, so the source is never null.
            _progressBarBinding = this.SetBinding(() => StringViewModel.IsThinking, () => LoadingBar.Visibility).ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            _paramInfoTitleBinding = this.SetBinding(() => ParamEditArrayVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // We need to set the text to what we get back from the VM but only if it's non-null.  Default handlers for
            // Binding do not support logic handling, because of this we need to do the assignments ourselves through
            // callback.
            _paramNameTitleBinding = this.SetBinding(() => ParamEditArrayVm.ParameterName).WhenSourceChanges(() =>
            {
                // An empty or null name leaves the previous title in place rather than blanking
                // it.
                if (!string.IsNullOrEmpty(ParamEditArrayVm.ParameterName))
                {
                    ParamNameTitleTextView.Text = ParamEditArrayVm.ParameterName;
                }
            });
            _paramHelpTextBinding = this.SetBinding(() => ParamEditArrayVm.HelpText).WhenSourceChanges(() =>
            {
                // As with the title, an empty help text keeps whatever text was shown before.
                if (!string.IsNullOrEmpty(ParamEditArrayVm.HelpText))
                {
                    ParamHelpTextTextView.Text = ParamEditArrayVm.HelpText;
                }
            });

            // Because not every parameter can be edited we need to enable/disable the UI, which this binding does
            // (which just enables/disables local controls, does not bind to VM because VM doesn't offer anything;
            // VM doesn't know how device uses parameters and can't meaningfully db2b).
            _editTextEnabledBinding = this.SetBinding(() => ParamEditArrayVm.IsEditable, () => ValueEditText.Enabled);

            // BindData always ends by binding the value, so a separate BindActiveData call is
            // needed only to rebind the value without rebuilding the other bindings.
            BindActiveData();
        }

        /// <summary>
        /// Sets the databinding for variable data.  BindData() can only safely be called once because some
        /// variables change over time (not every parameter has the same properties).  BindData will only be called
        /// during Fragment creation per normal Fragment draw semantics.  So we need to call BindActiveData() every
        /// time the Fragment should load to get appropriate data.
        /// </summary>
        private void BindActiveData()
        {
            // Set up active bindings that do change over parameter lifecycle
            _valueBinding = this.SetBinding(() => StringViewModel.Value, () => ValueEditText.Text, BindingMode.TwoWay);
        }

        #endregion

        #region Public methods

        /// <inheritdoc />
        /// <summary>
        /// <para>Initializes and readies the Fragment for use</para>
        /// <para>The command needs bound to the UI handler first, so do it before anything else.
        /// Otherwise anything started causes it to crash because command isn't set.</para>
        /// </summary>
        public override async void LoadFragment()
        {
            // BindData runs on every load, so each call creates fresh Binding objects and
            // overwrites the stored references, while the confirm command is attached only once.
            BindData();

            // We only want to set commands if we haven't before, repeated set is bad for application stability!
            if (!_isCommandSet)
            {
                // When the fragment is not attached to a ParameterEditArrayActivity, _activity is
                // null, nothing is attached and the flag is still set, so later loads will not
                // attach it either.
                _activity?.ConfirmButton.SetCommand("Click", StringViewModel.SetValueCommand);
                _isCommandSet = true;
            }

            // Go get the current parameter
            await StringViewModel.LoadCurrentValueAsync();

            // Make sure the heads-up text boxes get shown when appropriate
            if (StringViewModel.SetValueCommand.CanExecute(null))
            {
                _activity?.ShowCancelAndConfirmButtons(true);
            }
        }

        /// <inheritdoc />
        /// <summary>
        /// <para>Destroys the Fragment, detaches databinding clearing resources</para>
        /// </summary>
        public override async void UnloadFragment()
        {
            // We can't work without ViewModel, stop early if not
            if (StringViewModel == null)
            {
                // Never reached through the property alone, because StringViewModel substitutes a
                // null view model instead of returning null.
                return;
            }

            // The buttons are hidden before the awaited halt, so they are already gone while
            // loading stops.
            _activity?.ShowCancelAndConfirmButtons(false);

            // Tell the ViewModel we're done and can stop working
            await StringViewModel.HaltLoadCurrentValueAsync();

            // Clear any bindings we have
            ClearBindings();
        }

        #endregion
    }
}
