/*
 * Drives the grid of action buttons in the change-value window: each cell shows an icon and
 * reports taps by position. OnCreateViewHolder builds a holder wired to OnClick. The holder turns
 * a click into its current adapter position, and OnClick raises ItemClick with that position for
 * subscribers.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GARDEZO;
using WLCP.Common.Source.Infrastructure;
using WLCP.Common.Source.Services.Dialog;
using WLCP.Common.Source.Services.Navigation;
using WLCP.Common.Source.ViewModels.Common;

using WLCP.Common.Source.ViewModels.complexType;
using WLCP.Common.Source.ViewModels.interfaces;
using Xamarin.Essentials;
using Org.Apache.Http.Protocol;

namespace WLCP.Android.Adapter.Views
{
    public class ParameterChangeViewHolder : RecyclerView.ViewHolder
    {
        public ImageView Image { get; set; }

        public ParameterChangeViewHolder(View itemView, Action<int> listener)
            : base(itemView)
        {
            // AdapterPosition is read when the click happens, not when the holder is built, so the
            // reported index still matches the cell after it is rebound.
            itemView.Click += (s, e) => listener(AdapterPosition);
            Image = itemView.FindViewById<ImageView>(Resource.Id.param_change_item_imageView);
        }
    }

    public class ParameterChangeGridAdapter : RecyclerView.Adapter
    {
        private List<string> _items;
        private Context _context;
        public event EventHandler<int> ItemClick;
        //Icons for each button in the grid layout of "Change value" window
        private List<int> IconDrawables { get; } = new List<int> { Resource.Drawable.key_pad_icon, Resource.Drawable.add_bracket_icon, Resource.Drawable.plus_icon };

        public ParameterChangeGridAdapter(Context context, List<string> items)
        {
            _context = context;
            _items = items;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is ParameterChangeViewHolder gridviewHolder)
            {
                // The position indexes IconDrawables directly: 0 shows the key pad icon, 1 the
                // bracket icon and 2 the plus icon. The strings in _items are never displayed.
                gridviewHolder.Image.SetImageResource(IconDrawables[position]);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Inflated with attachToRoot false because RecyclerView attaches the item view itself.
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_param_change_grid, parent, false);
            return new ParameterChangeViewHolder(itemView, OnClick);
        }

        public void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }

        public override int ItemCount
        {
            // The number of cells comes from the item list, while each cell's icon comes from
            // IconDrawables at the same position.
            get { return _items.Count; }
        }
    }
}
