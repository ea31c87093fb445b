/*
 * Runs the hand-on screen over the shared motor speed view model. OnCreate sets the layout and the
 * fixed titles, makes the activity the seek bar's listener and binds the view model's values to
 * the views. Seek bar positions are offsets from MinSpeedReference: view model updates move the
 * bar, and user drags are turned back into a reference. OnResume and OnPause hand the screen's
 * lifecycle on to the view model's ResumeAsync and PauseAsync.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Converters;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;

namespace WLCP.Android.UI
{
    /// <summary>
    /// Hand-on mode: the user sets the motor's speed reference with the seek bar and sees the
    /// actual speed.
    /// </summary>
    [Activity(Label = "HandOnModeActivity")]
    public class HandOnModeActivity : SideMenuActivityBase, SeekBar.IOnSeekBarChangeListener
    {
        /// <summary>
        /// Null when the locator has no logger factory, which is why every log call uses the
        /// null-conditional operator.
        /// </summary>
        private readonly WLCP.Core.Logger.ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(nameof(HandOnModeActivity), true);

        /// <summary>
        /// Read from the locator on each access instead of being stored in the activity.
        /// </summary>
        private static MotorSpeedViewModel MotorSpeedVm => ViewModelLocator.Current.MotorSpeed;

        private TextView _speedReferenceTitleTextView;
        private TextView SpeedReferenceTitleTextView => _speedReferenceTitleTextView ?? (_speedReferenceTitleTextView = FindViewById<TextView>(Resource.Id.speedReferenceTitleTextView));

        private TextView _speedReferenceTextView;
        private TextView SpeedReferenceTextView => _speedReferenceTextView ?? (_speedReferenceTextView = FindViewById<TextView>(Resource.Id.speedReferenceTextView));

        private SeekBar _speedReferenceSeekBar;
        private SeekBar SpeedReferenceSeekBar => _speedReferenceSeekBar ?? (_speedReferenceSeekBar = FindViewById<SeekBar>(Resource.Id.speedReferenceSeekBar));

        private TextView _actualSpeedTitleTextView;
        private TextView ActualSpeedTitleTextView => _actualSpeedTitleTextView ?? (_actualSpeedTitleTextView = FindViewById<TextView>(Resource.Id.actualSpeedTitleTextView));

        private TextView _actualSpeedTextView;
        private TextView ActualSpeedTextView => _actualSpeedTextView ?? (_actualSpeedTextView = FindViewById<TextView>(Resource.Id.actualSpeedTextView));

        /// <summary>
        /// Kept in fields so the bindings live as long as the activity.
        /// </summary>
        private Binding _titleBinding;
        private Binding _rangeBinding;
        private Binding _speedReferenceBinding;
        private Binding _actualSpeedBinding;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _logger?.Debug("OnCreate");

            SetContentView(Resource.Layout.HandOnModeLayout);
            // The mode buttons stay on screen, so the user leaves hand-on mode through them.
            ShowFloatingButton(true);

            SpeedReferenceTitleTextView.Text = MotorSpeedVm.SpeedReferenceTitle;
            ActualSpeedTitleTextView.Text = MotorSpeedVm.ActualSpeedTitle;
            SpeedReferenceSeekBar.SetOnSeekBarChangeListener(this);

            BindData();
        }

        private void BindData()
        {
            // Shows LoadingBar while the view model reports IsThinking, mapping the boolean to a
            // visibility through the converter.
            ProgressBarBinding = this.SetBinding(() => MotorSpeedVm.IsThinking, () => LoadingBar.Visibility)
                .ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);
            _titleBinding = this.SetBinding(() => MotorSpeedVm.Title, () => TitleTextView.Text);

            // The seek bar runs from the minimum to the maximum reference in steps of one unit.
            _rangeBinding = this.SetBinding(() => MotorSpeedVm.MaxSpeedReference)
                .WhenSourceChanges(() => SpeedReferenceSeekBar.Max = (int)Math.Round(MotorSpeedVm.MaxSpeedReference - MotorSpeedVm.MinSpeedReference));
            _speedReferenceBinding = this.SetBinding(() => MotorSpeedVm.SpeedReference)
                .WhenSourceChanges(() =>
                {
                    // Example: with MinSpeedReference 10 and SpeedReference 35.4, the bar's
                    // progress is Math.Round(25.4) = 25, and the text shows "35.4" and the unit; a
                    // whole value such as 35.0 shows as "35" because of the 0.# format.
                    SpeedReferenceSeekBar.Progress = (int)Math.Round(MotorSpeedVm.SpeedReference - MotorSpeedVm.MinSpeedReference);
                    SpeedReferenceTextView.Text = $"{MotorSpeedVm.SpeedReference:0.#} {MotorSpeedVm.Unit}";
                });
            _actualSpeedBinding = this.SetBinding(() => MotorSpeedVm.ActualSpeed)
                .WhenSourceChanges(() => ActualSpeedTextView.Text = $"{MotorSpeedVm.ActualSpeed:0.#} {MotorSpeedVm.Unit}");
        }

        /// <summary>
        /// A lifecycle override can only be async void, so Android does not wait for ResumeAsync;
        /// the method returns at the await, after the base call and the log line.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            _logger?.Debug("OnResume");
            await MotorSpeedVm.ResumeAsync();
        }

        protected override async void OnPause()
        {
            base.OnPause();
            _logger?.Debug("OnPause");
            // Same pattern as OnResume: base.OnPause runs first, and the view model's pause
            // finishes after the activity has already returned.
            await MotorSpeedVm.PauseAsync();
        }

        /// <summary>
        /// Only the user's drags set the reference; progress set from the view model is not
        /// written back.
        /// </summary>
        public void OnProgressChanged(SeekBar seekBar, int progress, bool fromUser)
        {
            if (fromUser)
            {
                // Example: with MinSpeedReference 10, a drag to progress 25 sets the reference to
                // 35; each seek bar step is one unit.
                MotorSpeedVm.SpeedReference = MotorSpeedVm.MinSpeedReference + progress;
            }
        }

        /// <summary>
        /// The listener interface requires both methods; the reference follows each progress change
        /// instead.
        /// </summary>
        public void OnStartTrackingTouch(SeekBar seekBar)
        {
        }

        public void OnStopTrackingTouch(SeekBar seekBar)
        {
        }
    }
}
