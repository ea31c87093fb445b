/*
 * Represents one type-length-value block in a packet chain: a one-byte opcode, a two-byte payload
 * length and the payload, with blocks following one another until a LastPacket opcode ends the
 * chain. A packet built from an opcode takes its size from GetFixedPayloadLength and holds the
 * next block as an object. A packet parsed over an existing buffer locates the next block on each
 * Trailer access by reading the length field. AllData serializes the whole chain by recursion.
 */
using GARDEZO.Common.Utils.Conversion;
using System;

namespace GARDEZO.Communication.ConfiguratorClient.Model.Base
{
    public class TrailerPacket : PacketBase
    {
        /// <summary>
        /// Opcode byte plus the two length bytes that precede every payload.
        /// </summary>
        private const int FrameSize = 3;

        private readonly TrailerPacket _trailerPacket;

        /// <summary>
        /// A payloadLength of zero means the opcode's fixed size is used, e.g. SoftwareIdPacket
        /// gets 32 and a 35-byte buffer; opcodes without a fixed size throw here, so
        /// ConditionCodePacket must be given an explicit length.
        /// </summary>
        public TrailerPacket(TrailerPacketOpCode code, TrailerPacket trailerPacket,
            ushort payloadLength = 0) : this(new byte[FrameSize + (payloadLength != 0 ? payloadLength : GetFixedPayloadLength(code))], 0)
        {
            Code = code;
            PayloadLength = payloadLength != 0 ? payloadLength : GetFixedPayloadLength(code);
            _trailerPacket = trailerPacket;
        }

        public TrailerPacket(byte[] data, int offset, bool isLittleEndian = true) : base(data, offset, isLittleEndian)
        {
        }

        public TrailerPacketOpCode Code
        {
            get => (TrailerPacketOpCode)Type;
            set => Type = (byte)value;
        }

        public byte[] AllData
        {
            get
            {
                var trailer = Trailer;
                if (trailer != null)
                {
                    // Copies this block's frame and payload, then appends the rest of the chain;
                    // the recursion ends at a LastPacket, whose Trailer is null.
                    var data = new byte[TotalDataLength + trailer.AllData.Length];
                    Buffer.BlockCopy(ar, Offset, data, 0, TotalDataLength);
                    Buffer.BlockCopy(trailer.AllData, 0, data, TotalDataLength, trailer.AllData.Length);
                    return data;
                }

                // Reached only for LastPacket, whose fixed payload is zero, so the three frame
                // bytes are the whole block.
                var currentPacketBytes = new byte[FrameSize];
                Buffer.BlockCopy(ar, Offset, currentPacketBytes, 0, FrameSize);
                return currentPacketBytes;
            }
        }

        #region Support methods

        /// <summary>
        /// The next block starts right after this one's frame and payload, e.g. a block at offset 1
        /// with a 6-byte payload is followed by one at offset 10.
        /// </summary>
        public TrailerPacket Trailer =>
            Code == TrailerPacketOpCode.LastPacket
                ? null
                : _trailerPacket ?? CreateTrailer(ar, Offset + TotalDataLength, IsLittleEndian);

        #endregion

        #region Fields

        private byte Type
        {
            get => ar.ToByte(Offset, false);
            set => ar.SetBytes(Offset, value, false);
        }

        protected ushort PayloadLength
        {
            get
            {
                // Rejects a length that would run past the end of the buffer, so a corrupt length
                // field fails here rather than in a later copy; the long cast keeps the sum from
                // overflowing int.
                var length = ar.ToUInt16(Offset + 1, false);
                if ((long)PayloadOffset + length > ar.Length)
                    throw new InvalidOperationException("Invalid data length!");
                return length;
            }
            set => ar.SetBytes(Offset + 1, value, false);
        }

        /// <summary>
        /// E.g. a 6-byte payload gives a 9-byte block; payloads above 65532 do not fit a ushort
        /// total and throw an OverflowException.
        /// </summary>
        private ushort TotalDataLength => checked((ushort)(PayloadLength + FrameSize));

        protected int PayloadOffset => Offset + FrameSize;

        #endregion

        /// <summary>
        /// Payload sizes for opcodes built without an explicit length; ConditionCodePacket has no
        /// fixed size, and ProtocolSettingsPacket and unlisted opcodes are not supported, so all of
        /// these throw.
        /// </summary>
        private static ushort GetFixedPayloadLength(TrailerPacketOpCode opCode)
        {
            switch (opCode)
            {
                case TrailerPacketOpCode.LastPacket:
                    return 0;
                case TrailerPacketOpCode.NetworkResponseRequestPacket:
                    return 6;
                case TrailerPacketOpCode.PhysicalAddressPacket:
                    return 6;
                case TrailerPacketOpCode.NetworkConfigurationPacket:
                    return 12;
                case TrailerPacketOpCode.BrandIdPacket:
                    return 16;
                case TrailerPacketOpCode.UserSpecificDataPacket:
                    return UserSpecificDataPacket.FixedPayloadLength;
                case TrailerPacketOpCode.SerialNumberPacket:
                    return 32;
                case TrailerPacketOpCode.DriveSerialNumberPacket:
                    return 32;
                case TrailerPacketOpCode.SoftwareIdPacket:
                    return SoftwareIdPacket.FixedPayloadLength;
                case TrailerPacketOpCode.DriveStatusPacket:
                    return 32;
                case TrailerPacketOpCode.ConditionCodePacket:
                    throw new NotImplementedException(
                        $"Packet {opCode} does not have fixed payload length!");
                case TrailerPacketOpCode.ProtocolSettingsPacket:
                default:
                    throw new NotImplementedException($"Packet {opCode} not implemented!");
            }
        }
    }
}
