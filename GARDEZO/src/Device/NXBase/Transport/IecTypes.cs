namespace GARDEZO.Device.NXBase.Transport
{
    using Core.Variable;

    /// <summary>
    /// IEC type numbers of system variable values.
    /// </summary>
    public static class IecTypes
    {
        /// <summary>
        /// 16-bit unsigned.
        /// </summary>
        public const ushort Unsigned = (ushort)IecDataType.UInt16;
    }
}
