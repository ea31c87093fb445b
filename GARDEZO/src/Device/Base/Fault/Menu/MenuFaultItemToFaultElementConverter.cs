/*
 * Presents one menu item as a fault element with exactly three children, Text, Value and Unit,
 * reachable by index 0 to 2 or by name. Each child wraps a string taken from the item the first
 * time it is requested and is then kept in a field, so later changes to the item are not
 * reflected.
 */
using System;
using GARDEZO.Core.Common.Fault;
using GARDEZO.Core.Drive.Data;

namespace GARDEZO.Device.Base.Fault.Menu
{
	public class MenuFaultItemToFaultElementConverter : FaultElementConverterBase
	{
		#region Constant

		private const string TextText = "Text";
		private const string ValueText = "Value";
		private const string UnitText = "Unit";

		#endregion

		private readonly IMenuItem _item;

		public MenuFaultItemToFaultElementConverter(IMenuItem item)
			: base(null, null)
		{
			_item = item;
		}

		/// <summary>
		/// Maps positions onto names so both indexers share one cache; any index other than 0, 1 or
		/// 2, including negatives, throws IndexOutOfRangeException.
		/// </summary>
		public override IFaultElement this[int index]
		{
			get
			{
				switch (index)
				{
					case 0:
						return this[TextText];
					case 1:
						return this[ValueText];
					case 2:
						return this[UnitText];

					default:
						throw new IndexOutOfRangeException();
				}
			}
		}

		public override IFaultElement this[string name]
		{
			get
			{
				switch (name)
				{
					case TextText:
						return _text ?? (_text = new ValueToFaultElementConveter(TextText, _item.Text));

					case ValueText:
						// The value is taken through the item's formatting call, not as a raw
						// value.
						return _value ?? (_value = new ValueToFaultElementConveter(ValueText, _item.GetFormattedValue(MenuItemProperty.Value)));

					case UnitText:
						return _unit ?? (_unit = new ValueToFaultElementConveter(UnitText, _item.Unit));

					default:
						throw new ArgumentOutOfRangeException(string.Format("Element {0} not found!", name));
				}
			}
		}

		public override int Count
		{
			get { return 3; }
		}

		public override string Name
		{
			get { return this[TextText].Value; }
		}

		public override string Value
		{
			get
			{
				return this[ValueText].Value;
			}
		}

		public override bool Contains(string name)
		{
			if (name == TextText || name == ValueText || name == UnitText)
			{
				return true;
			}

			return false;
		}

		private ValueToFaultElementConveter _text;
		private ValueToFaultElementConveter _value;
		private ValueToFaultElementConveter _unit;
	}
}
