/*
 * Shows the status view model's parameter values as a single-choice list and reports the tapped
 * row's position through ItemSelected. OnCreateView builds an MvvmLight adapter over
 * ParamaParameterValueViewModels that draws each row with ParameterListViewTemplate. A click both
 * marks the row checked and raises the event.
 */
using System;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using GalaSoft.MvvmLight.Helpers;
using WLCP.Android.Util;
using WLCP.Common.Resources;
using WLCP.Common.Source.ViewModels;

namespace WLCP.Android.UI.Fragments
{
    public class ChangeStatusParameterContentFragment : Fragment
    {
        /// <summary>
        /// Read through the locator on every access, so the list binds to whatever Status instance
        /// the locator holds when the view is created.
        /// </summary>
        private static StatusViewModel StatusVm
            => ViewModelLocator.Current.Status;

        ListView _list;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ParameterChangeContent, container, false);
            _list = view.FindViewById<ListView>(Resource.Id.parameterList);
            _list.Adapter = StatusVm.ParamaParameterValueViewModels.GetAdapter(ParameterListViewTemplate);
            _list.ItemClick += ListItemClicked;
            return view;
        }

        public event EventHandler<int> ItemSelected;
        private void ListItemClicked(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Checking the row keeps the chosen parameter highlighted. The position passed on is
            // the list index, which the dialog stores as its content selection.
            _list.SetItemChecked(e.Position, true);
            ItemSelected?.Invoke(this, e.Position);
        }

        /// <summary>
        /// Reuses convertView when the list recycles a row and finds its TextView through the
        /// holder kept in Tag, so FindViewById runs once per inflated row. A new row is inflated
        /// with no parent.
        /// </summary>
        View ParameterListViewTemplate(int position, WLCP.Common.Source.ViewModels.ParameterValueViewModel param, View convertView)
        {
            ParameterChangeContentViewHolder holder;
            View row = convertView;
            if (row == null)
            {
                holder = new ParameterChangeContentViewHolder();
                row = Activity.LayoutInflater.Inflate(Resource.Layout.ParameterValue, null);
                holder.Name = row.FindViewById<TextView>(Resource.Id.parameter_name);

                row.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as ParameterChangeContentViewHolder;
            }

            if (holder == null)
                return row;

            holder.Name.Text = param.Name;

            return row;
        }

        public class ParameterChangeContentViewHolder : Java.Lang.Object
        {
            public TextView Name;
        }
    }
}
