/*
 * Reads and writes power data by IPMVReference, and reads power memory by unit, index and length.
 * Because length is a byte, one read is capped at 255 bytes.
 */
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public interface IPowerUnitObject
    {
        bool WritePowerData(IPMVReference reference, byte[] value, out sbyte status);
        bool ReadPowerData(IPMVReference reference, out byte[] value, out sbyte status);
        bool ReadPowerMemory(byte powerUnitId, int index, byte length, out byte[] value, out sbyte status);
    }
}
