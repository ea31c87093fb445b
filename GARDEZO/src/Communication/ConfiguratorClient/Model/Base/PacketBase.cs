/*
 * Base for all configurator packets, built on a byte-buffer pointer, and home of the factory that
 * turns a position in the buffer into the matching trailer packet subclass. Header and trailer
 * packets call CreateTrailer to walk a chain: each call reads the opcode byte at the next offset
 * and returns a typed view over the same bytes.
 */
using System;
using GARDEZO.Common.Utils.Base;

namespace GARDEZO.Communication.ConfiguratorClient.Model.Base
{
    public abstract class PacketBase : DataPointerBase
    {
        protected PacketBase(byte[] data = null, int offset = 0, bool isLittleEndian = false) : base(data, offset,
            isLittleEndian)
        {
        }

        #region Support methods

        /// <summary>
        /// Dispatches on the opcode byte at offset; opcodes not listed, including
        /// ProtocolSettingsPacket, fall back to a plain TrailerPacket, which can still find the
        /// following block through its length field.
        /// </summary>
        protected TrailerPacket CreateTrailer(byte[] data, int offset, bool isLittleEndian)
        {
            // An offset at or past the end of the buffer throws, which is where walking a parsed
            // chain that lacks a LastPacket terminator stops.
            if (offset < 0 || offset >= ar.Length)
                throw new InvalidOperationException("Invalid packet offset!");

            switch (ar[offset])
            {
                case (byte)TrailerPacketOpCode.LastPacket:
                    return new LastTrailerPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.NetworkResponseRequestPacket:
                    return new NetworkResponseRequestPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.PhysicalAddressPacket:
                    return new PhysicalAddressPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.NetworkConfigurationPacket:
                    return new NetworkConfigurationPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.BrandIdPacket:
                    return new BrandIdPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.UserSpecificDataPacket:
                    return new UserSpecificDataPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.SerialNumberPacket:
                    return new SerialNumberPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.DriveSerialNumberPacket:
                    return new DriveSerialNumberPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.SoftwareIdPacket:
                    return new SoftwareIdPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.DriveStatusPacket:
                    return new DriveStatusPacket(data, offset, isLittleEndian);
                case (byte)TrailerPacketOpCode.ConditionCodePacket:
                    return new ConditionCodePacket(data, offset, isLittleEndian);
            }

            return new TrailerPacket(data, offset, isLittleEndian);
        }

        #endregion
    }
}
