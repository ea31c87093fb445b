/*
 * Two activities built on the side-menu base. ParameterEditValueListActivity lets the user pick
 * one value for a parameter from a spinner: bindings copy view model properties into the title,
 * subtitle, text views, loading bar and spinner state, and OnResume hands the navigation parameter
 * to the view model before filling the spinner from its value list. The shared view model comes
 * from ViewModelLocator, and Confirm passes the chosen item to its ValueSelectedCommand.
 * SettingsActivity sets a title and hosts a settings fragment in its content view.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Resources;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.interfaces;

namespace WLCP.Android.UI
{
	[Activity(Label = "ParameterEditValueListActivity")]
	public class ParameterEditValueListActivity : SideMenuActivityBase
    {
        #region Declaration
        /// <summary>
        /// Set by the first call to ShowCancelAndConfirmButtons, which changes nothing else, so
        /// only later spinner selections show the buttons; it is never reset.
        /// </summary>
        bool _viewInitialized;
        /// <summary>
        /// Set on the first InitializeSpinner call so the Confirm and ItemSelected handlers are
        /// attached only once per activity instance.
        /// </summary>
        bool _handlersWired;

        private global::Android.Widget.Button _confirmButton;
        private global::Android.Widget.Button _cancelButton;
        private global::Android.Widget.TextView _paramNameTitleTextView;
        private global::Android.Widget.TextView _paramInfoTitleTextView;
        private global::Android.Widget.TextView _paramHelpTextTextView;
        private global::Android.Widget.Spinner _valueSpinner;

        /// <summary>
        /// Cached on first read, so later reads return that same list object even if the view
        /// model's ValueItems is replaced.
        /// </summary>
        private global::System.Collections.Generic.IList<WLCP.Common.Source.ViewModels.interfaces.IParameterValueViewModel> _valueList;

        /// <summary>
        /// The bindings are kept in fields so they stay referenced for the activity's lifetime.
        /// </summary>
        private GalaSoft.MvvmLight.Helpers.Binding _paramNameTitleBinding;
        private GalaSoft.MvvmLight.Helpers.Binding _paramInfoTitleBinding;
        private GalaSoft.MvvmLight.Helpers.Binding _paramHelpTextBinding;
        private GalaSoft.MvvmLight.Helpers.Binding _titleBinding;
        private GalaSoft.MvvmLight.Helpers.Binding _subTitleBinding;
        private GalaSoft.MvvmLight.Helpers.Binding _spinnerEnabledBinding;

        /// <summary>
        /// Each view getter looks its view up on first access and caches it, so none may be read
        /// before SetContentView has run.
        /// </summary>
        private global::Android.Widget.Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(WLCP.Android.Resource.Id.confirmButton));
        private Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(WLCP.Android.Resource.Id.cancelButton));

        public TextView ParamNameTitleTextView => _paramNameTitleTextView ?? (_paramNameTitleTextView = FindViewById<TextView>(Resource.Id.parameter_edit_name));
        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView ?? (_paramInfoTitleTextView = FindViewById<TextView>(Resource.Id.paramInfoTitleText));
        public TextView ParamHelpTextTextView => _paramHelpTextTextView ?? (_paramHelpTextTextView = FindViewById<TextView>(Resource.Id.helpTextView));
        private Spinner ValueSpinner => _valueSpinner ?? (_valueSpinner = FindViewById<Spinner>(Resource.Id.valueSpinner));


        private global::System.Collections.Generic.IList<WLCP.Common.Source.ViewModels.interfaces.IParameterValueViewModel> ValueList => _valueList ?? (_valueList = ParamValueListVm.ValueItems);

        /// <summary>
        /// Resolved from the locator on every access, so this activity and the locator always share
        /// one view model instance.
        /// </summary>
        private ParameterEditValueListViewModel ParamValueListVm => ViewModelLocator.Current.ParamValueList;

        #endregion
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // The layout must be set before BindData, whose binding expressions resolve the views
            // through the lazy getters.
            SetContentView(Resource.Layout.ActivityParameterEditValueList);

            BindData();
			ShowFloatingButton(false);

            ConfirmButton.Text = ParamValueListVm.StringProvider.ConfirmText;
			CancelButton.Text = ParamValueListVm.StringProvider.CancelText;

			// Cancel is bound straight to a command, while Confirm is wired in InitializeSpinner
			// because it needs the spinner's selected position.
			CancelButton.SetCommand("Click", ParamValueListVm.CancelCommand);
        }



        #region Bindings
        private void BindData()
        {
            // ProgressBarBinding and LoadingBar belong to the base class; IsThinking is converted
            // to a visibility value.
            ProgressBarBinding = this.SetBinding(() => ParamValueListVm.IsThinking, () => LoadingBar.Visibility).ConvertSourceToTarget(pT => BooleanToVisibilityConverter.Convert(pT));

            _paramInfoTitleBinding =
                this.SetBinding(() => ParamValueListVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // ParameterName feeds both this binding and the subtitle binding below; a null or
            // empty name leaves the text view's previous text unchanged.
            _paramNameTitleBinding =
                this.SetBinding(() => ParamValueListVm.ParameterName)
                    .WhenSourceChanges(
                        () =>
                            {
                                if (!string.IsNullOrEmpty(ParamValueListVm.ParameterName))
                                {
                                    ParamNameTitleTextView.Text = ParamValueListVm.ParameterName;
                                }
                            });

            _paramHelpTextBinding =
                this.SetBinding(() => ParamValueListVm.HelpText).WhenSourceChanges(
                    () =>
                        {
                            if (!string.IsNullOrEmpty(ParamValueListVm.HelpText))
                            {
                                ParamHelpTextTextView.Text = ParamValueListVm.HelpText;
                            }
                        });

            // The title view is made visible only once a non-empty Identifier arrives.
            _titleBinding = this.SetBinding(() => ParamValueListVm.Identifier).WhenSourceChanges(
                () =>
                    {
                        if (!string.IsNullOrEmpty(ParamValueListVm.Identifier))
                        {
                            TitleTextView.Visibility = global::Android.Views.ViewStates.Visible;
                            TitleTextView.Text = ParamValueListVm.Identifier;
                        }
                    });

            _subTitleBinding = this.SetBinding(() => ParamValueListVm.ParameterName)
                .WhenSourceChanges(
                    () =>
                        {
                            if (!string.IsNullOrEmpty(ParamValueListVm.ParameterName))
                            {
                                SubTitleTextView.Visibility = global::Android.Views.ViewStates.Visible;
                                SubTitleTextView.Text = ParamValueListVm.ParameterName;
                            }
                        });

            // When the view model reports IsEditable as false, the spinner is disabled.
            _spinnerEnabledBinding =
                this.SetBinding(() => ParamValueListVm.IsEditable, () => ValueSpinner.Enabled);
        }

        /// <summary>
        /// Runs on every resume after the view model has loaded, rebuilding the adapter from
        /// ValueList each time.
        /// </summary>
        private void InitializeSpinner()
        {
            var adapter = new ArrayAdapter<string>(this, global::Android.Resource.Layout.SimpleSpinnerItem);
            foreach (var valueItem in ValueList)
            {
                // Null items and items without a Name get no spinner entry.
                if (valueItem?.Name != null)
                {
                    adapter.Add(valueItem.Name);
                }
            }

            ValueSpinner.Adapter = adapter;
            // Restores the view model's current choice, for example index 2 selects the third
            // entry.
            ValueSpinner.SetSelection(ParamValueListVm.SelectedItemIndex);

            // The handlers are attached only on the first call, because this method runs on every resume.
            var wireHandlers = !_handlersWired;
            _handlersWired = true;

            if (wireHandlers)
            ConfirmButton.Click += (a, e) =>
                {
                    // The spinner position indexes ValueList directly; the count check stops a
                    // position past the list's end, and the command runs only if CanExecute
                    // accepts that item.
                    if (ValueList.Count > ValueSpinner.SelectedItemPosition &&
                        ParamValueListVm.ValueSelectedCommand.CanExecute(ValueList[ValueSpinner.SelectedItemPosition]))
                    {
                        ParamValueListVm.ValueSelectedCommand.Execute(ValueList[ValueSpinner.SelectedItemPosition]);
                    }
                };

            if (wireHandlers)
            ValueSpinner.ItemSelected += (a, e) =>
                {                    
                    // Because of the _viewInitialized flag, the first selection event leaves the
                    // buttons as they are; each later one shows Cancel and Confirm.
                    ShowCancelAndConfirmButtons(true);
                };                               
        }
        #endregion

        protected override async void OnResume()
        {
            base.OnResume();
            // The navigation service stores the parameter against this Intent; it is taken out
            // here so it is read once.
            var parameter =
                ((WLCP.Android.Adapter.Views.WlcpAndroidNavigationService)ViewModelLocator.Current.Navigation).
                    GetAndRemoveParameter(Intent);

            // Awaited before InitializeSpinner so ValueItems and SelectedItemIndex are ready when
            // the spinner is filled.
            await ParamValueListVm.ResumeAsync(parameter);

            InitializeSpinner();            
        }

        private void ShowCancelAndConfirmButtons(bool showCancelAndConfirmButtons)
        {
            if (_viewInitialized)
            {
                CancelButton.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
                ConfirmButton.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
            }
            else
            {
                _viewInitialized = true;
            }
        }

        protected override async void OnPause()
        {
            base.OnPause();
            // Lets the view model react to the activity leaving the foreground.
            await ParamValueListVm.PauseAsync();
        }
    }

	/// <summary>
	/// Shows the settings screen with the floating button and general status bar hidden, and adds a
	/// SettingsFragment on first creation.
	/// </summary>
	[Activity(Label = "Settings")]
	public class SettingsActivity : SideMenuActivityBase
	{
        protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.ActivitySettings);
            TitleTextView.Text = AppResources.Settings_Title;

			ShowFloatingButton(false);
			ShowGeneralStatusBar(false);


			// When the activity is recreated, the fragment manager restores the fragment it
			// already holds, so it is added only when there is no saved state; adding it again
			// would stack a second copy.
			if (savedInstanceState == null)
			{
				var fragment = new WLCP.Android.UI.Fragments.SettingsFragment();
				FragmentTransaction transaction = FragmentManager.BeginTransaction();
				// The "settingsFragment" tag lets the fragment be found again through the
				// FragmentManager.
				transaction.Add(Resource.Id.contentView, fragment, "settingsFragment");
				transaction.Commit();
			}
		}

		protected override void OnResume()
		{
			base.OnResume();
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}
    }
}
