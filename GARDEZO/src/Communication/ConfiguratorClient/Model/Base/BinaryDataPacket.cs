/*
 * Exposes a trailer packet's payload as a raw byte array, for subclasses whose content is opaque
 * binary data whose length comes from the frame's length field.
 */
using System;

namespace GARDEZO.Communication.ConfiguratorClient.Model.Base
{
    public abstract class BinaryDataPacket : TrailerPacket
    {
        protected BinaryDataPacket(TrailerPacketOpCode code, TrailerPacket trailer, ushort payloadLength) : base(
            code, trailer, payloadLength)
        {
        }

        protected BinaryDataPacket(byte[] data, int offset = 0, bool isLittleEndian = true) : base(data, offset,
            isLittleEndian)
        {
        }

        public byte[] BinaryData
        {
            get
            {
                // Each read returns a fresh copy, so changing the returned array leaves the packet
                // untouched; changes must be written back through the setter.
                var data = new byte[PayloadLength];
                Buffer.BlockCopy(ar, PayloadOffset, data, 0, PayloadLength);
                return data;
            }
            set
            {
                // The payload size is fixed by the length field, so a 32-byte packet accepts only
                // a 32-byte array.
                if (value.Length != PayloadLength)
                    throw new InvalidOperationException("Invalid data length!");

                Buffer.BlockCopy(value, 0, ar, PayloadOffset, PayloadLength);
            }
        }
    }
}
