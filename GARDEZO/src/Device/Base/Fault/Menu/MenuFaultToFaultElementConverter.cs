/*
 * Presents a fault menu as a fault element whose children are its visible menu items, each wrapped
 * in MenuFaultItemToFaultElementConverter. Children that are not menu items are skipped. The
 * visible list is built on first use and then kept, so items changing visibility afterwards are
 * not picked up.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Device.Base.Fault.Menu
{
	public class MenuFaultToFaultElementConverter : FaultElementConverterBase
	{
		private readonly IMenu _fault;

		private IList<IMenuItem> _visibleFaults;
		private readonly Dictionary<int, IFaultElement> _children = new Dictionary<int, IFaultElement>();

		public MenuFaultToFaultElementConverter(IMenu fault)
			: base(null, null)
		{
			_fault = fault;
		}

		/// <summary>
		/// Wrappers fetched by index are cached per position, whereas the name indexer creates a
		/// fresh wrapper on every call; an index outside the visible list throws
		/// ArgumentOutOfRangeException from the list.
		/// </summary>
		public override IFaultElement this[int index]
		{
			get
			{
				if (_children.ContainsKey(index))
				{
					return _children[index];
				}

				_children[index] = new MenuFaultItemToFaultElementConverter(VisibleFaults()[index]);

				return _children[index];
			}
		}

		public override IFaultElement this[string name]
		{
			get
			{
				IMenuItem item = GetFault(name);

				if (item != null)
				{
					return new MenuFaultItemToFaultElementConverter(item);
				}

				throw new ArgumentException(string.Format("Element {0} not found!", name));
			}
		}

		public override int Count
		{
			get { return VisibleFaults().Count; }
		}

		public override string Name
		{
			get { return _fault.Text; }
		}

		public override bool Contains(string name)
		{
			return GetFault(name) != null;
		}

		private IMenuItem GetFault(string name)
		{
			foreach (IMenuItem item in VisibleFaults())
			{
				// Matching is exact and case-sensitive, and when texts repeat the first visible
				// item wins.
				if (item.Text.Equals(name))
				{
					return item;
				}
			}
			return null;
		}

		private IList<IMenuItem> VisibleFaults()
		{
			if (_visibleFaults != null)
			{
				return _visibleFaults;
			}

			_visibleFaults = new List<IMenuItem>();

			foreach (IMenuElement menuElement in _fault.Children)
			{
				var faultItem = menuElement as IMenuItem;
				if (faultItem != null && faultItem.IsVisible)
				{
					_visibleFaults.Add(faultItem);
				}
			}

			return _visibleFaults;
		}
	}
}
