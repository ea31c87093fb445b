namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IVersionObject
    {
        /// <summary>
        /// objectNumber takes a TransportObject value narrowed to a byte. INTERNAL_STO, at 0x3E8,
        /// does not fit.
        /// </summary>
        bool GetVersion(byte objectNumber, out byte version, out short status);
    }
}
