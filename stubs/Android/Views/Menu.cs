// Stands in for Android.Views.IMenu and IMenuItem of Mono.Android; a menu is read from the app's Resources/menu XML.
using System.Collections.Generic;
using System.Linq;
using Android.Host;

namespace Android.Views
{
    /// <summary>A menu's items.</summary>
    public interface IMenu
    {
        IMenuItem GetItem(int index);

        int Size();
    }

    /// <summary>One menu entry.</summary>
    public interface IMenuItem
    {
        int ItemId { get; }

        bool IsChecked { get; }

        IMenuItem SetChecked(bool isChecked);
    }

    /// <summary>A menu inflated from Resources/menu/NAME.xml.</summary>
    internal sealed class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public IMenuItem GetItem(int index) => Items[index];

        public int Size() => Items.Count;

        /// <summary>Adds the items of the named menu resource; a missing one fails as on a phone.</summary>
        internal void Inflate(string name)
        {
            var id = ResourceTable.IdOf("menu", name) ?? throw new Content.Res.Resources.NotFoundException("menu/" + name);
            var document = ResourceTable.LoadXml("menu", id) ?? throw new Content.Res.Resources.NotFoundException("menu/" + name + " has no file");
            foreach (var item in document.Descendants().Where(e => e.Name.LocalName == "item"))
            {
                var itemId = item.Attribute(ResourceTable.AndroidNs + "id")?.Value;
                Items.Add(new MenuItem(this)
                {
                    ItemId = itemId == null ? View.NoId : LayoutInflater.IdOf(itemId),
                    Title = item.Attribute(ResourceTable.AndroidNs + "title")?.Value
                });
            }
            if (Items.Count > 0)
                Items[0].IsChecked = true;
        }
    }

    /// <summary>An item of a Menu; checking one unchecks the others.</summary>
    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        private readonly Menu _menu;

        internal MenuItem(Menu menu)
        {
            _menu = menu;
        }

        public int ItemId { get; internal set; }

        internal string Title { get; set; }

        public bool IsChecked { get; internal set; }

        public IMenuItem SetChecked(bool isChecked)
        {
            if (isChecked)
            {
                foreach (var item in _menu.Items)
                    item.IsChecked = false;
            }
            IsChecked = isChecked;
            return this;
        }
    }
}
