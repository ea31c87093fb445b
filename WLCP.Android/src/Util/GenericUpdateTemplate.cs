/*
 * Builds or recycles list item views from one layout resource for adapters of any item type, using
 * the view holder pattern. On first use a view is inflated, its child views are looked up once by
 * fixed ids and kept in a holder stored in the view's Tag; recycled views get that holder back
 * from the Tag. Each call then sets the index text and activated state and hands the item and
 * holder to the caller's update callback, which fills in the rest.
 */
using System;
using Android.Content;
using Android.Content.Res;
using Android.Views;
using Android.Widget;
using WLCP.Common.Source.ViewModels;

namespace WLCP.Android.Util
{
    public class GenericUpdateTemplate<T>
    {
        private readonly int _resourceId;
        private readonly Context _context;
        private SideMenuViewModel _sideMenuVm;
        /// <summary>
        /// Resolved from the locator on first access and cached; it is only read when a side menu
        /// item is shown.
        /// </summary>
        private SideMenuViewModel SideMenuVm => _sideMenuVm ?? (_sideMenuVm = ViewModelLocator.Current.SideMenu);
        
        private readonly Action<T, ViewHolder> _updateTemplate;

        public GenericUpdateTemplate(Action<T, ViewHolder> updateTemplate, int resourceId, Context context)
        {
            _updateTemplate = updateTemplate;
            _resourceId = resourceId;
            _context = context;
        }
            
        public View UpdateTemplate(int position, T item, View convertView)
        {
            ViewHolder viewHolder;
            var inflater = LayoutInflater.From(_context);

            if (convertView == null)
            {
                try
                {
                    convertView = inflater.Inflate(_resourceId, null);
                }
                catch (Resources.NotFoundException)
                {
                    // A missing layout resource makes the method return null instead of a view.
                    return null;
                }
                // Any id the layout doesn't contain leaves that field null, so the callback must
                // check the fields it uses.
                viewHolder = new ViewHolder
                {
                    Index = (TextView) convertView.FindViewById(Resource.Id.item_index),
                    Identifier = (TextView) convertView.FindViewById(Resource.Id.item_identifier),
                    Type = (TextView) convertView.FindViewById(Resource.Id.item_type),
                    Name = (TextView) convertView.FindViewById(Resource.Id.item_name),
                    Value = (TextView) convertView.FindViewById(Resource.Id.item_value),
                    Description = (TextView) convertView.FindViewById(Resource.Id.item_description),
                    Image = (ImageView) convertView.FindViewById(Resource.Id.item_image),
                    ItemLayout = (LinearLayout)convertView.FindViewById(Resource.Id.item_layout),
                    ListItemDivider = convertView.FindViewById<View>(Resource.Id.list_item_divider),
                    ListView = (ListView)convertView.FindViewById<View>(Resource.Id.report_settings_lv),
                    Position = position
                };

                convertView.Tag = viewHolder;
            }
            else
            {
                viewHolder = (ViewHolder) convertView.Tag;
            }

            // In case the template does not provide index field, it will be null
            if (viewHolder.Index != null)
            {
                // Shown one-based: position 0 displays "1".
                viewHolder.Index.Text = (position + 1).ToString();
            }
            
            // Only an item whose exact type is SideMenuItemViewModel at the selected index is
            // highlighted; the else branch clears the flag because a recycled view keeps its
            // earlier state.
            if (item.GetType() == typeof(SideMenuItemViewModel) && position == SideMenuVm.SelectedItemIndex && viewHolder.ItemLayout != null)
            {
                viewHolder.ItemLayout.Activated = true;
            }
            else if (viewHolder.ItemLayout != null)
            {
                viewHolder.ItemLayout.Activated = false;
            }
            
            // Runs last, so the callback can override the index text and activation set above; a
            // null callback is skipped.
            _updateTemplate?.Invoke(item, viewHolder);

            return convertView;
        }

        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in View.Tag.
        /// </summary>
        public class ViewHolder : Java.Lang.Object
        {
            public TextView Index;
            public TextView Identifier;
            public TextView Type;
            public TextView Name;
            public TextView Value;
            public TextView Description;
            public ImageView Image;
            public LinearLayout ItemLayout;
            public View ListItemDivider;
            public ListView ListView;
            public int Position;
        }
    }
}
