/*
 * Dialog that lets the user pick a parameter and, for visual tiles, a graph style, then reports
 * both through ConfirmWasClicked. OnCreateView inflates the layout, reads the isVisual argument
 * and raises DialogCreated. InitDialog must run after that, because it looks up views in the
 * inflated layout and builds the one or two pager pages with their tabs. The child fragments push
 * choices back through RowClicked and VisualItemSelected. Those write the shared selection fields,
 * which ConfirmClicked packs into the event args before dismissing.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using Java.Lang;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Util;
using WLCP.Common.Resources;
using WLCP.Core;
using WLCP.Core.Platform_features;
using PagerAdapter = Android.Support.V4.View.PagerAdapter;

namespace WLCP.Android.UI.Fragments
{
    public class ChangeStatusParameterValueDialogFragment : DialogFragment
    {
        /// <summary>
        /// List position from the content page; -1 means no row was chosen.
        /// </summary>
        private int _selectedContentIndex;
        private bool _isVisualTile;
        /// <summary>
        /// Chosen graph style. Its int value also indexes IconDrawables, so the drawable order must
        /// match the GraphStyle values the visual page produces from grid positions 0 to 2.
        /// </summary>
        private GraphStyle _selectedVisualIndex;
        List<int> IconDrawables { get; } = new List<int>{Resource.Drawable.large_curve_chart,
            Resource.Drawable.large_step_chart, Resource.Drawable.large_bar_chart };


        private ImageView _parameterVisualPreview;
        private View _view;
        private ViewPager _pager;
        private Button _confirmButton;
        private Button _cancelButton;

        public Button ConfirmButton
        {
            // Found lazily in _view, so it can only be read after OnCreateView has inflated the
            // layout.
            get { return _confirmButton ?? (_confirmButton = _view.FindViewById<Button>(Resource.Id.change_status_parameter_dialog_confirm)); }
        }
        public Button CancelButton
        {
            get { return _cancelButton ?? (_cancelButton = _view.FindViewById<Button>(Resource.Id.change_status_parameter_dialog_cancel)); }
        }

        static string VisualTitle
            => AppResources.ChangeStatusParameterDialog_VisualTitle;
        static string ContentTitle
            => AppResources.ChangeStatusParameterDialog_ContentTitle;

        /// <summary>
        /// Handlers are attached here; OnStart can run more than once, so the Click handlers are
        /// removed before they are added again.
        /// </summary>
        public override void OnStart()
        {
            base.OnStart();
            Dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            ConfirmButton.Text = AppResources.General_Confirm;
            CancelButton.Text = AppResources.General_Cancel;
            ConfirmButton.Click -= ConfirmClicked;
            CancelButton.Click -= CancelClicked;
            ConfirmButton.Click += ConfirmClicked;
            CancelButton.Click += CancelClicked;
        }

        

        private void CancelClicked(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void ConfirmClicked(object sender, EventArgs e)
        {
            var eventArgs = new StatusContentSelectionEventArgs(_selectedContentIndex, _selectedVisualIndex);
            // Listeners are invoked before Dismiss, so the dialog is still showing while they
            // handle the selection.
            ConfirmWasClicked?.Invoke(this, eventArgs);
            Dismiss();
        }

        public event EventHandler<StatusContentSelectionEventArgs> ConfirmWasClicked;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // A missing isVisual key reads as false, which gives the content-only layout.
            _isVisualTile = base.Arguments.GetBoolean("isVisual");
            _view = inflater.Inflate(Resource.Layout.ChangeStatusParameterDialog, null);
            // The title bar is removed before the view is returned, since a window feature has to
            // be requested before the window's content is set.
            Dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            DialogCreated?.Invoke(this, EventArgs.Empty);
            // The selection is reset to -1 and NotSelected whenever the view is created, after the
            // owner's preset, so confirming without choosing reports nothing selected.
            _selectedContentIndex = -1;
            _selectedVisualIndex = GraphStyle.NotSelected;
            return _view;
        }

        public void InitDialog()
        {           
            _parameterVisualPreview = _view.FindViewById<ImageView>(Resource.Id.change_status_parameter_dialog_visual_preview);

            // The content page always comes first, so tab 0 is always the parameter list.
            var contentFragment = new ChangeStatusParameterContentFragment();
            contentFragment.ItemSelected += RowClicked;
            Fragment[] fragments;
            ICharSequence[] titles;
            if (_isVisualTile)
            {
                var visualFragment = new ChangeStatusParameterVisualFragment();
                visualFragment.VisualSelected += VisualItemSelected;
                fragments = new Fragment[] { contentFragment, visualFragment };

                // Titles are converted to Java char sequences in the same order as the fragments,
                // so tab i is labelled with the title of page i.
                titles = global::Android.Runtime.CharSequence.ArrayFromStringArray(new string[] { ContentTitle, VisualTitle });
            }
            else
            {
                fragments = new Fragment[] { contentFragment };
                titles = global::Android.Runtime.CharSequence.ArrayFromStringArray(new string[] { ContentTitle });             
            }

            _pager = _view.FindViewById<ViewPager>(Resource.Id.change_status_parameter_dialog_content_pager);
            // ChildFragmentManager hosts the pages inside this dialog fragment, so they live and
            // are destroyed with it.
            _pager.Adapter = new ChangeStatusParameterPagerAdapter(
                ChildFragmentManager,
                fragments,
                titles);  

            var tabLayout = _view.FindViewById<TabLayout>(Resource.Id.change_status_parameter_dialog_tabs);
            if(_isVisualTile == false)
            {
                // With a single page there is nothing to switch between, so the indicator
                // underline is hidden by giving it zero height.
                tabLayout.SetSelectedTabIndicatorHeight(0);
            }
            tabLayout.SetupWithViewPager(_pager);
            // Selecting a tab scrolls the pager, with animation, to the matching page.
            tabLayout.TabSelected += TabSelected;
        }

        private void TabSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            _pager.SetCurrentItem(e.Tab.Position, true);
        }

        private void RowClicked(object sender, int pos)
        {
            _selectedContentIndex = pos;
        }

        /// <summary>
        /// Lets the owner preset a style. NotSelected is stored but skips the preview, since it has
        /// no drawable. Any other style needs InitDialog to have run so the preview ImageView
        /// exists. Example: a style whose int value is 1 shows IconDrawables[1], the step chart.
        /// </summary>
        public void SetSelectedGraphStyle(GraphStyle style)
        {
            _selectedVisualIndex = style;
            if(style == GraphStyle.NotSelected)
            {
                return;
            }
            _parameterVisualPreview.SetImageResource(IconDrawables[(int)style]);
        }

        /// <summary>
        /// Unlike SetSelectedGraphStyle there is no NotSelected check, because the visual page only
        /// raises styles cast from grid positions 0 to 2.
        /// </summary>
        private void VisualItemSelected(object sender, GraphStyle style)
        {
            _selectedVisualIndex = style;
            _parameterVisualPreview.SetImageResource(IconDrawables[(int)style]);
        }

        /// <summary>
        /// Raised from OnCreateView once the layout exists, which is the earliest point at which
        /// InitDialog can find its views.
        /// </summary>
        public event EventHandler DialogCreated;

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Clearing the event drops the references to its subscribers, so they are not kept
            // reachable through this fragment.
            ConfirmWasClicked = null;
        }
    }
}
