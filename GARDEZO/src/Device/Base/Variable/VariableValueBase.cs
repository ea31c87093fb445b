/*
 * Holds a variable's value as a slice of a byte buffer, either passed in or allocated lazily, and
 * converts it to binary, string, double and formatted text. The subclass's UnformattedValue is the
 * single access point to the value. ValueAsString, ValueAsDouble and GetFormattedValue all route
 * through it and scale integers by the decimals taken from a formatter. The indexers, Count and
 * Contains report no members, and composite types override them.
 */
using System;
using System.Globalization;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Platform.Data.Collection;

namespace GARDEZO.Device.Base.Variable
{
  public abstract class VariableValueBase : IVariableValue, ICollection<IVariableValue>
  {
    /// <summary>
    /// Either the caller's buffer, shared at RawDataOffset, or null until RawData allocates it.
    /// </summary>
    private byte[] _rawData;
    protected readonly int RawDataOffset;
    private readonly int _size;
    protected readonly  bool IsLittleEndian;

    protected abstract bool IsFormattedType { get; }
    protected abstract bool IsString { get; }
    protected abstract bool IsDouble { get; }
    public abstract object UnformattedValue { get; set; }

   
    /// <summary>
    /// On first access with no buffer, Size bytes are allocated. Size is virtual, so a subclass
    /// override sets the length.
    /// </summary>
    protected byte[] RawData { get { return _rawData ?? (_rawData = new byte[Size]); } set { _rawData = value; } }

    protected VariableValueBase(ushort dataType, bool isLittleEndian, byte[] data = null, int offset = 0, int size = 0, string defaultFormatter = null)
    {
      _size = size;
      // Without data, RawDataOffset stays 0 and the buffer is created lazily.
      if (data != null)
      {
        RawData = data;
        RawDataOffset = offset;
      }
      IsLittleEndian = isLittleEndian;
      DefaultFormatter = defaultFormatter;
      DataType = dataType;
    }

    public ushort DataType { get; private set; }

    public virtual byte[] ValueAsBinary
    {
      get
      {
        // Returns a fresh Size-byte copy. If the buffer ends early, the tail stays zero: Size 8,
        // buffer length 10 and offset 4 copy 6 bytes and leave the last 2 zero.
        byte[] values = new byte[Size];
        int lengthToCopy = values.Length;
        if (RawData.Length - RawDataOffset < lengthToCopy)
          lengthToCopy = RawData.Length - RawDataOffset;

        // For null-terminated strings the last byte is left zero, but only when the full size was
        // available.
        if (IsNullTerminatedStringType && lengthToCopy > 0 && lengthToCopy == values.Length)
          lengthToCopy--;

        Buffer.BlockCopy(RawData, RawDataOffset, values, 0, lengthToCopy);
        return values;
      }
      set
      {
        // Writes at most Size bytes, clipped to the buffer. Null-terminated strings give up one
        // byte, so the terminator slot is not overwritten.
        int lengthToPaste = Size;
        if (RawData.Length - RawDataOffset < lengthToPaste)
          lengthToPaste = RawData.Length - RawDataOffset;

        if (IsNullTerminatedStringType && lengthToPaste > 0)
          lengthToPaste--;

        CustomBitConverter.SetBytes(RawData, RawDataOffset, value, 0,lengthToPaste); 
      }
    }

    public virtual DateTime? ValueAsDateTime { get; set; }

    public virtual TimeSpan? ValueAsTimeSpan { get; set; }

    public VariableAttributes Attributes { get; set; }

    public virtual string ValueAsString
    {
      get
      {
        // Strings and formatted types use the raw value's text. Other types go through
        // ValueAsDouble in the invariant culture, so the decimal separator is ".".
        if (IsString || IsFormattedType)
          return UnformattedValue.ToString();
        return ValueAsDouble.ToString(CultureInfo.InvariantCulture);
      }
      set
      {
        if (IsString || IsFormattedType)
          UnformattedValue = value;
        else
          ValueAsDouble = Convert.ToDouble(value, CultureInfo.InvariantCulture);
      }
    }

    public virtual double ValueAsDouble
    {
      // The decimals come from DefaultFormatter. With "12", a raw 1234 reads as 12.34, and the
      // setter multiplies 12.34 by 100, because SetValueAsDouble defaults to multiplying.
      get { return GetValueAsDouble(GetAmountOfDecimals(DefaultFormatter)); }
      set { SetValueAsDouble(value, GetAmountOfDecimals(DefaultFormatter)); }
    }

    public virtual string GetFormattedValue(string formatter = null)
    {
      // String values skip all formatting.
      if (UnformattedValue is string)
        return (string) UnformattedValue;

      ushort formatterValue;
      // A formatter argument overrides DefaultFormatter. Only a number scales the value, and
      // anything else falls through to invariant text by type.
      if (ushort.TryParse(formatter ?? DefaultFormatter, out formatterValue))
      {
        // Only the last digit of the formatter counts as decimals, e.g. "12" gives 2 and raw 1234
        // reads as 12.34. As for ValueAsDouble, formatters of 10 or below give no decimals.
        int amountOfDecimals = GetAmountOfDecimals(formatter ?? DefaultFormatter);
        double correctValue = GetValueAsDouble(amountOfDecimals);
        // The decimal conversion gives plain invariant text, and FormatVisibleDecimals then cuts
        // or pads it to the decimal count.
        return FormatVisibleDecimals(((decimal)correctValue).ToString(CultureInfo.InvariantCulture), amountOfDecimals);
      }
      if (UnformattedValue is double)
      {
        double doubleValue = (double)UnformattedValue;
        return doubleValue.ToString(CultureInfo.InvariantCulture);
      }
      if (UnformattedValue is decimal)
        return ((decimal)UnformattedValue).ToString(CultureInfo.InvariantCulture);
      if (UnformattedValue is float)
        return ((float)UnformattedValue).ToString(CultureInfo.InvariantCulture);
      return UnformattedValue.ToString();
    }

    public virtual string DefaultFormatter { get; private set; }

    public string Name { get; protected set; }

    public virtual IVariableValue this[int index] { get { throw new NotImplementedException("Variable is not table or structure type."); } }

    public virtual IVariableValue this[string member] { get { throw new NotImplementedException("Variable is not table or structure type."); } }

    public virtual int Count { get { return 0; } }

    public virtual bool Contains(string name) { return false; }

    protected virtual int Size { get { return _size; } }

    protected virtual bool IsNullTerminatedStringType { get { return false; } }

    /// <summary>
    /// Only formatters above 10 count, and their last digit is the result, so it is always 0–9.
    /// "25" gives 5, while "10", "5", null or non-numeric text give 0.
    /// </summary>
    protected static int GetAmountOfDecimals(string formatter)
    {
      ushort formatterValue;
      return (formatter != null && ushort.TryParse(formatter, out formatterValue) && formatterValue > 10) ? formatterValue % 10 : 0;
    }

    /// <summary>
    /// A factor of 0, or a float, double or decimal value, is converted unchanged. Integers are
    /// divided or multiplied by 10^factor: a short of -250 with factor 1 divided gives -25.0. Other
    /// types fall through to plain conversion.
    /// </summary>
    protected double GetValueAsDouble(int conversionFactor = 0, bool divide = true)
    {
      if (conversionFactor == 0 || UnformattedValue is float || UnformattedValue is double || UnformattedValue is decimal)
        return Convert.ToDouble(UnformattedValue);
      if (divide)
      {
        double powerOfTen = Math.Pow(10, conversionFactor);
        if (UnformattedValue is byte || UnformattedValue is ushort || UnformattedValue is uint || UnformattedValue is ulong)
          return Convert.ToDouble(Convert.ToUInt64(UnformattedValue) / powerOfTen);
        if (UnformattedValue is sbyte || UnformattedValue is short || UnformattedValue is int || UnformattedValue is long)
          return Convert.ToDouble(Convert.ToInt64(UnformattedValue) / powerOfTen);
      }
      else
      {
        double powerOfTen = Math.Pow(10, conversionFactor);
        if (UnformattedValue is byte || UnformattedValue is ushort || UnformattedValue is uint || UnformattedValue is ulong)
          return Convert.ToDouble(Convert.ToUInt64(UnformattedValue) * powerOfTen);
        if (UnformattedValue is sbyte || UnformattedValue is short || UnformattedValue is int || UnformattedValue is long)
          return Convert.ToDouble(Convert.ToInt64(UnformattedValue) * powerOfTen);
      }
      return Convert.ToDouble(UnformattedValue);
    }

    /// <summary>
    /// Defaults to multiplying, the inverse of GetValueAsDouble's default divide. The scaled double
    /// is handed to UnformattedValue, whose setter must convert it to the variable's type.
    /// </summary>
    protected void SetValueAsDouble(double value, int conversionFactor = 0, bool divide = false)
    {
      if (conversionFactor == 0 || UnformattedValue is float || UnformattedValue is double || UnformattedValue is decimal)
        UnformattedValue = value;
      else if (divide)
      {
        double powerOfTen = Math.Pow(10, conversionFactor);
        UnformattedValue = value/powerOfTen;
      }
      else
      {
        double powerOfTen = Math.Pow(10, conversionFactor);
        UnformattedValue = value*powerOfTen;
      }
    }

    /// <summary>
    /// Extra decimals are cut, not rounded, then "F" padding applies. With 2 decimals, "12.3456"
    /// becomes "12.34", "12.3" becomes "12.30" and "12" becomes "12.00".
    /// </summary>
    private string FormatVisibleDecimals(string value, int decimals)
    {
      if (value.Contains(NumberFormatInfo.InvariantInfo.NumberDecimalSeparator) &&
          value.Length > value.IndexOf(NumberFormatInfo.InvariantInfo.NumberDecimalSeparator, StringComparison.Ordinal) + decimals + 1)
        value = value.Remove(value.IndexOf(NumberFormatInfo.InvariantInfo.NumberDecimalSeparator, StringComparison.Ordinal) + decimals + 1);
      return Convert.ToDecimal(value, CultureInfo.InvariantCulture).ToString("F" + decimals, CultureInfo.InvariantCulture);
    }

  }
}
