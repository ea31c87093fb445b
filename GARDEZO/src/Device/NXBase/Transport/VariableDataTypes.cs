namespace GARDEZO.Device.NXBase.Transport
{
    using Core.Variable;

    /// <summary>
    /// NX variable data types. They are IEC type numbers, so IecTypeConverter sizes and reads them;
    /// the system parameter array of Byte is the type 17 NXSystemVariableValueCreator uses.
    /// </summary>
    public static class VariableDataTypes
    {
        public const ushort Bit = (ushort)IecDataType.Bool;
        public const ushort Char = (ushort)IecDataType.SInt8;
        public const ushort Int = (ushort)IecDataType.Int16;
        public const ushort Dint = (ushort)IecDataType.DInt32;
        public const ushort Unsigned = (ushort)IecDataType.UInt16;
        public const ushort Udint = (ushort)IecDataType.UDInt32;
        public const ushort Real = (ushort)IecDataType.Real4;
        public const ushort Byte = (ushort)IecDataType.Byte8;

        /// <summary>
        /// The extern variants are read like their plain forms but need their own numbers; each takes
        /// the IEC type of the same size that no other name here uses.
        /// </summary>
        public const ushort BooleanExtern = (ushort)IecDataType.USInt8;
        public const ushort IntExtern = (ushort)IecDataType.Word16;
        public const ushort DintExtern = (ushort)IecDataType.DWord32;
    }
}
