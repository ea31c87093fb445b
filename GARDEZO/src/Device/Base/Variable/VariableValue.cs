/*
 * An IEC-typed variable value whose type tests, reads and writes all go through IecTypeConverter.
 * Each call uses the inherited raw buffer, offset, byte order and size. The size is corrected
 * before the base constructor stores it.
 */
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Device.Base.Variable
{
  public class VariableValue : VariableValueBase
  {
    public VariableValue(ushort dataType, bool isLittleEndian, byte[] data = null, int offset = 0, int size = 0, string defaultFormatter = null) 
      : base(dataType, isLittleEndian, data, offset, FixSize(size, dataType), defaultFormatter)
    {
    }

    private static int FixSize(int size, ushort dataType)
    {
      // A size of 0 means the type's own IEC size is used. String types other than 0x10 always
      // take the type's size and ignore the given one, while 0x10 keeps the caller's size.
      int correctSize = (size == 0) ? IecTypeConverter.GetIecSize(dataType) : size;
      if (IecTypeConverter.IsStringType(dataType) && dataType != 0x10)
        correctSize = IecTypeConverter.GetIecSize(dataType);
      return correctSize;
    }

    protected override bool IsString { get { return IecTypeConverter.IsStringType(DataType); } }

    /// <summary>
    /// IsDouble is always false here, so text conversion depends only on the string and
    /// formatted-type tests.
    /// </summary>
    protected override bool IsDouble { get { return false; } }

    protected override bool IsFormattedType { get { return IecTypeConverter.IsFormattedType(DataType); }}

    public override object UnformattedValue
    { 
      get { return IecTypeConverter.GetValue(RawData, RawDataOffset, DataType, IsLittleEndian, Size); }
      set { IecTypeConverter.SetValue(RawData, RawDataOffset, DataType, IsLittleEndian, value, Size);}
    }
  }
}
