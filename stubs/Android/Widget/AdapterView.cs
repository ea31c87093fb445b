// Stands in for Android.Widget.AdapterView, ListView, Spinner, ChoiceMode and the adapter interfaces of Mono.Android.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Widget
{
    /// <summary>Supplies the item views of a list or spinner.</summary>
    public interface IAdapter
    {
        int Count { get; }

        Java.Lang.Object GetItem(int position);

        long GetItemId(int position);

        View GetView(int position, View convertView, ViewGroup parent);
    }

    /// <summary>An adapter for a ListView.</summary>
    public interface IListAdapter : IAdapter
    {
    }

    /// <summary>An adapter for a Spinner.</summary>
    public interface ISpinnerAdapter : IAdapter
    {
    }

    /// <summary>A view whose children come from an adapter.</summary>
    public abstract class AdapterView : ViewGroup
    {
        private IAdapter _adapter;

        protected AdapterView(Context context) : base(context)
        {
        }

        /// <summary>The adapter; the view refills itself when the adapter's data change.</summary>
        internal IAdapter RawAdapter
        {
            get => _adapter;
            set
            {
                if (_adapter is BaseAdapter oldAdapter)
                    oldAdapter.DataSetChanged -= OnDataSetChanged;
                _adapter = value;
                if (_adapter is BaseAdapter newAdapter)
                    newAdapter.DataSetChanged += OnDataSetChanged;
                OnAdapterChanged();
                RequestLayoutPass();
            }
        }

        internal virtual void OnAdapterChanged()
        {
        }

        private void OnDataSetChanged(object sender, EventArgs e) => RequestLayoutPass();

        /// <summary>Asks the adapter for the view of each item, handing back the old views to reuse.</summary>
        internal void FillFromAdapter(int first, int count)
        {
            var old = new List<View>(Children);
            RemoveAllViews();
            for (var i = 0; i < count; i++)
            {
                var position = first + i;
                var convertView = i < old.Count ? old[i] : null;
                var view = _adapter.GetView(position, convertView, this);
                if (view == null)
                    throw new InvalidOperationException("The adapter's GetView returned null for position " + position);
                if (view.Parent is ViewGroup parent)
                    parent.RemoveView(view);
                AddView(view);
            }
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public event EventHandler<ItemSelectedEventArgs> ItemSelected;

        internal bool RaiseItemClick(int position)
        {
            if (ItemClick == null)
                return false;
            ItemClick(this, new ItemClickEventArgs(this, GetChildAt(position), position, _adapter?.GetItemId(position) ?? position));
            return true;
        }

        internal void RaiseItemSelected(int position)
        {
            ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, GetChildAt(0), position, _adapter?.GetItemId(position) ?? position));
        }

        /// <summary>Arguments of ItemClick.</summary>
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }

        /// <summary>Arguments of ItemSelected.</summary>
        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }

            public View View { get; }

            public int Position { get; }

            public long Id { get; }
        }
    }

    /// <summary>How many list items can be checked.</summary>
    public enum ChoiceMode
    {
        None = 0,
        Single = 1,
        Multiple = 2
    }

    /// <summary>A vertical list with one view per adapter item.</summary>
    public class ListView : AdapterView
    {
        private readonly HashSet<int> _checked = new HashSet<int>();

        public ListView(Context context) : base(context)
        {
        }

        public IListAdapter Adapter
        {
            get => (IListAdapter)RawAdapter;
            set => RawAdapter = value;
        }

        public ChoiceMode ChoiceMode { get; set; }

        /// <summary>The first item the list was scrolled to.</summary>
        internal int SelectedPosition { get; private set; }

        public void SetItemChecked(int position, bool value)
        {
            // In choice mode None this stub still records the check state, unlike Android's
            // ListView, which ignores SetItemChecked in that mode.
            if (ChoiceMode == ChoiceMode.Single && value)
                _checked.Clear();
            if (value)
                _checked.Add(position);
            else
                _checked.Remove(position);
        }

        public bool IsItemChecked(int position) => _checked.Contains(position);

        /// <summary>
        /// Only records the position; Android's ListView also scrolls the list to it.
        /// </summary>
        public void SetSelection(int position) => SelectedPosition = position;

        internal override void OnLayoutPass()
        {
            // Asks the adapter for a view for every item, unlike Android's ListView, which only
            // creates views for the rows that fit on screen.
            FillFromAdapter(0, RawAdapter?.Count ?? 0);
        }

        /// <summary>The user taps the item: its check state follows the choice mode, then ItemClick is raised.</summary>
        internal bool PerformItemClick(int position)
        {
            if (ChoiceMode == ChoiceMode.Single)
                SetItemChecked(position, true);
            else if (ChoiceMode == ChoiceMode.Multiple)
                SetItemChecked(position, !IsItemChecked(position));
            return RaiseItemClick(position);
        }
    }

    /// <summary>A drop-down that shows its selected item; ItemSelected follows each change of selection.</summary>
    public class Spinner : AdapterView
    {
        private int _selected = -1;
        private int _notified = -1;

        public Spinner(Context context) : base(context)
        {
        }

        public ISpinnerAdapter Adapter
        {
            get => (ISpinnerAdapter)RawAdapter;
            set => RawAdapter = value;
        }

        public int SelectedItemPosition => _selected;

        /// <summary>ItemSelected follows on the next layout pass, as on Android.</summary>
        public void SetSelection(int position)
        {
            _selected = position;
            RequestLayoutPass();
        }

        internal override void OnAdapterChanged()
        {
            _notified = -1;
            _selected = RawAdapter != null && RawAdapter.Count > 0 ? 0 : -1;
        }

        internal override void OnLayoutPass()
        {
            var count = RawAdapter?.Count ?? 0;
            if (_selected >= count)
                _selected = count - 1;
            if (_selected < 0 && count > 0)
                _selected = 0;
            if (_selected < 0)
            {
                RemoveAllViews();
                return;
            }
            FillFromAdapter(_selected, 1);
            if (_selected != _notified)
            {
                _notified = _selected;
                RaiseItemSelected(_selected);
            }
        }
    }
}
