using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable.Formatting;

namespace GARDEZO.Device.NXBase.Variable
{
	/// <summary>
	/// Variable value from variable definition.
	/// </summary>
	public class NXVariableValueWithDefinition : Base.Variable.VariableValue
	{
		private readonly IVariableValue _value;

		private readonly IVariableDefinition _variableDefinition;
		private readonly IVariableValueFormatterService _variableValueFormatterService;
		private readonly IReferenceFactory _referenceFactory;

		/// <summary>
		/// An explicitly supplied value takes precedence; otherwise the value embedded in the
		/// definition is used, so a definition must be given even when a value is passed.
		/// </summary>
		private IVariableValue Value => _value ?? _variableDefinition.Value;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="variableDefinition">Representation of variable definition in drive (binary).</param>
		/// <param name="variableValueFormatterService">Service to get formatter for variable value from string reference.</param>
		/// <param name="isLittleEndian">Indicates that variable value is like little endian.</param>
		/// <param name="referenceFactory">Service to generate references.</param>
		/// <param name="value">Is object located in given data.</param>
		public NXVariableValueWithDefinition(IVariableDefinition variableDefinition, IVariableValueFormatterService variableValueFormatterService, bool isLittleEndian, IReferenceFactory referenceFactory, IVariableValue value = null)
			: base(variableDefinition.Value.DataType, isLittleEndian)
		{
			// May be null; every member that reads Value then falls back to the definition's own
			// value.
			_value = value;
			_variableDefinition = variableDefinition;
			_variableValueFormatterService = variableValueFormatterService;
			_referenceFactory = referenceFactory;
		}

		/// <summary>
		/// Gets value of sub node on index.
		/// </summary>
		/// <param name="index">Position of sub node.</param>
		/// <returns>Sub node on appropriate position.</returns>
		public override IVariableValue this[int index] => Value[index];

		/// <summary>
		/// Gets value of sub node with name.
		/// </summary>
		/// <param name="name">Name of sub node.</param>
		/// <returns>Sub node with given name.</returns>
		public override IVariableValue this[string name] => Value[name];

		/// <summary>
		/// Gets variable value as binary.
		/// </summary>
		public override byte[] ValueAsBinary => Value.ValueAsBinary;

		/// <summary>
		/// Gets amount of sub nodes.
		/// </summary>
		public override int Count => Value.Count;

		/// <summary>
		/// Indicates whether does variable value have sub node with specified name.
		/// </summary>
		public override bool Contains(string name)
		{
			return Value.Contains(name);
		}

		/// <summary>
		/// Gets variable value as object.
		/// </summary>
		public override object UnformattedValue
		{
			get => Value.UnformattedValue;
			set => Value.UnformattedValue = value;
		}

		/// <summary>
		/// Gets variable value formatted as string.
		/// </summary>
		/// <param name="formatter">Formatter.</param>
		public override string GetFormattedValue(string formatter = null)
		{
			// Without an explicit formatter the one derived from the definition is used, which may
			// itself be null when FormatType is 2 or unknown.
			return base.GetFormattedValue(formatter ?? DefaultFormatter);
		}

		/// <summary>
		/// Gets variable unformatted value as string.
		/// </summary>
		public override string ValueAsString
		{
			get => Value.ValueAsString;
			set => Value.ValueAsString = value;
		}

		/// <summary>
		/// Gets variable unformatted value as double.
		/// </summary>
		public override double ValueAsDouble
		{
			get => GetValueAsDouble();
			set => SetValueAsDouble(value);
		}

		/// <summary>
		/// Returns default formatter for variable.
		/// </summary>
		public override string DefaultFormatter => GetFormatter();

		private string GetFormatter()
		{
			// Null only if the base constructor did not already dereference the definition, so
			// this guard rarely applies.
			if (_variableDefinition == null)
			{
				return null;
			}

			string formatter = null;

			switch (_variableDefinition.VarDefinition.FormatType)
			{
				// FormatType 0 keeps the format number itself as the formatter text, e.g. Format 2
				// gives "2".
				case 0:
					formatter = _variableDefinition.VarDefinition.Format.ToString();
					break;
				// FormatType 1 treats Format as an HMI index whose string value, read from the
				// drive, is the formatter.
				case 1:
					formatter = _variableValueFormatterService.GetFormatter(_referenceFactory.CreateHmiIndexReference(CustomBitConverter.ToInt16(_variableDefinition.VarDefinition.Format)));
					break;
				// FormatType 2 and any other value leave no formatter.
				case 2:
					break;
			}
			return formatter;
		}

		/// <summary>
		/// Gets variable value as double.
		/// </summary>
		private double GetValueAsDouble()
		{
			// The number of decimals comes from the default formatter, so scaling of the raw value
			// depends on FormatType and Format.
			return GetValueAsDouble(GetAmountOfDecimals(DefaultFormatter));
		}

		/// <summary>
		/// Sets variable value as double.
		/// </summary>
		/// <param name="value">Value.</param>
		private void SetValueAsDouble(double value)
		{
			// Uses the same decimal count as the getter, so a value written and read back keeps
			// its scale.
			SetValueAsDouble(value, GetAmountOfDecimals(DefaultFormatter));
		}
	}

}
