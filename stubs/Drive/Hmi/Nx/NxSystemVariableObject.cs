// Stand-in for the system variable object of an NX drive (a device we lack): counters and interface.
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Variable;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// System variable object (0x38): READ index(2). Index 24 (operating time) answers a time counter
    /// (years(2), days(2), h, m, s), 51 (energy) answers [0, 0, value(2), unit], the rest [type, value]
    /// or 0xFF.
    /// </summary>
    public class NxSystemVariableObject : IHmiObject
    {
        public byte Number => (byte)TransportObject.NX_SYSTEM_VARIABLE_OBJECT;

        /// <summary>
        /// Firmware interface version times 100 (index 27).
        /// </summary>
        public ushort FirmwareInterface { get; set; } = 500;

        public ushort OperatingDays { get; set; } = 12;

        public ushort EnergyMWh { get; set; } = 34;

        public byte[] Handle(MessageType type, byte[] data)
        {
            switch (CustomBitConverter.ToInt16(data, 0, false))
            {
                case 24:
                case 56:
                    var counter = new byte[7];
                    CustomBitConverter.SetBytes(counter, 2, OperatingDays, false);
                    counter[4] = 5;
                    return counter;
                case 51:
                case 54:
                    var energy = new byte[5];
                    CustomBitConverter.SetBytes(energy, 2, EnergyMWh, false);
                    energy[4] = (byte)EnergyCounterUnit.MWh;
                    return energy;
                case 27:
                    return CustomBitConverter.Combine(new[] { (byte)IecDataType.UInt16 }, CustomBitConverter.GetBytes(FirmwareInterface, false));
                default:
                    return new byte[] { 0xFF };
            }
        }
    }
}
