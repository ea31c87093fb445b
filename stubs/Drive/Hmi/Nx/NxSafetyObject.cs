// Stand-in for the safety (VSE) board behind an NXP drive (a device we lack): state, info and version.
using System;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Safety object (0x2B): [handle, word(route | command &lt;&lt; 4), payload] → [word(route + 1 |
    /// status &lt;&lt; 4), payload]. Answers open/close connection (handle 1), version info, basic safety
    /// info, safety state and runtime data with status 0; other commands get 0xCD.
    /// </summary>
    public class NxSafetyObject : IHmiObject
    {
        private const byte Handle1 = 1;
        private const short OtherError = 0xCD;

        public byte Number => (byte)TransportObject.VSE_SAFETY_OBJECT;

        /// <summary>
        /// VSE state byte (BoadState in the low two bits: 0 run).
        /// </summary>
        public byte State { get; set; }

        /// <summary>
        /// Basic safety information: bit 0 OPTAF, bit 1 VSE, bit 2 fieldbus.
        /// </summary>
        public byte[] SafetyInfo { get; set; } = { 0x03 };

        public byte[] VersionInfo { get; set; } = { 2, 1, 0, 0 };

        public byte[] Handle(MessageType type, byte[] data)
        {
            var word = CustomBitConverter.ToInt16(data, 1, false);
            var route = (byte)(word & 0x0F);
            var command = (short)((word & 0xFFF0) >> 4);
            byte[] payload;
            short status = 0;
            switch (command)
            {
                case 0xAE: // open connection
                    payload = new[] { Handle1 };
                    break;
                case 0xAF: // close connection
                    payload = new byte[0];
                    break;
                case 0xC0:
                    payload = VersionInfo;
                    break;
                case 0xC2:
                    payload = new byte[16];
                    break;
                case 0xC3:
                    payload = SafetyInfo;
                    break;
                case 0xC4:
                    payload = new[] { State };
                    break;
                default:
                    payload = new byte[0];
                    status = OtherError;
                    break;
            }
            var reply = new byte[2 + payload.Length];
            CustomBitConverter.SetBytes(reply, 0, (short)(((route + 1) & 0x0F) | (status << 4)), false);
            Array.Copy(payload, 0, reply, 2, payload.Length);
            return reply;
        }
    }
}
