// Stands in for Android.Widget.BaseAdapter, BaseAdapter<T>, ArrayAdapter and ArrayAdapter<T> of Mono.Android.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    /// <summary>The base of list and spinner adapters; NotifyDataSetChanged makes their views refill.</summary>
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }

        public abstract Java.Lang.Object GetItem(int position);

        public abstract long GetItemId(int position);

        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);

        internal event EventHandler DataSetChanged;
    }

    /// <summary>An adapter over items of type T.</summary>
    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }

        public override Java.Lang.Object GetItem(int position)
        {
            object item = this[position];
            return item as Java.Lang.Object ?? (item is string text ? (Java.Lang.Object)text : null);
        }
    }

    /// <summary>An adapter over a list of objects, each shown as its text in the given layout's TextView.</summary>
    public class ArrayAdapter : BaseAdapter
    {
        private readonly int _resource;
        private readonly Context _context;

        public ArrayAdapter(Context context, int resource)
        {
            _context = context;
            _resource = resource;
            Items = new List<object>();
        }

        internal ArrayAdapter(Context context, int resource, List<object> items)
        {
            _context = context;
            _resource = resource;
            Items = items;
        }

        internal List<object> Items { get; }

        public Context Context => _context;

        public override int Count => Items.Count;

        public void Add(Java.Lang.Object item) => AddItem(item);

        internal void AddItem(object item)
        {
            Items.Add(item);
            NotifyDataSetChanged();
        }

        public override Java.Lang.Object GetItem(int position)
        {
            var item = Items[position];
            return item as Java.Lang.Object ?? (item == null ? null : (Java.Lang.Object)item.ToString());
        }

        public override long GetItemId(int position) => position;

        /// <summary>Inflates the layout (or reuses convertView) and puts the item's text in its TextView.</summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(_context).Inflate(_resource, parent, false);
            // When the inflated view is not itself a TextView, this stub searches it for the view
            // with id Text1. Android's ArrayAdapter, built with only a layout resource, casts the
            // whole view to TextView and throws otherwise.
            var text = view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1)
                       ?? throw new InvalidOperationException("ArrayAdapter requires the resource ID to be a TextView");
            // A null item sets null text here, whereas Android's ArrayAdapter calls toString on
            // the item and fails.
            text.Text = Items[position]?.ToString();
            return view;
        }
    }

    /// <summary>An ArrayAdapter over items of type T.</summary>
    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource) : base(context, resource)
        {
        }

        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, new List<object>(AsObjects(objects)))
        {
        }

        public void Add(T item) => AddItem(item);

        private static IEnumerable<object> AsObjects(IList<T> objects)
        {
            foreach (var item in objects)
                yield return item;
        }
    }
}
