/*
 * Shows a wizard driven by the shared WizardViewModel, with one or two ViewPagers of parameter
 * fragments and round radio buttons that act as page indicators. OnCreate sets the layout, copies
 * the labels, routes both buttons to view-model commands and starts Init, which starts the wizard
 * asynchronously. Once the wizard has started, Init creates the fragment adapters, and BindData
 * refills them whenever ScreenType changes. Page swipes write the selected index into the view
 * model and run MoveNextCommand with a flag naming the parameter that moved. The view model's
 * Closed event finishes the activity, and OnDestroy unsubscribes, detaches the bindings and stops
 * the wizard.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using System;
using System.Linq.Expressions;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Converters;
using WLCP.Android.UI.Fragments;
using WLCP.Android.Util;
using WLCP.Common.Source.ViewModels;
using WLCP.Core.Device;

namespace WLCP.Android.UI
{
    /// <summary>
    /// Because ScreenSize and Orientation are handled here, a rotation does not recreate the
    /// activity, so OnCreate and Init (which start the wizard) do not run again; AdjustPan pans the
    /// window to keep focused input visible instead of resizing it.
    /// </summary>
    [Activity(
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation,
        WindowSoftInputMode = SoftInput.AdjustPan)]
    public class WizardActivity : SideMenuActivityBase
    {
        #region Fields

        private bool _viewInitialized;

        /// <summary>
        /// Indicator button IDs are base plus page index: page 2 of the first pager is 1002, page 3
        /// of the second is 2003. The page-selected handlers and CreateRadioButtons rely on this
        /// mapping, and the ranges stay distinct while the first pager has fewer than 1000 pages.
        /// </summary>
        private const int ParamEditArrayButtonIdBaseFirst = 1000;
        private const int ParamEditArrayButtonIdBaseSecond = 2000;

        /// <summary>
        /// Holding the bindings in fields keeps them alive for the activity's lifetime; OnDestroy
        /// detaches the value-items binding and drops both references.
        /// </summary>
        private Binding _valueItemsBinding;
        private Binding _progressBarBinding;

        #endregion

        #region  UI

        /// <summary>
        /// Each UI property looks its view up once and caches it; it is only valid after
        /// SetContentView, and a null lookup is not cached, so the next access tries again.
        /// </summary>
        public RadioGroup PageIndicatorRadioGroupFirst => _pageIndicatorRadioGroupFirst ??
            (_pageIndicatorRadioGroupFirst = FindViewById<RadioGroup>(Resource.Id.page_indicator));
        private RadioGroup _pageIndicatorRadioGroupFirst;

        public RadioGroup PageIndicatorRadioGroupSecond => _pageIndicatorRadioGroupSecond ??
            (_pageIndicatorRadioGroupSecond = FindViewById<RadioGroup>(Resource.Id.page_indicator_2));
        private RadioGroup _pageIndicatorRadioGroupSecond;

        public Button ConfirmButton => _confirmButton ??
            (_confirmButton = FindViewById<Button>(Resource.Id.button_set));
        private Button _confirmButton;

        public Button BackButton => _backButton ??
            (_backButton = FindViewById<Button>(Resource.Id.button_cancel));
        private Button _backButton;

        public LinearLayout ButtonLayout => _buttonLayout ??
            (_buttonLayout = FindViewById<LinearLayout>(Resource.Id.button_wrapper));
        private LinearLayout _buttonLayout;

        public ViewPager ArrayViewPagerFirst => _viewPagerFirst ??
            (_viewPagerFirst = FindViewById<ViewPager>(Resource.Id.param_edit_array_view_pager));
        private ViewPager _viewPagerFirst;

        public ViewPager ArrayViewPagerSecond => _viewPagerSecond ??
            (_viewPagerSecond = FindViewById<ViewPager>(Resource.Id.param_edit_array_view_pager_2));
        private ViewPager _viewPagerSecond;

        public LinearLayout SecondPagerWrapper => _secondPagerWrapper ??
            (_secondPagerWrapper = FindViewById<LinearLayout>(Resource.Id.page_indicator_wrapper_2));
        private LinearLayout _secondPagerWrapper;

        /// <summary>
        /// Page counts for the two pagers, never below 1: an empty array still gives one page, and
        /// a null array leaves the previous count unchanged.
        /// </summary>
        private int FirstFragmentCount = 1;
        private int SecondFragmentCount = 1;

        #endregion

        #region  Model binding (..ViewModel)

        /// <summary>
        /// Resolved through the locator on every access, so the activity holds no view-model
        /// reference of its own.
        /// </summary>
        private static WizardViewModel WizardVm => ViewModelLocator.Current.WizardVm;

        #endregion

        #region  Lifecycle
        
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Must come before any of the cached UI properties is read, since they resolve through
            // FindViewById.
            SetContentView(Resource.Layout.wizard);

            ShowFloatingButton(false);
            ShowGeneralStatusBar(false);
            // Labels are read once here; later changes in the view model do not update these
            // texts.
            TitleTextView.Text = WizardVm.WizardPageTitle;
            ConfirmButton.Text = WizardVm.NextButtonLabel;
            BackButton.Text = WizardVm.BackButtonLabel;

            // A click does nothing while the command refuses to execute.
            ConfirmButton.Click += (a, e) =>
            {
                if (WizardVm.ValueSelectedCommand.CanExecute(null))
                {
                    WizardVm.ValueSelectedCommand.Execute(null);
                }
            };

            BackButton.Click += (a, e) =>
            {
                if (WizardVm.BackCommand.CanExecute(null))
                {
                    WizardVm.BackCommand.Execute(null);
                }
            };

            // Subscribing before Init means a close raised while the wizard is starting still
            // finishes the activity.
            WizardVm.Closed += WizardClosed;
            // Init is async void, so OnCreate returns before the wizard has started and before the
            // pagers have adapters.
            Init();
        }
        
        protected override async void OnResume()
        {
            base.OnResume();
        }

        /// <summary>
        /// The synchronous cleanup runs before the await, so the event and bindings are released
        /// even if stopping the wizard takes time or throws.
        /// </summary>
        protected override async void OnDestroy()
        {
            base.OnDestroy();
            WizardVm.Closed -= WizardClosed;
            _valueItemsBinding?.Detach();
            _valueItemsBinding = null;
            _progressBarBinding = null;
            await WizardVm.StopWizardAsync();
        }

        /// <summary>
        /// The view model closes the screen; through OnBackPressed it would run BackCommand again.
        /// </summary>
        private void WizardClosed(object sender, EventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// Binds the loading bar to IsThinking first, so the bar reflects the view model while
        /// StartWizardAsync runs; the fragment adapters and page handlers are created only if the
        /// start succeeds.
        /// </summary>
        private async void Init()
        {
            // Progess bar binding
            _progressBarBinding = this.SetBinding(() => WizardVm.IsThinking, () => LoadingBar.Visibility).ConvertSourceToTarget(BooleanToVisibilityConverter.Convert);

            // On a failed start, nothing further is set up: the pagers get no adapters and the
            // page handlers are never attached.
            bool started = await WizardVm.StartWizardAsync();
            if (started)
            {
                await WizardVm.GetWizardPageDescriptionAsync();             
                if (!(WizardVm.ArrayValuesFirst is null))
                {
                    // With three array values the first pager gets three pages; with zero it still
                    // gets one.
                    FirstFragmentCount = WizardVm.ArrayValuesFirst.Count > 0 ? WizardVm.ArrayValuesFirst.Count : 1;
                }
                if (!(WizardVm.ArrayValuesSecond is null))
                {
                    SecondFragmentCount = WizardVm.ArrayValuesSecond.Count > 0 ? WizardVm.ArrayValuesSecond.Count : 1;
                }
                // The bool passed to each adapter marks the first or second parameter, matching
                // the flag used in every FillWithFragmentType call.
                ArrayViewPagerFirst.Adapter = new WlcpFragmentAdapter(SupportFragmentManager, FirstFragmentCount, true);
                ArrayViewPagerSecond.Adapter = new WlcpFragmentAdapter(SupportFragmentManager, SecondFragmentCount, false);

                // ViewPager treats values below 1 as its default of 1, so adjacent pages are still
                // kept alive.
                ArrayViewPagerFirst.OffscreenPageLimit = 0;
                ArrayViewPagerSecond.OffscreenPageLimit = 0;
                // Must run after both adapters exist, because the binding callback casts
                // ArrayViewPagerFirst.Adapter and ArrayViewPagerSecond.Adapter.
                BindData();

                ArrayViewPagerFirst.PageSelected += PageSelectedFirst;
                ArrayViewPagerSecond.PageSelected += PageSelectedSecond;
            }
        }

        private void BindData()
        {
            // Only a ScreenType change rebuilds the pagers; the counts are recomputed inside the
            // callback because the arrays may have changed along with the screen type.
            _valueItemsBinding = this.SetBinding(() => WizardVm.ScreenType).WhenSourceChanges(() => {

                if (!(WizardVm.ArrayValuesFirst is null))
                {
                    FirstFragmentCount = WizardVm.ArrayValuesFirst.Count > 0 ? WizardVm.ArrayValuesFirst.Count : 1;
                }
                if (!(WizardVm.ArrayValuesSecond is null))
                {
                    SecondFragmentCount = WizardVm.ArrayValuesSecond.Count > 0 ? WizardVm.ArrayValuesSecond.Count : 1;
                }
                // Invalidate fragment views
                if (WizardVm.ScreenType == ScreenType.SingleView)
                {
                    // In single view the second pager is only hidden, and its adapter keeps
                    // whatever fragments it had.
                    SecondPagerWrapper.Visibility = ViewStates.Gone;
                    // Unlike the split-view branch, the first adapter is refilled here without
                    // calling Clear first.
                    if (WizardVm.IsChoiceListParameterFirst)
                    {
                        (ArrayViewPagerFirst.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardChoicelistParameterFragment), FirstFragmentCount, true);
                    }
                    else
                    {
                        (ArrayViewPagerFirst.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardNumericParameterFragment), FirstFragmentCount, true);
                    }
                    // The view model's index is reset to match the pager being moved to page 0.
                    WizardVm.CurrentArrayIndexFirst = 0;
                    // An indicator appears only for more than one page; a single page leaves the
                    // group empty.
                    if(ArrayViewPagerFirst.Adapter.Count > 1)
                    {
                        CreateRadioButtons(ArrayViewPagerFirst.Adapter.Count, PageIndicatorRadioGroupFirst);
                    }
                    else
                    {
                        PageIndicatorRadioGroupFirst.RemoveAllViews();
                    }
                    ArrayViewPagerFirst.SetCurrentItem(0, true);
                }
                else if (WizardVm.ScreenType == ScreenType.SplitView)
                {
                    SecondPagerWrapper.Visibility = ViewStates.Visible;
                    (ArrayViewPagerFirst.Adapter as WlcpFragmentAdapter).Clear();
                    (ArrayViewPagerSecond.Adapter as WlcpFragmentAdapter).Clear();
                    // The four branches combine choice-list or numeric fragments per pager; the
                    // second pager always uses the "Second" fragment types.
                    if (WizardVm.IsChoiceListParameterFirst && WizardVm.IsChoiceListParameterSecond)
                    {
                        (ArrayViewPagerFirst.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardChoicelistParameterFragment), FirstFragmentCount, true);
                        (ArrayViewPagerSecond.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardChoicelistParameterFragmentSecond), SecondFragmentCount, false);
                    }
                    else if (!WizardVm.IsChoiceListParameterFirst && !WizardVm.IsChoiceListParameterSecond)
                    {
                        (ArrayViewPagerFirst.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardNumericParameterFragment), FirstFragmentCount, true);
                        (ArrayViewPagerSecond.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardNumericParameterFragmentSecond), SecondFragmentCount, false);
                    }
                    else if (WizardVm.IsChoiceListParameterFirst && !WizardVm.IsChoiceListParameterSecond)
                    {
                        (ArrayViewPagerFirst.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardChoicelistParameterFragment), FirstFragmentCount, true);
                        (ArrayViewPagerSecond.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardNumericParameterFragmentSecond), SecondFragmentCount, false);
                    }
                    else
                    {
                        (ArrayViewPagerFirst.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardNumericParameterFragment), FirstFragmentCount, true);
                        (ArrayViewPagerSecond.Adapter as WlcpFragmentAdapter).FillWithFragmentType(typeof(WizardChoicelistParameterFragmentSecond), SecondFragmentCount, false);
                    }
                    // Both indices return to 0 so the view model and the pagers agree after a
                    // rebuild.
                    WizardVm.CurrentArrayIndexFirst = 0;
                    WizardVm.CurrentArrayIndexSecond = 0;
                    ArrayViewPagerFirst.SetCurrentItem(0, true);
                    ArrayViewPagerSecond.SetCurrentItem(0, true);
                    // Page indicators
                    if (ArrayViewPagerFirst.Adapter.Count > 1)
                    {
                        CreateRadioButtons(ArrayViewPagerFirst.Adapter.Count, PageIndicatorRadioGroupFirst);
                    }
                    else
                    {
                        PageIndicatorRadioGroupFirst.RemoveAllViews();
                    }
                    if(ArrayViewPagerSecond.Adapter.Count > 1)
                    {
                        CreateRadioButtons(ArrayViewPagerSecond.Adapter.Count, PageIndicatorRadioGroupSecond, false);
                    }
                    else
                    {
                        PageIndicatorRadioGroupSecond.RemoveAllViews();
                    }
                }
            });
        }

        /// <summary>
        /// Back is routed to BackCommand instead of the base behaviour, so pressing back never
        /// finishes the activity directly; finishing happens through the Closed event, and back is
        /// ignored while the command cannot execute.
        /// </summary>
        public override void OnBackPressed()
        {
            if (WizardVm.BackCommand.CanExecute(null))
            {
                WizardVm.BackCommand.Execute(null);
            }
        }

        #endregion

        #region  Other methods



        #region ViewPager

        /// <summary>
        /// Swiping the first pager to position 2 sets CurrentArrayIndexFirst to 2, runs
        /// MoveNextCommand(true) and checks button 1002. If CanExecute(true) is false, the pager
        /// still shows the new page, but the index and indicator stay where they were.
        /// </summary>
        private void PageSelectedFirst(object obj, ViewPager.PageSelectedEventArgs args)
        {
            if (WizardVm.MoveNextCommand.CanExecute(true))
            {
                WizardVm.CurrentArrayIndexFirst = args.Position;
                WizardVm.MoveNextCommand?.Execute(true);
                // Checks the button only when it differs from the one already checked.
                if (PageIndicatorRadioGroupFirst.CheckedRadioButtonId != ParamEditArrayButtonIdBaseFirst + args.Position)
                {
                    PageIndicatorRadioGroupFirst.Check(ParamEditArrayButtonIdBaseFirst + args.Position);
                }
            }
        }

        /// <summary>
        /// Unlike the first handler, this one has no CanExecute check, so the index and indicator
        /// always follow the swipe.
        /// </summary>
        private void PageSelectedSecond(object obj, ViewPager.PageSelectedEventArgs args)
        {
            WizardVm.CurrentArrayIndexSecond = args.Position;
            WizardVm.MoveNextCommand?.Execute(false);
            if (PageIndicatorRadioGroupSecond.CheckedRadioButtonId != ParamEditArrayButtonIdBaseSecond + args.Position)
            {
                PageIndicatorRadioGroupSecond.Check(ParamEditArrayButtonIdBaseSecond + args.Position);
            }
        }

        /// <summary>
        /// Rebuilds the group with one button per page, using IDs from the base for the chosen
        /// parameter; a null group is ignored. The tiny scale and negative margins pack the
        /// shrunken round drawables close together.
        /// </summary>
        private void CreateRadioButtons(int amount, RadioGroup group, bool isFirstParameter = true)
        {
            if (group is null)
            {
                return;
            }
            group.RemoveAllViews();
            // A single LayoutParams instance is shared by every button in the group.
            var layoutParams = new RadioGroup.LayoutParams(LinearLayout.LayoutParams.WrapContent,
                LinearLayout.LayoutParams.WrapContent)
            {
                LeftMargin = DimensionConverter.DpToPixel(-16, this),
                RightMargin = DimensionConverter.DpToPixel(-16, this),
                TopMargin = DimensionConverter.DpToPixel(-12, this),
                BottomMargin = DimensionConverter.DpToPixel(-12, this)
            };
            for (int i = 0; i < amount; i++)
            {
                var button = new RadioButton(this)
                {
                    Id = isFirstParameter ? ParamEditArrayButtonIdBaseFirst + i : ParamEditArrayButtonIdBaseSecond + i,
                    ScaleX = 0.2f,
                    ScaleY = 0.2f,
                    LayoutParameters = layoutParams
                };
                button.SetButtonDrawable(Resource.Drawable.round_orange);
                group.AddView(button);
            }
            // Clearing first ensures the Check call below leaves exactly page 0 selected, matching
            // the pager's SetCurrentItem(0).
            group.ClearCheck();
            group.Check(isFirstParameter ? ParamEditArrayButtonIdBaseFirst : ParamEditArrayButtonIdBaseSecond);
        }

        #endregion

        #region UserInput

        /// <summary>
        /// Returns without effect once the activity is finishing, so late callers cannot touch
        /// views being torn down.
        /// </summary>
        public void ShowCancelAndConfirmButtons(bool showCancelAndConfirmButtons)
        {
            if (IsFinishing)
            {
                return;
            }
            ButtonLayout.Visibility = BooleanToVisibilityConverter.Convert(showCancelAndConfirmButtons);
        }

        /// <summary>
        /// Passes the fragment to the adapter of the first or second pager, chosen by the flag, and
        /// returns that adapter's GetItemPosition result unchanged.
        /// </summary>
        public int GetFragmentIndex(WlcpFragment fragment, bool isFirstParam = true)
        {
            if(isFirstParam)
            {
                return ((WlcpFragmentAdapter)ArrayViewPagerFirst.Adapter).GetItemPosition(fragment);
            }
            else
            {
                return ((WlcpFragmentAdapter)ArrayViewPagerSecond.Adapter).GetItemPosition(fragment);
            }
        }

        #endregion

        #endregion      
    }
}
