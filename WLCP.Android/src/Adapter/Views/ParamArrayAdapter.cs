/*
 * Binds a list of ParameterAccessor items to list rows, each row showing the item's Name and
 * Value, and reuses row views the list hands back.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using WLCP.Common.Source.ViewModels.interfaces;

namespace WLCP.Android.Adapter.Views
{
    public class ParamArrayAdapter : ArrayAdapter<ParameterAccessor>
    {
        private readonly Context _context;
        private int _resource;
        private readonly IList<ParameterAccessor> _items;

        /// <summary>
        /// This constructor leaves _items unset, and GetView reads rows only from _items, which the
        /// other constructor fills.
        /// </summary>
        public ParamArrayAdapter(Context context, int resourceId) : base(context, resourceId)
        {
            _context = context;
            _resource = resourceId;
        }

        public ParamArrayAdapter(Context context, int resourceId, IList<ParameterAccessor> objects) : base(context, resourceId, objects)
        {
            _context = context;
            _resource = resourceId;
            _items = objects;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A recycled convertView is reused as it is. Otherwise list_item_status is inflated,
            // whatever resourceId was passed to the constructor.
            var view = convertView ?? LayoutInflater.From(_context).Inflate(Resource.Layout.list_item_status, null);
            var item = _items[position];

            // Null items and missing text views are skipped, so a recycled row keeps whatever text
            // it showed before.
            if (item != null)
            {
                var nameTxtView = view.FindViewById<TextView>(Resource.Id.param_name_textView);
                var valueTxtView = view.FindViewById<TextView>(Resource.Id.param_value_textView);

                if (nameTxtView != null)
                    nameTxtView.Text = item.Name;
                if (valueTxtView != null)
                    valueTxtView.Text = item.Value;
            }

            return view;
        }
    }
}
