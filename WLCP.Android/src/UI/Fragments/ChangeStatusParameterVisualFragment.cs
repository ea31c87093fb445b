/*
 * Shows the three graph-style choices as a two-column grid and reports a tap as a GraphStyle
 * through VisualSelected. The three-entry model gives the grid its three positions. The tapped
 * position is cast straight to GraphStyle, so position n becomes the style with value n, which the
 * dialog uses as an index into its preview drawables.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using WLCP.Android.Adapter.Views;
using WLCP.Android.Util;
using WLCP.Core;
using WLCP.Core.Platform_features;

namespace WLCP.Android.UI.Fragments
{
    public class ChangeStatusParameterVisualFragment : Fragment
    {
        RecyclerView _parameterVisualRecyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ParameterChangeVisual, container, false);
            _parameterVisualRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.parameter_change_visual_list);
            GridLayoutManager layoutManager = new GridLayoutManager(Activity, 2);
            var model = new List<string>
            {
                "first", "second", "third"
            };

            ParameterChangeGridAdapter adapter = new ParameterChangeGridAdapter(Activity, model);
            adapter.ItemClick += ItemClicked;
            _parameterVisualRecyclerView.SetAdapter(adapter);
            _parameterVisualRecyclerView.SetLayoutManager(layoutManager);
            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Detaching the adapter releases the grid's reference to it and its views when the
            // fragment is destroyed.
            _parameterVisualRecyclerView.SetAdapter(null);
        }
        

        private void ItemClicked(object sender, int position)
        {
            // Scrolls the tapped item into view before the event is raised.
            _parameterVisualRecyclerView.GetLayoutManager().ScrollToPosition(position);
            VisualSelected?.Invoke(this, (GraphStyle)position);
        }

        public event EventHandler<GraphStyle> VisualSelected;
    }
}
