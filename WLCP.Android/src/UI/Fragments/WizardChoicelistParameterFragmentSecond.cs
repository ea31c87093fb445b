/*
 * Shows one wizard page for the second parameter as a spinner of choices and writes the user's
 * pick back into the shared WizardViewModel from ViewModelLocator. OnAttach stores the hosting
 * WizardActivity. OnCreateView finds the views and works out this page's index. The pager then
 * calls LoadFragment, which binds the title, progress bar and choice list and restores the saved
 * selection. Spinner picks go through ItemSelected, which updates either one array element or the
 * scalar value. UnloadFragment and OnDestroy detach the bindings so that a later LoadFragment can
 * create them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using WLCP.Android.Util;
using WLCP.Android.Converters;
using System.Linq.Expressions;
using WLCP.Android.UI.NullViewModels;
using WLCP.Core.Device;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using GalaSoft.MvvmLight.Helpers;
using Android.Support.V7.Widget;

namespace WLCP.Android.UI.Fragments
{
	public class WizardChoicelistParameterFragmentSecond : WlcpFragment
	{
        public WizardChoicelistParameterFragmentSecond()
        {
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public WizardChoicelistParameterFragmentSecond(bool isWizardFirstParam) : base(isWizardFirstParam)
        {
        }

        /// <summary>
        /// Stays false until the spinner's first ItemSelected event. That event, raised when the
        /// spinner first lays out its selection, is ignored so it does not overwrite the saved
        /// value. The flag is never reset.
        /// </summary>
        private bool _viewInitialized;

        private WizardActivity _activity;
        private ArrayAdapter _adapter;
        private TextView _paramNameTitleTextView;
        private TextView _paramInfoTitleTextView;
        private Spinner _paramValueSpinner;
        private Spinner _valueSpinner;
        private ImageButton _infoButton;

        Binding _valueBinding;
        Binding _paramNameTitleBinding;
        Binding _paramInfoTitleBinding;
        Binding _progressBarBinding;
        private ParameterEditArrayViewModel ParamEditArrayVm => ViewModelLocator.Current.ArrayParameter;
        IList<IWizardParameterChoice> _valueList;
        private static WizardViewModel WizardVm => ViewModelLocator.Current.WizardVm;

        public TextView ParamNameTitleTextView { get => _paramNameTitleTextView; }
        public TextView ParamInfoTitleTextView { get => _paramInfoTitleTextView; }
        public Spinner ParamValueSpinner { get => _paramValueSpinner; }
        Spinner ValueSpinner { get => _valueSpinner; }
        /// <summary>
        /// Looked up in the activity's view hierarchy rather than this fragment's view, so it is
        /// null while no activity is attached.
        /// </summary>
        public ProgressBar LoadingBar => Activity?.FindViewById<ProgressBar>(Resource.Id.valueParamChoiceLoadBar);
        ImageButton InfoButton { get => _infoButton; }
        /// <summary>
        /// Falls back to a NullEditChoiceViewModel when the base ViewModel or its ChoiceViewModel
        /// is null.
        /// </summary>
        IEditChoiceViewModel ChoiceViewModel => ViewModel?.ChoiceViewModel ?? new NullEditChoiceViewModel();
        /// <summary>
        /// Caches the list on first read, so later replacements of WizardVm.ValueItemsSecond are
        /// not seen through this property.
        /// </summary>
        IList<IWizardParameterChoice> ValueList => _valueList ?? (_valueList = WizardVm.ValueItemsSecond);
        
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
            View view = inflater.Inflate(Resource.Layout.valueCheckboxParameterLayout, container, false);

            _paramNameTitleTextView = view.FindViewById<TextView>(Resource.Id.valueChoiceParamName);
            _paramInfoTitleTextView = view.FindViewById<TextView>(Resource.Id.param_info_title);
            _paramValueSpinner = view.FindViewById<Spinner>(Resource.Id.valueChoiceParamValueSpinner);
            // Uses the same resource id as the line above, so both spinner fields refer to one
            // widget.
            _valueSpinner = view.FindViewById<Spinner>(Resource.Id.valueChoiceParamValueSpinner);
            _infoButton = view.FindViewById<ImageButton>(Resource.Id.param_info_image);

            // BindActiveData replaces this adapter with a filled one whenever the choice list
            // changes.
            _adapter = new ArrayAdapter<string>(Activity, global::Android.Resource.Layout.SimpleListItem1);
            ValueSpinner.ItemSelected += ItemSelected;

            // Relies on OnAttach having stored the activity, which Android does before
            // OnCreateView.
            fragmentIndex = this._activity?.GetFragmentIndex(this, false);
            WizardVm.CurrentArrayIndexSecond = fragmentIndex.Value;

            return view;
		}

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The check compares exact types, so a subclass of WizardActivity leaves _activity
            // null, and ItemSelected then ignores every selection.
            if (context.GetType() == typeof(WizardActivity))
            {
                this._activity = context as WizardActivity;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();
            // Removes the handler added in OnCreateView so the spinner holds no reference to this
            // page after detaching.
            ValueSpinner.ItemSelected -= ItemSelected;
            this._activity = null;
        }

        public override void OnDestroy()
        {
            ClearBindings();
            base.OnDestroy();
        }

        /// <summary>
        /// This detaches the fragment's bindings and drops its references to them.
        /// </summary>
        private void ClearBindings()
        {
            _paramInfoTitleBinding?.Detach();
            _paramInfoTitleBinding = null;
            _progressBarBinding?.Detach();
            _progressBarBinding = null;
            _paramNameTitleBinding?.Detach();
            _paramNameTitleBinding = null;
            _valueBinding?.Detach();
            _valueBinding = null;
        }

        private void ItemSelected(object obj, AdapterView.ItemSelectedEventArgs args)
        {
            if (_activity == null)
                return;

            if (!_viewInitialized)
            {
                _viewInitialized = true;
                return;
            }

            int? fragmentIndex;
            // For an array parameter, this page edits element fragmentIndex. Item1 is kept and
            // Item2 becomes the chosen choice's Value. For example, (7, 3.0) with position 1
            // holding Value 5 becomes (7, 5.0).
            if (WizardVm.ArrayCountSecond > 0)//param is array
            {
                fragmentIndex = this.fragmentIndex;//this is the index of the fragment representing Param.Param index
                if (fragmentIndex < WizardVm.ArrayValuesSecond.Count)
                {
                    WizardVm.ArrayValuesSecond[fragmentIndex.Value] = new ValueTuple<int, double>(
                        WizardVm.ArrayValuesSecond[fragmentIndex.Value].Item1, WizardVm.ValueItemsSecond[ValueSpinner.SelectedItemPosition].Value);
                    return;
                }
            }
            // Reached for a scalar parameter or an index past the array's end. The position itself
            // is stored, so position 3 gives SelectedItemValueSecond 3 and CurrentValueSecond "3".
            WizardVm.SelectedItemValueSecond = ValueSpinner.SelectedItemPosition;
            WizardVm.CurrentValueSecond = ValueSpinner.SelectedItemPosition.ToString();
        }

        void BindData()
        {
            // Shows the loading bar while the wizard is thinking, through the
            // boolean-to-visibility converter.
            _progressBarBinding = this.SetBinding(() => WizardVm.ThinkingVm.IsThinking, () => LoadingBar.Visibility, BindingMode.OneWay)
                                      .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _paramNameTitleBinding = this.SetBinding(() => WizardVm.ParameterTextSecond)
                                         .WhenSourceChanges(() =>
                                                            {
                                                                // Null or empty text leaves the previous title in
                                                                // place.
                                                                if (!string.IsNullOrEmpty(WizardVm.ParameterTextSecond))
                                                                    ParamNameTitleTextView.Text = WizardVm.ParameterTextSecond;
                                                            });
            BindActiveData();
        }

        void BindActiveData()
        {
            _valueBinding = this.SetBinding(() => WizardVm.ValueItemsSecond)
                                .WhenSourceChanges(() =>
                                                   {
                                                       // When the activity is gone or finishing, the
                                                       // spinner gets no adapter instead of a new one built
                                                       // on a dying context.
                                                       if (_activity == null || _activity.IsFinishing)
                                                       {
                                                           ValueSpinner.Adapter = null;
                                                           return;
                                                       }

		                                               // A fresh adapter is built in list order, so spinner
		                                               // positions match indexes in ValueItemsSecond, which
		                                               // ItemSelected and LoadFragment depend on.
		                                               _adapter = new ArrayAdapter<string>(Activity, global::Android.Resource.Layout.SimpleListItem1);
		                                               foreach (var wizardParameterChoice in WizardVm.ValueItemsSecond)
		                                               {
		                                                   _adapter.Add(wizardParameterChoice.Text);
		                                               }
		                                               ValueSpinner.Adapter = _adapter;
                                                   });
        }

        bool _isCommandSet;
        public override async void LoadFragment()
        {
            BindData();

            if (!_isCommandSet)
            {
                _isCommandSet = true;
            }

            // The cancel and confirm buttons appear only when the value command can run now.
            if (WizardVm.ValueSelectedCommand.CanExecute(null))
                _activity?.ShowCancelAndConfirmButtons(true);

            InfoButton.Click += (a, e) =>
                                {
                                    if (WizardVm.InfoCommand.CanExecute(false))
                                        WizardVm.InfoCommand.Execute(false);
                                };

            if (WizardVm.ArrayCountSecond > 0)
            {
                // Restores the array element's choice by matching Item2, truncated to int, against
                // each choice's Value. For example, a stored 5.0 finds the choice with Value 5 at
                // position 1 and selects position 1.
                ValueSpinner.SetSelection(WizardVm.ValueItemsSecond.IndexOf(WizardVm.ValueItemsSecond.Find(x => x.Value == (int)WizardVm.ArrayValuesSecond[fragmentIndex.Value].Item2)));
            }
            else
            {
                // The scalar value is stored as a position string, so "3" selects position 3. If
                // parsing fails, selection is 0 and the first item is selected.
                int.TryParse(WizardVm.CurrentValueSecond, out var selection);
                ValueSpinner.SetSelection(selection);
            }
        }

        /// <summary>
        /// OnCreateView overwrites this index with the page's position in the activity's pager.
        /// </summary>
        private int? fragmentIndex = 0;

        public override async void UnloadFragment()
        {
            _activity?.ShowCancelAndConfirmButtons(false);

            // Bindings are dropped here because LoadFragment creates new ones each time the page
            // is shown.
            ClearBindings();
        }
	}
}
