/*
 * Shows one wizard parameter as a spinner of choices and writes the user's pick back into the
 * shared WizardViewModel. The host WizardActivity is captured in OnAttach, and OnCreateView uses
 * it to find this page's index. LoadFragment then binds the view model (progress bar, title,
 * choice list), wires the info button and restores the saved selection. Each later spinner
 * selection is stored either into one slot of ArrayValuesFirst or into the single-value
 * properties. UnloadFragment and OnDestroy detach the bindings, and OnDetach unhooks the selection
 * handler.
 */
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using System.Linq;
using WLCP.Android.Converters;
using WLCP.Android.UI.NullViewModels;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Device;
using Binding = GalaSoft.MvvmLight.Helpers.Binding;

namespace WLCP.Android.UI.Fragments
{
    public class WizardChoicelistParameterFragment : WlcpFragment
    {
        public WizardChoicelistParameterFragment()
        {
        }

        /// <summary>
        /// The pager creates its pages with this constructor.
        /// </summary>
        public WizardChoicelistParameterFragment(bool isWizardFirstParam) : base(isWizardFirstParam)
        {
        }

        /// <summary>
        /// Set by the first ItemSelected event, which is skipped; only events after it are treated
        /// as user picks.
        /// </summary>
        private bool
                _viewInitialized;

        /// <summary>
        /// Set in OnAttach only when the context's exact type is WizardActivity (a subclass is not
        /// taken); cleared in OnDetach.
        /// </summary>
        private WizardActivity
            _activity;

        private ArrayAdapter
            _adapter;

        private TextView
            _paramNameTitleTextView;

        private TextView 
            _paramInfoTitleTextView;

        private Spinner
            _paramValueSpinner;
 
        private Spinner
            _valueSpinner;

        private ImageButton
            _infoButton;

     

        private System.Collections.Generic.IList<IWizardParameterChoice>
            _valueList;

        private Binding
            _valueBinding;

        private Binding 
            _paramNameTitleBinding;

        private Binding
            _paramInfoTitleBinding;

        private Binding
            _progressBarBinding;

        /// <summary>
        /// This page's position among the wizard pages, from GetFragmentIndex; it picks the
        /// ArrayValuesFirst slot this page reads and writes.
        /// </summary>
        private int? fragmentIndex = 0;

        private bool
            _isCommandSet;

      
        private ParameterEditArrayViewModel ParamEditArrayVm => ViewModelLocator.Current.ArrayParameter;

        private static WizardViewModel WizardVm => ViewModelLocator.Current.WizardVm;

        public TextView ParamNameTitleTextView => _paramNameTitleTextView;

        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView;

        public Spinner ParamValueSpinner => _paramValueSpinner;

        private Spinner ValueSpinner => _valueSpinner;

        /// <summary>
        /// Falls back to a NullEditChoiceViewModel when ViewModel or its ChoiceViewModel is null,
        /// so callers never get null.
        /// </summary>
        private IEditChoiceViewModel ChoiceViewModel =>
            ViewModel?.ChoiceViewModel
                    ?? new NullEditChoiceViewModel();

        public ProgressBar LoadingBar => Activity?.FindViewById<ProgressBar>(Resource.Id.loading_bar);

        private ImageButton InfoButton => _infoButton;

     
        /// <summary>
        /// Caches WizardVm.ValueItemsFirst on first access, so a list the view model assigns later
        /// is not seen through this property.
        /// </summary>
        private System.Collections.Generic.IList<IWizardParameterChoice>
            ValueList =>
            _valueList ?? (_valueList = WizardVm.ValueItemsFirst);







        
        public override View OnCreateView(
            LayoutInflater inflater,
            ViewGroup container,
            global::Android.OS.Bundle savedInstanceState)
        {
            var view = 
                   inflater.Inflate(Resource.Layout.FragmentParameterChoicelistLayout, container, false);

        
            _paramNameTitleTextView =
                view.FindViewById<TextView>(Resource.Id.ChoiceParamTitle);

            _paramInfoTitleTextView =
                view.FindViewById<TextView>(Resource.Id.infoTitleTextview);

            _paramValueSpinner = view.FindViewById<Spinner>(Resource.Id.paramValueSpinner);

            // The same view id as _paramValueSpinner, so ParamValueSpinner and ValueSpinner both
            // return the same spinner.
            _valueSpinner = view.FindViewById<Spinner>(Resource.Id.paramValueSpinner);

            _infoButton = view.FindViewById<ImageButton>(Resource.Id.info_button);


            _adapter = new ArrayAdapter<string>(
                    Activity, global::Android.Resource.Layout.SimpleSpinnerItem);
            
           
            ValueSpinner.ItemSelected += ItemSelected;
      



            // Needs _activity from OnAttach; the index is also copied into CurrentArrayIndexFirst
            // so the view model knows which page is active.
            fragmentIndex = _activity?.GetFragmentIndex(this, true);

            WizardVm.CurrentArrayIndexFirst = fragmentIndex.Value;

            return view;
        }
    

        public override void OnDestroy()
        {
            ClearBindings();

            base.OnDestroy();
        }

        /// <summary>
        /// Each binding is detached before its reference is dropped.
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
        

        /// <summary>
        /// Runs before OnCreateView, which needs _activity to work out the page index.
        /// </summary>
        public override void OnAttach(global::Android.Content.Context context)
        {
            base.OnAttach(context);

            if (context.GetType() == typeof(WizardActivity))
            {
                _activity = context as WizardActivity;
            }
        }

        public override void OnDetach()
        {
            base.OnDetach();


            // Unhooks the handler added in OnCreateView so the detached page does not write picks
            // into the view model.
            ValueSpinner.ItemSelected -= ItemSelected;

            _activity = null;
        }

        /// <summary>
        /// Turns a spinner selection into view model state and returns early while no
        /// WizardActivity is attached.
        /// </summary>
        private void ItemSelected(
            object obj,
            AdapterView.ItemSelectedEventArgs args)
        {
            if (_activity == null)
            {
                return;
            }
          
            // Spinners raise ItemSelected once when their adapter and selection are first set up,
            // and that event must not count as a user choice.
            if (_viewInitialized == false)
            {
                _viewInitialized = true;
                return;
            }
            // Array mode: when ArrayCountFirst > 0 and this page's index lies inside
            // ArrayValuesFirst, only that slot changes. For example, slot 2 holding (key, 5) with
            // position 1 picked and ValueItemsFirst[1].Value = 7 becomes (key, 7). Item1 stays the
            // same.
            if (WizardVm.ArrayCountFirst > 0 && !(fragmentIndex >= WizardVm.ArrayValuesFirst.Count))
            {
                
                    WizardVm.ArrayValuesFirst[fragmentIndex.Value] = (WizardVm.ArrayValuesFirst[fragmentIndex.Value].Item1, WizardVm.ValueItemsFirst[ValueSpinner.SelectedItemPosition].Value);
                    return;
               
            }

            // Single-value mode stores the position twice: as an int and as the string that
            // LoadFragment parses back. Picking position 3 gives 3 and "3".
            WizardVm.SelectedItemValueFirst = ValueSpinner.SelectedItemPosition;
            WizardVm.CurrentValueFirst = ValueSpinner.SelectedItemPosition.ToString();

        }

    




        private void BindData()
        {
            // The loading bar is looked up on the Activity, not in this fragment's view, and its
            // visibility follows WizardVm.IsThinking.
            _progressBarBinding = this.SetBinding(
                         () => WizardVm.IsThinking,
                         () => LoadingBar.Visibility)
                     .ConvertSourceToTarget(
                         BooleanToVisibilityConverter.Convert);

            _paramNameTitleBinding =
                this.SetBinding(
                        () => WizardVm.ParameterTextFirst)
                    .WhenSourceChanges(() =>
                    {
                        // An empty or null parameter text leaves the previous title shown rather
                        // than blanking it.
                        if (!string.IsNullOrEmpty(WizardVm.ParameterTextFirst))
                        {
                            ParamNameTitleTextView.Text =
                                WizardVm.ParameterTextFirst;
                        }
                    });

            BindActiveData();
        }

        private void BindActiveData()
        {
            _valueBinding =
                this.SetBinding(
                        () => WizardVm.ValueItemsFirst)
                    .WhenSourceChanges(() =>
                    {
                        // A missing or finishing activity cannot supply a context for a new
                        // adapter, so the spinner is emptied instead.
                        if (_activity == null ||
                            _activity.IsFinishing)
                        {
                            ValueSpinner.Adapter = null;
                            return;
                        }

                        // A new adapter is built on every change of the choice list, so item
                        // positions always match ValueItemsFirst indexes; the stored selection is
                        // then applied again.
                        _adapter = new ArrayAdapter<string>(
                            Activity, global::Android.Resource.Layout.SimpleSpinnerItem);

                        foreach (var x in WizardVm.ValueItemsFirst)
                        {
                            _adapter.Add(x.Text);
                        }
                        ValueSpinner.Adapter = _adapter;
                        ValueSpinner?.SetSelection(WizardVm.SelectedItemValueFirst);
                    });
        }


        /// <summary>
        /// Called by the pager when this page becomes active; bindings are made here rather than in
        /// OnCreateView and are cleared again in UnloadFragment.
        /// </summary>
        public override async void LoadFragment()
        {
            BindData();

            if (_isCommandSet == false)
            {
                _isCommandSet = true;
            }

            if (WizardVm.ValueSelectedCommand.CanExecute(null))
            {
                _activity?.ShowCancelAndConfirmButtons(true);
            }

            // A new handler is added on every LoadFragment call; it runs InfoCommand with true
            // when it can execute.
            InfoButton.Click += (sender, e) =>
            {
                if (WizardVm.InfoCommand.CanExecute(true))
                {
                    WizardVm
                        .InfoCommand.Execute(true);
                }
            };

            if (WizardVm.ArrayCountFirst > 0)
            {
                // Finds the choice whose Value equals the int stored in this page's array slot and
                // selects its position. A stored 7 on the choice at index 1 selects position 1.
                ValueSpinner.SetSelection(WizardVm.ValueItemsFirst.IndexOf(WizardVm.ValueItemsFirst.Find(x => x.Value == (int)WizardVm.ArrayValuesFirst[fragmentIndex.Value].Item2)));
            }
            else
            {
                // If CurrentValueFirst is null or not a number, pos stays 0, so the first choice
                // is selected.
                int.TryParse(WizardVm.CurrentValueFirst, out int pos);
                ValueSpinner.SetSelection(pos);
            }

        }


        /// <summary>
        /// Reverses LoadFragment: hides the confirm and cancel buttons and detaches the bindings.
        /// Running ClearBindings again in OnDestroy is harmless because each binding is checked for
        /// null before Detach.
        /// </summary>
        public override async void UnloadFragment()
        {
            _activity?.ShowCancelAndConfirmButtons(false);
            ClearBindings();
        }
    }
}
