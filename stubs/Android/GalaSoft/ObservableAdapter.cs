// Stands in for ObservableAdapter<T> of MvvmLight (GalaSoft.MvvmLight.Platform for monoandroid).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Android.Views;
using Android.Widget;

namespace GalaSoft.MvvmLight.Helpers
{
    /// <summary>A list adapter over DataSource; a DataSource that raises CollectionChanged refreshes the list.</summary>
    public class ObservableAdapter<T> : BaseAdapter<T>
    {
        private IList<T> _dataSource;

        public IList<T> DataSource
        {
            get => _dataSource;
            set
            {
                if (_dataSource is INotifyCollectionChanged old)
                    old.CollectionChanged -= OnCollectionChanged;
                _dataSource = value;
                if (_dataSource is INotifyCollectionChanged observable)
                    observable.CollectionChanged += OnCollectionChanged;
                NotifyDataSetChanged();
            }
        }

        /// <summary>Makes (or fills the recycled) view of an item: position, item, recycled view.</summary>
        public Func<int, T, View, View> GetTemplateDelegate { get; set; }

        public override int Count => _dataSource?.Count ?? 0;

        public override T this[int position] => _dataSource == null ? default(T) : _dataSource[position];

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (GetTemplateDelegate == null)
                return convertView;
            return GetTemplateDelegate(position, _dataSource[position], convertView);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }
}
