// Stand-in for the safety (VSE) board behind an NXP drive (a device we lack): state, info, version,
// runtime data, its parameters (the configuration container) and its user passwords.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Safety;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Safety;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Safety object (0x2B): [handle, word(route | command &lt;&lt; 4), payload] → [word(route + 1 |
    /// status &lt;&lt; 4), payload]. Answers open/close connection (handle 1), version info, basic safety
    /// info, safety state and runtime data with status 0, and stops the board on request. The board
    /// keeps its configuration container and one MD5 password hash per user level: a verified
    /// password grants its user level, parameterization and a sealed-container download receive the
    /// container in segments (commands 1-0x4E) and its CRC, the CRC check keeps a valid container, and
    /// container reads send the kept one in segments, acknowledged one by one (0x51-0x9E), until the
    /// CRC answer (0x4F). Ending a procedure starts the board again. Other commands get 0xCD.
    /// </summary>
    public class NxSafetyObject : IHmiObject
    {
        public const string AdminPassword = "2222";
        public const string ServicePassword = "1111";

        private const byte Handle1 = 1;
        private const short OtherError = 0xCD;
        private const short ContainerCheckError = 0xEA;
        private const short CrcAnswer = 0x4F;
        private const int ContainerSize = 832;
        private const int SegmentSize = 64;

        private readonly Dictionary<UserLevel, byte[]> _passwords = new Dictionary<UserLevel, byte[]>();
        private readonly List<byte> _received = new List<byte>();
        private byte[] _receivedCrc = new byte[0];
        private byte _access;

        public NxSafetyObject()
        {
            _passwords[UserLevel.Admin] = Hash(AdminPassword);
            _passwords[UserLevel.Service] = Hash(ServicePassword);
            var container = SafetyService.CreateConfigurationContainer(initDefaults: true);
            container.UpdateCrc32();
            Container = container.ContainerAsBinary;
        }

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

        public int EncoderSpeed { get; set; } = 1480;

        public int EstimatedSpeed { get; set; } = 1475;

        /// <summary>
        /// The board's parameters: the 832-byte configuration container it runs with.
        /// </summary>
        public byte[] Container { get; private set; }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var word = CustomBitConverter.ToInt16(data, 1, false);
            var route = (byte)(word & 0x0F);
            var command = (short)((word & 0xFFF0) >> 4);
            var input = CustomBitConverter.ToByteArray(data, 3, data.Length - 3);
            var payload = new byte[0];
            short status = 0;
            switch (command)
            {
                case 0xAE: // open connection
                    payload = new[] { Handle1 };
                    _access = 0;
                    break;
                case 0xAF: // close connection
                    break;
                case 0xC0:
                    payload = VersionInfo;
                    break;
                case 0xC1: // to idle: the board first reports that it is changing to Stop
                    State = (byte)BoadState.ChangingFromRunToStop;
                    break;
                case 0xC2:
                    payload = RuntimeData();
                    break;
                case 0xC3:
                    payload = SafetyInfo;
                    break;
                case 0xC4:
                    payload = new[] { State };
                    if (State == (byte)BoadState.ChangingFromRunToStop)
                        State = (byte)BoadState.Stopped;
                    break;
                case 0xFE: // start parameterization
                    _received.Clear();
                    status = 0xFD;
                    break;
                case 0xDF: // start of a sealed-container download
                    _received.Clear();
                    status = 0xDE;
                    break;
                case 0xF9: // password verification: the user level the hash opens, 0 for none
                    _access = (byte)_passwords.Where(pair => pair.Value.SequenceEqual(input))
                        .Select(pair => (int)pair.Key).DefaultIfEmpty(0).Max();
                    payload = new[] { _access };
                    status = 0xF7;
                    break;
                case 0x4F: // the container's CRC
                    _receivedCrc = input;
                    status = 0x9F;
                    break;
                case 0xF0: // CRC check: a valid container received with access is kept
                    status = Check() ? (short)0xFB : ContainerCheckError;
                    break;
                case 0xFC: // sealing
                {
                    var container = SafetyService.CreateConfigurationContainer(Container);
                    container.MetaData.IsSealed = true;
                    container.UpdateCrc32();
                    Container = container.ContainerAsBinary;
                    status = 0xFA;
                    break;
                }
                case 0xF6: // upload of the verification container
                case 0xF4: // upload of the sealed container
                    payload = Segment(1);
                    status = 0x01;
                    break;
                case 0xF8: // read request of the sealed container
                    status = 0xF5;
                    break;
                case 0x9F: // the reader got the CRC
                    break;
                case 0xDB: // password change request
                    status = 0xDA;
                    break;
                case 0xD9: // new password [user, hash(16)], for the administrator
                    status = OtherError;
                    if (_access == (byte)UserLevel.Admin)
                    {
                        _passwords[(UserLevel)input[0]] = CustomBitConverter.ToByteArray(input, 1, input.Length - 1);
                        status = 0xD8;
                    }
                    break;
                case 0xF3: // end of parameterization
                    status = Run(0xF2);
                    break;
                case 0xDD: // end of a download
                    status = Run(0xDC);
                    break;
                case 0xD7: // end of a password change
                    status = Run(0xD6);
                    break;
                case 0xF2: // end of a container read
                    status = Run(0xF1);
                    break;
                default:
                    if (command >= 0x01 && command <= 0x4E) // segment n of a container sent to the board
                    {
                        _received.AddRange(input);
                        status = (short)(0x51 + command - 1);
                    }
                    else if (command >= 0x51 && command <= 0x9E) // segment n - 1 read, segment n asked for
                    {
                        var segment = command - 0x51 + 2;
                        var more = (segment - 1) * SegmentSize < Container.Length;
                        payload = more ? Segment(segment) : SafetyService.CreateConfigurationContainer(Container).Crc32AsBinary;
                        status = more ? (short)segment : CrcAnswer;
                    }
                    else
                    {
                        status = OtherError;
                    }
                    break;
            }
            var reply = new byte[2 + payload.Length];
            CustomBitConverter.SetBytes(reply, 0, (short)(((route + 1) & 0x0F) | (status << 4)), false);
            Array.Copy(payload, 0, reply, 2, payload.Length);
            return reply;
        }

        private short Run(short answer)
        {
            State = (byte)BoadState.Run;
            return answer;
        }

        private static byte[] Hash(string password)
        {
            return MD5.HashData(Encoding.UTF8.GetBytes(password));
        }

        /// <summary>
        /// Runtime monitoring data: the ten status bytes, encoder and estimated speed (big-endian),
        /// the PROFIsafe valid flag (1) and the PROFIsafe status.
        /// </summary>
        private byte[] RuntimeData()
        {
            var data = new byte[20];
            CustomBitConverter.SetBytes(data, 10, EncoderSpeed, false);
            CustomBitConverter.SetBytes(data, 14, EstimatedSpeed, false);
            data[18] = 1;
            return data;
        }

        /// <summary>
        /// Keeps the received container when a password opened the board, it is whole and the CRC
        /// sent with it matches its contents.
        /// </summary>
        private bool Check()
        {
            if (_access == 0 || _received.Count != ContainerSize)
            {
                return false;
            }
            var received = SafetyService.CreateConfigurationContainer(_received.ToArray());
            received.UpdateCrc32();
            if (!received.Crc32AsBinary.SequenceEqual(_receivedCrc))
            {
                return false;
            }
            Container = received.ContainerAsBinary;
            return true;
        }

        /// <summary>
        /// Segment n (from 1) of the kept container.
        /// </summary>
        private byte[] Segment(int n)
        {
            var start = (n - 1) * SegmentSize;
            return CustomBitConverter.ToByteArray(Container, start, Math.Min(SegmentSize, Container.Length - start));
        }
    }
}
