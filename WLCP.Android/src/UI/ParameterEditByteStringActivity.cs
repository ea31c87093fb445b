/*
 * Shows an Android screen for editing one byte-string parameter value, backed by a view model
 * shared through ViewModelLocator. OnCreate inflates the layout, binds view-model properties to
 * the views, and wires the confirm and cancel buttons to view-model commands. OnResume hands the
 * intent's navigation parameter to ResumeAsync and only then sets _viewInitialized and re-attaches
 * the text-change handler. OnPause detaches that handler before awaiting PauseAsync. The handler
 * reveals the cancel and confirm buttons, so text changes made by bindings or while resuming do
 * not show them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Adapter;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Logger;

namespace WLCP.Android.UI
{
    [Activity(Label = nameof(ParameterEditByteStringActivity))]
    public class ParameterEditByteStringActivity : SideMenuActivityBase
    {
        #region Properties

        /// <summary>
        /// Re-read from the locator on every access, so every instance of this activity works on
        /// the same view model.
        /// </summary>
        private static ParameterEditByteStringViewModel ParameterByteStringVm => ViewModelLocator.Current.ByteStringParameter;

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Button _confirmButton;

        /// <summary>
        /// Lazy lookup that must run after SetContentView; a null result is not cached, so the
        /// lookup is tried again on the next access.
        /// </summary>
        private Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.ConfirmButton));

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private Button _cancelButton;

        private Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.CancelButton));

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private TextView _paramNameTitleTextView;

        public TextView ParamNameTitleTextView => _paramNameTitleTextView ?? (_paramNameTitleTextView = FindViewById<TextView>(Resource.Id.ParamNameTitleTextView));

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private TextView _paramInfoTitleTextView;

        public TextView ParamInfoTitleTextView => _paramInfoTitleTextView ?? (_paramInfoTitleTextView = FindViewById<TextView>(Resource.Id.ParamInfoTitleTextView));

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private TextView _paramHelpTextTextView;

        public TextView ParamHelpTextTextView => _paramHelpTextTextView ?? (_paramHelpTextTextView = FindViewById<TextView>(Resource.Id.ParamHelpTextTextView));

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private EditText _valueEditText;

        public EditText ValueEditText => _valueEditText ?? (_valueEditText = FindViewById<EditText>(Resource.Id.ValueEditText));

        #endregion

        /// <summary>
        /// May be null when the locator has no LoggerFactory, which is why every log call uses ?.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(nameof(ParameterEditByteStringActivity), true);

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _logger?.Debug(nameof(OnCreate));

            // Must precede BindData, because the bindings read the views looked up from this
            // layout.
            SetContentView(Resource.Layout.onlineparameter_edit_bytestring_main);
            BindData();

            ShowFloatingButton(false);

            // Kept in a field so the same delegate instance can be removed in OnPause and
            // OnResume.
            _showCancelAndConfirmButton = (a, e) => { ShowCancelAndConfirmButtons(true); };

            ConfirmButton.Text = ParameterByteStringVm.StringProvider.ConfirmText;
            CancelButton.Text = ParameterByteStringVm.StringProvider.CancelText;

            ConfirmButton.SetCommand("Click", ParameterByteStringVm.SetSelectedValueCommand);
            CancelButton.SetCommand("Click", ParameterByteStringVm.CancelCommand);

            // Attached here, but before the first resume the handler is inert because
            // _viewInitialized is still false.
            ValueEditText.TextChanged += _showCancelAndConfirmButton;
            ValueEditText.Hint = ParameterByteStringVm.HintInputValue;
            ValueEditText.SetHintTextColor(new Color(ContextCompat.GetColor(this, Resource.Color.text_primary)));
        }

        private EventHandler<TextChangedEventArgs> _showCancelAndConfirmButton;

        #region DataBinding

        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private void BindData()
        {
            // ProgressBarBinding and LoadingBar come from the base activity; IsThinking true shows
            // the bar.
            ProgressBarBinding = this.SetBinding(() => ParameterByteStringVm.IsThinking, () => LoadingBar.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            _paramInfoTitleBinding = this.SetBinding(() => ParameterByteStringVm.InfoSubtitle, () => ParamInfoTitleTextView.Text);

            // An empty or null name is skipped, leaving the previous text in place.
            _paramNameTitleBinding = this.SetBinding(() => ParameterByteStringVm.ParameterName)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParameterByteStringVm.ParameterName))
                    {
                        ParamNameTitleTextView.Text = ParameterByteStringVm.ParameterName;
                    }
                });

            _paramHelpTextBinding = this.SetBinding(() => ParameterByteStringVm.HelpText)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParameterByteStringVm.HelpText))
                    {
                        ParamHelpTextTextView.Text = ParameterByteStringVm.HelpText;
                    }
                });

            // The toolbar title is made visible only once a non-empty Identifier arrives;
            // otherwise its visibility is left unchanged.
            _titleBinding = this.SetBinding(() => ParameterByteStringVm.Identifier)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParameterByteStringVm.Identifier))
                    {
                        TitleTextView.Visibility = ViewStates.Visible;
                        TitleTextView.Text = ParameterByteStringVm.Identifier;
                    }
                });
            _subTitleBinding = this.SetBinding(() => ParameterByteStringVm.ParameterName)
                .WhenSourceChanges(() =>
                {
                    if (!string.IsNullOrEmpty(ParameterByteStringVm.ParameterName))
                    {
                        SubTitleTextView.Visibility = ViewStates.Visible;
                        SubTitleTextView.Text = ParameterByteStringVm.ParameterName;
                    }
                });

            // TwoWay, so typed text is written back to SelectedValue, which the confirm command
            // then works with.
            _valueBinding = this.SetBinding(() => ParameterByteStringVm.SelectedValue, () => ValueEditText.Text, BindingMode.TwoWay);

            _editTextEnabledBinding = this.SetBinding(() => ParameterByteStringVm.IsEditable, () => ValueEditText.Enabled);
        }

        /// <summary>
        /// Called from the text-change handler with true; nothing in this class hides the buttons
        /// again.
        /// </summary>
        [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
        private void ShowCancelAndConfirmButtons(bool showCancelAndConfirmButtons)
        {
            // Skips changes made before the first OnResume completes, such as the initial value
            // set by the two-way binding.
            if (_viewInitialized)
            {
                CancelButton.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
                ConfirmButton.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
            }
        }

        /// <summary>
        /// The bindings are held in fields for the activity's lifetime.
        /// </summary>
        private Binding _valueBinding;

        private Binding _paramNameTitleBinding;

        private Binding _paramInfoTitleBinding;

        private Binding _paramHelpTextBinding;

        private Binding _titleBinding;

        private Binding _subTitleBinding;

        private Binding _editTextEnabledBinding;

        #endregion

        #region Lifecycle

        /// <summary>
        /// async void lifecycle override; base.OnResume runs synchronously before the first await.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();

            _logger?.Debug(nameof(OnResume));

            // The parameter is removed as it is read, so a later resume of the same intent does
            // not receive it again.
            var navigationParameters = ((WlcpAndroidNavigationService)ViewModelLocator.Current.Navigation).GetAndRemoveParameter(Intent);
            await ParameterByteStringVm.ResumeAsync(navigationParameters);

            // Removing before adding keeps exactly one subscription, even though OnCreate already
            // attached the handler before the first resume.
            ValueEditText.TextChanged -= _showCancelAndConfirmButton;
            ValueEditText.TextChanged += _showCancelAndConfirmButton;
            // Set only after ResumeAsync completes, so values loaded during resume do not reveal
            // the buttons.
            _viewInitialized = true;
        }

        private bool _viewInitialized;

        protected override async void OnPause()
        {
            base.OnPause();

            _logger?.Debug(nameof(OnPause));
            // Detached before awaiting PauseAsync, so any text changes during pausing do not
            // trigger the handler.
            ValueEditText.TextChanged -= _showCancelAndConfirmButton;

            await ParameterByteStringVm.PauseAsync();
        }

        #endregion
    }
}
