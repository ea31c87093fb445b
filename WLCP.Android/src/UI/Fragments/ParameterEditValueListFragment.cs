/*
 * Shows one parameter's name, info subtitle and help text, and a spinner of choice values, and
 * lets the user pick one of the values. The text comes from the array-parameter view model held by
 * the locator, and the choices and the selection come from the fragment's choice view model.
 * LoadFragment binds the views, waits for the current value, wires the host's confirm button and
 * restores the selection. Spinner events then write the chosen index back to the view model.
 * UnloadFragment hides the buttons, halts loading and detaches the bindings, and OnCreateView must
 * have run first because the bindings use its views.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Extensions.ApplicationLogFileExtensions;
using WLCP.Common.Source.ViewModels;
using WLCP.Android.UI.NullViewModels;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Common.Source.ViewModels.interfaces.Editing;

//// UC_ParamEditValueList.xaml
namespace WLCP.Android.UI.Fragments
{
    public class ParameterEditValueListFragment : WlcpFragment
    {
        public ParameterEditValueListFragment()
        {
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public ParameterEditValueListFragment(bool isWizardFirstParam) : base(isWizardFirstParam)
        {
        }

        /// <summary>
        /// Swallows the first ItemSelected after each load, so the spinner's own initial selection
        /// does not count as a user choice; UnloadFragment resets it.
        /// </summary>
        private bool _viewInitialized;
        private ParameterEditArrayActivity _activity;
        private ArrayAdapter _adapter;

        // Member objects
        private TextView _paramNameTitleTextView;
        private TextView _paramInfoTitleTextView;
        private TextView _paramHelpTextTextView;
        private Spinner _paramValueSpinner;
        private Spinner _valueSpinner;

        // Data modules
        private GalaSoft.MvvmLight.Helpers.Binding _valueBinding;
        private Binding _paramNameTitleBinding;
        private Binding _paramInfoTitleBinding;
        private Binding _paramHelpTextBinding;
        private Binding _progressBarBinding;
        private Binding _isEditableBinding;

        /// <summary>
        /// Stays set across unload and reload, so the confirm button gets SetSelectedCommand once
        /// per fragment instance.
        /// </summary>
        private bool _isCommandSet;

        /// <summary>
        /// Read from the locator on every access rather than cached.
        /// </summary>
        private ParameterEditArrayViewModel ParamEditArrayVm => ViewModelLocator.Current.ArrayParameter;

        public TextView ParamNameTitleTextView
        {
            get { return _paramNameTitleTextView; }
        }

        public TextView ParamInfoTitleTextView
        {
            get { return _paramInfoTitleTextView; }
        }

        public TextView ParamHelpTextTextView
        {
            get { return _paramHelpTextTextView; }
        }

        public Spinner ParamValueSpinner
        {
            get { return _paramValueSpinner; }
        }

        private Spinner ValueSpinner
        {
            get { return _valueSpinner; }
        }

        public ProgressBar LoadingBar
        {
            // Looked up on the host activity, not in this fragment's layout; null once the
            // fragment is detached.
            get { return Activity?.FindViewById<ProgressBar>(Resource.Id.progressBar); }
        }

        /// <summary>
        /// Returns a new NullEditChoiceViewModel on each access when there is no view model or no
        /// choice view model, so callers get an object instead of null.
        /// </summary>
        private IEditChoiceViewModel ChoiceViewModel => ViewModel?.ChoiceViewModel ?? new NullEditChoiceViewModel();
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.UC_ParamEditValueList, container, false);

            // Param Read Section
            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.headline_param_name);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.param_info_title);
            _paramHelpTextTextView = view.FindViewById<TextView>(Resource.Id.help_title);

            // Uses the same id as _valueSpinner, so both fields hold the same spinner view.
            _paramValueSpinner = view.FindViewById<Spinner>(Resource.Id.param_selection_spinner);

            // Param Value Section
            _valueSpinner = view.FindViewById<Spinner>(Resource.Id.param_selection_spinner);
            // BindActiveData replaces this adapter whenever ValueItems changes.
            _adapter = new ArrayAdapter<string>(Activity, global::Android.Resource.Layout.SimpleSpinnerItem);

            ValueSpinner.ItemSelected += ItemSelected;

            return view;
        }

        public override void OnAttach(Context activity)
        {
            base.OnAttach(activity);
            // Matches only that exact type; with any other host _activity stays null, ItemSelected
            // returns early and the confirm button is never wired.
            if (activity.GetType() == typeof(ParameterEditArrayActivity))
            {
                _activity = activity as ParameterEditArrayActivity;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // Removes the handler that OnCreateView added, so a detached fragment no longer reacts
            // to selections.
            ValueSpinner.ItemSelected -= ItemSelected;
            _activity = null;
        }

        public override void OnDestroy()
        {
            ClearBindings();
            base.OnDestroy();
        }

        /// <summary>
        /// Each binding is detached before its reference is dropped, so it stops updating.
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
            _progressBarBinding?.Detach();
            _progressBarBinding = null;
            _isEditableBinding?.Detach();
            _isEditableBinding = null;
        }

        /// <summary>
        /// Example: after a load has swallowed its initial event, the user picks the third entry,
        /// SelectedItemIndex becomes 2, and the cancel and confirm buttons appear if
        /// SetSelectedCommand can execute.
        /// </summary>
        private void ItemSelected(object obj, AdapterView.ItemSelectedEventArgs args)
        {
            if (_activity == null)
            {
                return;
            }
            if (!_viewInitialized)
            {
                _viewInitialized = true;
                return;
            }
            ChoiceViewModel.SelectedItemIndex = ValueSpinner.SelectedItemPosition;
            if (ChoiceViewModel.SetSelectedCommand.CanExecute(null))
            {
                _activity?.ShowCancelAndConfirmButtons(true);
            }
        }

        private void BindData()
        {
            // The converter turns IsThinking into the visibility of the host's progress bar, so it
            // shows while the choice view model is busy.
            _progressBarBinding = this.SetBinding(() => ChoiceViewModel.IsThinking, () => LoadingBar.Visibility, BindingMode.Default).ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            _paramInfoTitleBinding = this.SetBinding(() => ParamEditArrayVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);
            _paramNameTitleBinding = this.SetBinding(() => ParamEditArrayVm.ParameterName)
                .WhenSourceChanges(() =>
                {
                    // Null or empty names are skipped, so the title keeps its last text instead of
                    // being blanked.
                    if (!string.IsNullOrEmpty(ParamEditArrayVm.ParameterName))
                    {
                        ParamNameTitleTextView.Text = ParamEditArrayVm.ParameterName;
                    }
                });
            _paramHelpTextBinding = this.SetBinding(() => ParamEditArrayVm.HelpText)
                .WhenSourceChanges(() =>
                {
                    // As with the name, empty help text leaves the previous text in place.
                    if (!string.IsNullOrEmpty(ParamEditArrayVm.HelpText))
                    {
                        ParamHelpTextTextView.Text = ParamEditArrayVm.HelpText;
                    }
                });
            _isEditableBinding = this.SetBinding(() => ParamEditArrayVm.IsEditable).WhenSourceChanges(() =>
            {
                // The spinner follows IsEditable, so a later change back to editable enables it
                // again.
                if (_valueSpinner != null)
                {
                    _valueSpinner.Enabled = ParamEditArrayVm.IsEditable;
                }
            });
            // The value binding is set up last, once the display bindings exist.
            BindActiveData();
        }

        private void BindActiveData()
        {
            // Every change to ValueItems builds a new adapter holding each item's Name in list
            // order; while the host is missing or finishing, the spinner's adapter is cleared
            // instead.
            _valueBinding = this.SetBinding(() => ChoiceViewModel.ValueItems).WhenSourceChanges(() =>
            {
                if (_activity == null || _activity.IsFinishing)
                {
                    ValueSpinner.Adapter = null;
                    return;
                }
                _adapter = new ArrayAdapter<string>(Activity, global::Android.Resource.Layout.SimpleSpinnerItem);
                foreach (var param in ChoiceViewModel.ValueItems)
                {
                    _adapter.Add(param.Name);
                }
                ValueSpinner.Adapter = _adapter;
            });
        }

        async public override void LoadFragment()
        {
            // Binding happens before the await so that values arriving during the load reach the
            // views.
            BindData();
            
            await ChoiceViewModel.LoadCurrentValueAsync();
            if (!_isCommandSet)
            {
                _activity
                    ?.ConfirmButton
                    .SetCommand("Click", ChoiceViewModel.SetSelectedCommand);
                _isCommandSet = true;
            }
            // The buttons are shown only when the loaded state already allows the command to run.
            if (ChoiceViewModel.SetSelectedCommand.CanExecute(null))
            {
                _activity?.ShowCancelAndConfirmButtons(true);
            }
            
            // Restores the index that the load produced; the selection event this raises is the
            // one that _viewInitialized swallows.
            ValueSpinner.SetSelection(ChoiceViewModel.SelectedItemIndex);
        }

        async public override void UnloadFragment()
        {
            // Reset first so the next LoadFragment again ignores its initial selection event.
            _viewInitialized = false;
            var choiceViewModel = ChoiceViewModel;
            if (choiceViewModel == null)
            {
                return;
            }

            _activity?.ShowCancelAndConfirmButtons(false);

            // Loading is halted before the bindings are detached.
            await choiceViewModel.HaltLoadCurrentValueAsync();
            ClearBindings();
        }
    }
}
