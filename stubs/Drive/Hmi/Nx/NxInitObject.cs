// Stand-in for the init object of an NX drive (a device we lack): identification and applications.
using System.Collections.Generic;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Device.Base.Identification;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Init object (0x0A): a 2-byte command, then its arguments; every reply leads with a status word,
    /// 0 for success (ErrorMessages.NoError), 0xFFFF for an absent board or an unknown command.
    /// </summary>
    public class NxInitObject : IHmiObject
    {
        private const ushort Failed = 0xFFFF;

        public NxInitObject()
        {
            ActiveApplication = 1;
            PackageName = string.Empty;
        }

        public byte Number => (byte)TransportObject.NX_INIT_OBJECT;

        /// <summary>
        /// Identification blocks by device number (TypeOfDevice).
        /// </summary>
        public Dictionary<ushort, byte[]> Devices { get; } = new Dictionary<ushort, byte[]>();

        public byte ActiveApplication { get; set; }

        public string PackageName { get; set; }

        public int Resets { get; private set; }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var command = CustomBitConverter.ToUInt16(data, 0, false);
            switch (command)
            {
                case 0x0001: // reset
                    Resets++;
                    return Status(0);
                case 0x0002: // set active application
                    ActiveApplication = data[3];
                    return Status(0);
                case 0x0003: // get active application: directory, application
                    return new byte[] { 0, 0, 0, ActiveApplication };
                case 0x0006: // get device data
                    var device = CustomBitConverter.ToUInt16(data, 2, false);
                    if (!Devices.TryGetValue(device, out var identification))
                    {
                        return Status(Failed);
                    }
                    return CustomBitConverter.Combine(Status(0), identification);
                case 0x000C: // firmware vector definitions: none
                    return new byte[] { 0, 0 };
                case 0x0010: // software package name
                    if (type == MessageType.READ)
                    {
                        return CustomBitConverter.Combine(Status(0), Encoding.UTF8.GetBytes(PackageName + "\0"));
                    }
                    PackageName = CustomBitConverter.ToString(data, 2);
                    return Status(0);
                case 0x0014: // power unit state: connected
                    return Status(0);
                default:
                    return Status(Failed);
            }
        }

        /// <summary>
        /// A 128-byte identification block.
        /// </summary>
        public static byte[] Identification(string code, string serialNumber, string testDate,
            ushort vsId = 0, byte vsRevision = 0)
        {
            var bytes = new byte[128];
            new IdentificationStructure(bytes)
            {
                WelvoviaCode = code,
                SerialNumber = serialNumber,
                TestDate = testDate,
                VS_id = vsId,
                VS_rev = vsRevision
            };
            return bytes;
        }

        private static byte[] Status(ushort status)
        {
            return CustomBitConverter.GetBytes(status, false);
        }
    }
}
