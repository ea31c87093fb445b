/*
 * Runs an Android screen for editing one string parameter, taking its state from a shared view
 * model held by the locator. OnCreate loads the layout and binds view-model properties to the
 * titles, help text and value field. It also wires the confirm and cancel buttons to view-model
 * commands. OnResume takes the navigation parameter for this intent and awaits the view model's
 * resume before flagging the view as initialized. Only after that flag is set do text edits reveal
 * the two buttons.
 */
using System;

using Android.App;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;

using GalaSoft.MvvmLight.Helpers;

using WLCP.Android.Converters;
using WLCP.Common.Source.ViewModels;
using WLCP.Core;
using WLCP.Core.Logger;

using Binding = GalaSoft.MvvmLight.Helpers.Binding;

// ReSharper disable CheckNamespace
// ReSharper disable SuggestBaseTypeForParameter

namespace WLCP.Android.UI
{
    [Activity(Label = "ParameterEditStringActivity",
              WindowSoftInputMode = SoftInput.AdjustPan)]
    public class ParameterEditStringActivity : SideMenuActivityBase
    {
        /// <summary>
        /// Null when the locator has no LoggerFactory, which is why each log call uses the
        /// null-conditional operator.
        /// </summary>
        private readonly ILogger _logger = Util.ViewModelLocator.Current.LoggerFactory?.Create(nameof(ParameterEditStringActivity));
        /// <summary>
        /// Set only after ResumeAsync completes and never reset. Before that,
        /// ShowCancelAndConfirmButtons ignores text changes made by binding setup or by the first
        /// resume.
        /// </summary>
        private bool _viewInitialized;
        
        /// <summary>
        /// Read from the locator on every access rather than cached.
        /// </summary>
        private ParameterEditStringViewModel ParameterStringVm => Util.ViewModelLocator.Current.StringParameter;

        /// <summary>
        /// Kept in a field so the same delegate instance can be removed and re-added; a new lambda
        /// would not unsubscribe the old one.
        /// </summary>
        private EventHandler<TextChangedEventArgs> _showCancelAndConfirmButton;

        private Button _confirmButton;
        /// <summary>
        /// A null lookup result is not stored, so the lookup is retried on the next access.
        /// </summary>
        private Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.btConfirm));

        private Button _cancelButton;
        private Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.btCancel));

        private TextView _paramNameTitleTextView;
        private TextView _paramInfoTitleTextView;
        private TextView _paramHelpTextTextView;

        private EditText _valueEditText;

        // ReSharper disable once UnusedMember.Local
        private Binding _valueBinding;
        // ReSharper disable once UnusedMember.Local
        private Binding _paramNameTitleBinding;
        // ReSharper disable once UnusedMember.Local
        private Binding _paramInfoTitleBinding;
        // ReSharper disable once UnusedMember.Local
        private Binding _paramHelpTextBinding;
        // ReSharper disable once UnusedMember.Local
        private Binding _titleBinding;
        // ReSharper disable once UnusedMember.Local
        private Binding _subTitleBinding;
        // ReSharper disable once UnusedMember.Local
        private Binding _editTextEnabledBinding;

        public TextView ParamNameTitleTextView => _paramNameTitleTextView ?? (_paramNameTitleTextView = FindViewById<TextView>(Resource.Id.ParamNameTitle));
        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView ?? (_paramInfoTitleTextView = FindViewById<TextView>(Resource.Id.ParamInfoTitle));

        public TextView ParamHelpTextTextView => _paramHelpTextTextView ?? (_paramHelpTextTextView = FindViewById<TextView>(Resource.Id.ParamHelpText));

        public EditText ValueEditText => _valueEditText ?? (_valueEditText = FindViewById<EditText>(Resource.Id.tbValue));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _logger?.Debug(nameof(OnCreate));

            // Must run before BindData and the button lookups, since they resolve views from this
            // layout.
            SetContentView(Resource.Layout.ParameterEditString);

            BindData();

            ShowFloatingButton(false);

            _showCancelAndConfirmButton = (a, e) =>
            {
                ShowCancelAndConfirmButtons(true);
            };

            ConfirmButton.Text = ParameterStringVm.StringProvider.ConfirmText;
            CancelButton.Text = ParameterStringVm.StringProvider.CancelText;

            ConfirmButton.SetCommand(
                nameof(Button.Click),
                ParameterStringVm.SetSelectedValueCommand);

            CancelButton.SetCommand(
                nameof(Button.Click),
                ParameterStringVm.CancelCommand);

            // Attached here and again in OnResume. Until _viewInitialized is set, firing it
            // changes nothing.
            ValueEditText.TextChanged += _showCancelAndConfirmButton;
            ValueEditText.Hint = ParameterStringVm.HintInputValue;
            ValueEditText.SetHintTextColor(new global::Android.Graphics.Color(ContextCompat.GetColor(this, Resource.Color.light_gray)));
        }

        private void BindData()
        {
            // ProgressBarBinding and LoadingBar come from the base class; IsThinking true makes
            // the loading bar visible through the converter.
            ProgressBarBinding = this.SetBinding(() => ParameterStringVm.IsThinking, () => LoadingBar.Visibility).ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _paramInfoTitleBinding = this.SetBinding(() => ParameterStringVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // ParameterName drives both this title and the subtitle below through two separate
            // bindings. A null or empty name leaves the previous text in place rather than
            // clearing it.
            _paramNameTitleBinding = this.SetBinding(() => ParameterStringVm.ParameterName).WhenSourceChanges(() =>
            {
                if (!string.IsNullOrEmpty(ParameterStringVm.ParameterName))
                {
                    ParamNameTitleTextView.Text = ParameterStringVm.ParameterName;
                }
            });

            _paramHelpTextBinding = this.SetBinding(() => ParameterStringVm.HelpText).WhenSourceChanges(() =>
            {
                if (!string.IsNullOrEmpty(ParameterStringVm.HelpText))
                {
                    ParamHelpTextTextView.Text = ParameterStringVm.HelpText;
                }
            });

            // The title is made visible only for a non-empty Identifier and is never hidden again
            // here.
            _titleBinding = this.SetBinding(() => ParameterStringVm.Identifier).WhenSourceChanges(() =>
            {
                if (!string.IsNullOrEmpty(ParameterStringVm.Identifier))
                {
                    TitleTextView.Visibility = ViewStates.Visible;
                    TitleTextView.Text = ParameterStringVm.Identifier;
                }
            });
            _subTitleBinding = this.SetBinding(() => ParameterStringVm.ParameterName).WhenSourceChanges(() =>
            {
                if (!string.IsNullOrEmpty(ParameterStringVm.ParameterName))
                {
                    SubTitleTextView.Visibility = ViewStates.Visible;
                    SubTitleTextView.Text = ParameterStringVm.ParameterName;
                }
            });

            // Two-way, so each keystroke writes back into SelectedValue, and view-model changes
            // replace the field's text.
            _valueBinding = this.SetBinding(
                                    () => ParameterStringVm.SelectedValue,
                                    () => ValueEditText.Text,
                                    BindingMode.TwoWay);
            // One-way: IsEditable false disables the field.
            _editTextEnabledBinding = this.SetBinding(
                                             () => ParameterStringVm.IsEditable,
                                             () => ValueEditText.Enabled);

        }

        /// <summary>
        /// Both buttons always change together; nothing in this class passes false.
        /// </summary>
        private void ShowCancelAndConfirmButtons(bool showCancelAndConfirmButtons)
        {
            if (_viewInitialized)
            {
                CancelButton.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
                ConfirmButton.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
            }
        }

        /// <summary>
        /// Async void, so Android does not wait for it. _viewInitialized and the handler
        /// re-attachment happen only once the resume task finishes.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug(nameof(OnResume));
            // The cast throws if Navigation is not a WlcpAndroidNavigationService. The parameter
            // is removed when read, so it is taken only once.
            object parameter = ((Adapter.Views.WlcpAndroidNavigationService)Util.ViewModelLocator.Current.Navigation).GetAndRemoveParameter(Intent);

            await ParameterStringVm.ResumeAsync(parameter);            
            _viewInitialized = true;
            // Removing before adding keeps exactly one subscription, including on the first resume
            // where OnCreate already attached it.
            ValueEditText.TextChanged -= _showCancelAndConfirmButton;
            ValueEditText.TextChanged += _showCancelAndConfirmButton;
        }

        /// <summary>
        /// Async void; base.OnPause and the handler removal run synchronously before the await
        /// yields.
        /// </summary>
        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug(nameof(OnPause));
            // The handler is attached in OnCreate, detached on every pause, and attached again
            // once OnResume has finished.
            ValueEditText.TextChanged -= _showCancelAndConfirmButton;
            await ParameterStringVm.PauseAsync();
        }
    }
}
