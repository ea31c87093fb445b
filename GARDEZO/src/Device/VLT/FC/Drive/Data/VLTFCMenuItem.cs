/*
 * Immutable menu item built from FC parameter metadata and a current value that has already been
 * read. Limits and default are wrapped from their metadata strings as VLTFCVariableValue.
 * GetFormattedValue formats whichever of the four values is requested using Format, which is the
 * conversion index except for data type 10.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.Data;
using GARDEZO.Core.Transport.FC.DataModel;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Device.VLT.FC.Variable;

namespace GARDEZO.Device.VLT.FC.Drive.Data
{
	public class VLTFCMenuItem : IMenuItem
	{
		/// <summary>
		/// Items of this data type get Format "." while ConversionIndex keeps the metadata value.
		/// </summary>
		private const ushort TimeDateDataType = 10;

		public IReference Reference { get; }
		public bool IsMenu { get; }
		public string MenuIndex { get; }
		public bool IsVisible { get; }
		public string Text { get; }
		public string HelpText { get; }
		public Attributes Attributes { get; }
		public MenuItemType Type { get; }
		public MenuItemValueType ValueType { get; }
		public IVariableValue Min { get; }
		public IVariableValue Max { get; }
		public IVariableValue Value { get; }
		public IVariableValue Default { get; }
		public ushort DataType { get; }
		public string Unit { get; }
		public string Identifier { get; }
		public string ConversionIndex { get; }

		public IList<IConversionPair> GetChoiceList(int arrayIndex = 0)
		{
			// Returns a new empty list for any array index.
			return new List<IConversionPair>();
		}

		public string Format { get; }
		public byte NumberOfDecimals { get; }
		
		public string GetFormattedValue(MenuItemProperty value)
		{
			switch (value)
			{
				case MenuItemProperty.Default:
					return Default.GetFormattedValue(Format);
				case MenuItemProperty.Max:
					return Max.GetFormattedValue(Format);
				case MenuItemProperty.Min:
					return Min.GetFormattedValue(Format);
				case MenuItemProperty.Value:
					return Value.GetFormattedValue(Format);
				default:
					// Any property other than the four values throws ArgumentException.
					throw new ArgumentException();
			}
		}

		public VLTFCMenuItem(IReference reference, IFCMenuItem menuItem, IVariableValue currentValue, List<VLTFCConversionPair> choises)
		{
			Reference = reference;
			IsMenu = false;
			MenuIndex = menuItem.MenuIndex;
			IsVisible = true;
			Text = menuItem.Text;
			HelpText = menuItem.HelpText;
			Attributes = Attributes.None;
			Type = menuItem.IsReadOnly ? MenuItemType.ReadOnlyParameter : MenuItemType.Parameter;
			// Only types that FcTypeConverter reports as strings become String; every other type
			// is Numeric.
			ValueType = FcTypeConverter.IsStringType((ushort)menuItem.DataType) ? MenuItemValueType.String : MenuItemValueType.Numeric;
			Min = new VLTFCVariableValue { ValueAsString = menuItem.LowerLimit };
			Max = new VLTFCVariableValue { ValueAsString = menuItem.UpperLimit };
			Default = new VLTFCVariableValue { ValueAsString = menuItem.Default };
			Value = currentValue;
			DataType = (ushort)menuItem.DataType;
			Unit = menuItem.Unit;
			Identifier = menuItem.MenuIndex;
			if (DataType == TimeDateDataType)
			{
				Format = ".";
			}
			else
			{
				Format = menuItem.ConversionIndex;
			}
			// Always 0 for these items.
			NumberOfDecimals = 0;
			ConversionIndex = menuItem.ConversionIndex;
		}
	}
}
