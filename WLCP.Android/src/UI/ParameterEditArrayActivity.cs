/*
 * Edits an array parameter one element per page in a ViewPager, driven by the shared
 * ParameterEditArrayViewModel from the view model locator. OnCreate inflates the layout and wires
 * the cancel button. Each OnResume takes the navigation parameter, awaits the view model's resume,
 * rebuilds the pager adapter and fills it with one fragment type chosen from the current element's
 * editor. It then binds title, subtitle and current page, and recreates the radio-button page
 * indicator. Swipes are forwarded to the view model's move commands while the view model's Current
 * moves the pager back, and fragments fetch their element view model through GetViewModelFor.
 */
using System.Linq.Expressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.UI.Fragments;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Common.Source.ViewModels.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Logger;
using Binding = GalaSoft.MvvmLight.Helpers.Binding;
using RelativeLayout = Android.Widget.RelativeLayout;

namespace WLCP.Android.UI
{
    [Activity(Label = "ParameterEditArrayActivity", WindowSoftInputMode = SoftInput.AdjustPan)]
    public class ParameterEditArrayActivity : SideMenuActivityBase, IViewModelServer
    {
        private RadioGroup _pageIndicatorRadioGroup;
        private LinearLayout _buttonLayout;
        private Button _confirmButton;
        private Button _cancelButton;
        private ViewPager _viewPager;
        private Binding _currentPageBinding;
        private Binding _titleBinding;
        private Binding _subTitleBinding;

        /// <summary>
        /// Indicator radio button IDs are this base plus the page index, so page 3 gets ID 1003;
        /// CreateRadioButtons and PageSelected both rely on this mapping.
        /// </summary>
        private const int ParamEditArrayButtonIdBase = 1000;
        /// <summary>
        /// Null when the locator has no logger factory, which is why every log call uses the
        /// null-conditional operator.
        /// </summary>
        private readonly ILogger _logger = ViewModelLocator.Current.LoggerFactory?.Create(typeof(ParameterEditArrayActivity).Name, true);

        private ParameterEditArrayViewModel ParamEditArrayVm => ViewModelLocator.Current.ArrayParameter;

        /// <summary>
        /// These lazy lookups cache the view on first access, so they return null if touched before
        /// SetContentView has run.
        /// </summary>
        public LinearLayout ButtonLayout => _buttonLayout ?? (_buttonLayout = FindViewById<LinearLayout>(Resource.Id.ButtonLayout));
        public Button ConfirmButton => _confirmButton ?? (_confirmButton = FindViewById<Button>(Resource.Id.ConfirmButton));
        public Button CancelButton => _cancelButton ?? (_cancelButton = FindViewById<Button>(Resource.Id.CancelButton));
        public ViewPager ArrayViewPager => _viewPager ?? (_viewPager = FindViewById<ViewPager>(Resource.Id.ArrayViewPager));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _logger?.Debug("OnCreate");

            SetContentView(Resource.Layout.ParameterEditArrayLayout);

            ShowFloatingButton(false);

            ConfirmButton.Text = ParamEditArrayVm.StringProvider.ConfirmText;
            CancelButton.Text = ParamEditArrayVm.StringProvider.CancelText;
            CancelButton.SetCommand("Click", ParamEditArrayVm.CancelCommand);

            // The adapter is sized with Count as known at creation; InitViewPager replaces it on
            // every resume once the view model has the new parameter.
            ArrayViewPager.Adapter = new WlcpFragmentAdapter(SupportFragmentManager, ParamEditArrayVm.Count, true);
        }

        protected override async void OnResume()
        {
            base.OnResume();

            _logger?.Debug("OnResume");

            // The parameter for this intent is removed as it is read from the navigation service.
            var parameter = ((WlcpAndroidNavigationService)ViewModelLocator.Current.Navigation).GetAndRemoveParameter(Intent);

            // Awaited before the pager is built so that Count and CurrentViewModel already reflect
            // the new parameter.
            await ParamEditArrayVm.ResumeAsync(parameter);

            InitViewPager();

            LoadViewmodel();

            BindData();

            // InitViewPager must run first, since it both sizes the adapter and looks up the radio
            // group used here.
            CreateRadioButtons(ArrayViewPager.Adapter.Count, _pageIndicatorRadioGroup);

            // Removing before adding keeps repeated resumes from stacking several PageSelected
            // handlers on the pager.
            ArrayViewPager.PageSelected -= PageSelected;
            ArrayViewPager.PageSelected += PageSelected;
        }

        protected override async void OnPause()
        {
            base.OnPause();

            _logger?.Debug("OnPause");

            // The view model is shared, so the pager lets go of its Current until the next resume.
            _currentPageBinding?.Detach();
            await ParamEditArrayVm.PauseAsync();
        }

        private void BindData()
        {
            // A null or empty identifier leaves the title view untouched rather than hiding it;
            // the subtitle binding below follows the same rule.
            _titleBinding = this.SetBinding(() => ParamEditArrayVm.Identifier).WhenSourceChanges(() =>
            {
                if (!string.IsNullOrEmpty(ParamEditArrayVm.Identifier))
                {
                    TitleTextView.Visibility = ViewStates.Visible;
                    TitleTextView.Text = ParamEditArrayVm.Identifier;
                }
            });

            _subTitleBinding = this.SetBinding(() => ParamEditArrayVm.ParameterName).WhenSourceChanges(() =>
            {
                if (!string.IsNullOrEmpty(ParamEditArrayVm.ParameterName))
                {
                    SubTitleTextView.Visibility = ViewStates.Visible;
                    SubTitleTextView.Text = ParamEditArrayVm.ParameterName;
                }
            });

            // The pager is moved only when it differs from Current, so a swipe that already
            // updated Current through PageSelected does not scroll again.
            _currentPageBinding = this.SetBinding(() => ParamEditArrayVm.Current).WhenSourceChanges(() =>
            {
                if(ArrayViewPager.CurrentItem != ParamEditArrayVm.Current)
                {
                    ArrayViewPager.SetCurrentItem(ParamEditArrayVm.Current, true);
                }
            });
        }

        private void InitViewPager()
        {
            ArrayViewPager.Adapter = new WlcpFragmentAdapter(SupportFragmentManager, ParamEditArrayVm.Count, true);
            _pageIndicatorRadioGroup = FindViewById<RadioGroup>(Resource.Id.PageIndicatorRadioGroup);
            ArrayViewPager.OffscreenPageLimit = 0;
        }

        /// <summary>
        /// Each event runs at most one move command. With Current 1, position 2 calls MoveNext and
        /// position 0 calls MovePrevious, while the same position calls neither.
        /// </summary>
        private void PageSelected(object obj, ViewPager.PageSelectedEventArgs args)
        {
            if (args.Position > ParamEditArrayVm.Current)
            {
                ParamEditArrayVm.MoveNextCommand?.Execute(null);
            }
            else if (args.Position < ParamEditArrayVm.Current)
            {
                ParamEditArrayVm.MovePreviousCommand?.Execute(null);
            }

            // Checks the indicator button for the new page via the base-plus-index ID, skipping
            // the call when it is already checked.
            if (_pageIndicatorRadioGroup.CheckedRadioButtonId != ParamEditArrayButtonIdBase + args.Position)
            {
                _pageIndicatorRadioGroup.Check(ParamEditArrayButtonIdBase + args.Position);
            }
        }

        private void CreateRadioButtons(int amount, RadioGroup @group)
        {
            if (@group == null)
            {
                return;
            }

            @group.RemoveAllViews();

            // Negative 16 dp side margins pull the indicator buttons closer together; one params
            // instance is shared by every button.
            var layoutParams = new RadioGroup.LayoutParams(RelativeLayout.LayoutParams.WrapContent, RelativeLayout.LayoutParams.WrapContent)
            {
                LeftMargin = DimensionConverter.DpToPixel(-16, this),
                RightMargin = DimensionConverter.DpToPixel(-16, this),
            };

            for (var i = 0; i < amount; i++)
            {
                var radioButton = new RadioButton(this)
                {
                    Id = ParamEditArrayButtonIdBase + i,
                    ScaleX = 0.2f,
                    ScaleY = 0.2f,
                    LayoutParameters = layoutParams
                };

                radioButton.SetButtonDrawable(Resource.Drawable.pageIndicatorButton);

                @group.AddView(radioButton);
            }
            // After a rebuild the first page's button is checked, whatever Current is at that
            // moment.
            @group.Check(ParamEditArrayButtonIdBase);
        }

        public void ShowCancelAndConfirmButtons(bool showCancelAndConfirmButtons)
        {
            // Ignored once the activity is finishing.
            if(this.IsFinishing)
               return;

            ButtonLayout.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
        }

        /// <summary>
        /// Uses the first non-null editor on CurrentViewModel, in the order choice, string,
        /// numeric, date, difference, to pick one fragment type for all Count pages. If none is
        /// set, or CurrentViewModel is null, the adapter is left unfilled.
        /// </summary>
        protected void LoadViewmodel()
        {
            if (ParamEditArrayVm.CurrentViewModel == null)
            {
                return;
            }

            if (ParamEditArrayVm.CurrentViewModel?.ChoiceViewModel != null)
            {
                ((WlcpFragmentAdapter)ArrayViewPager.Adapter).FillWithFragmentType(typeof(ParameterEditValueListFragment), ParamEditArrayVm.Count, true);
                return;
            }

            if (ParamEditArrayVm.CurrentViewModel?.StringViewModel != null)
            {
                ((WlcpFragmentAdapter)ArrayViewPager.Adapter).FillWithFragmentType(typeof(ParameterEditStringFragment), ParamEditArrayVm.Count, true);
                return;
            }

            if (ParamEditArrayVm.CurrentViewModel?.NumericViewModel != null)
            {
                ((WlcpFragmentAdapter)ArrayViewPager.Adapter).FillWithFragmentType(typeof(ParameterEditNumericFragment), ParamEditArrayVm.Count, true);
                return;
            }

            if (ParamEditArrayVm.CurrentViewModel?.DateViewModel != null)
            {
                ((WlcpFragmentAdapter)ArrayViewPager.Adapter).FillWithFragmentType(typeof(ParameterEditDateTimeFragment), ParamEditArrayVm.Count, true);
                return;
            }

            if (ParamEditArrayVm.CurrentViewModel?.DifferenceViewModel != null)
            {
                ((WlcpFragmentAdapter)ArrayViewPager.Adapter).FillWithFragmentType(typeof(ParameterEditTimeDifferenceFragment), ParamEditArrayVm.Count, true);
            }
        }

        public IEditViewModelChoice GetViewModelFor(WlcpFragment fragment)
        {
            // The adapter's position for this fragment; values below -1, such as -2, fall back to
            // the view model's Current page.
            var index = ((WlcpFragmentAdapter) ArrayViewPager.Adapter).GetItemPosition(fragment);
            if (index < -1)
            {
                index = ParamEditArrayVm.Current;
            }

            // An index at or beyond Count yields a new empty EditViewModelChoice; with Count 3,
            // index 3 gets the empty choice and index 2 gets the third element.
            return (ParamEditArrayVm.Count > index ? ParamEditArrayVm[index] : new EditViewModelChoice());
        }
    }
}
