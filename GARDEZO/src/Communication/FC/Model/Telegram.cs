/*
 * Gives typed access to a framed telegram held in a byte buffer. The frame is a start byte STX, a
 * length byte LGE, an address byte ADR, an optional TLG code for FCMC telegrams, the payload, and
 * a one-byte XOR check BCC. All positions are relative to Offset. The BCC position is derived from
 * LGE, so LGE must be right before BinaryData, IsBccValid or CalculateChecksum are used. After any
 * byte changes, CalculateChecksum must run again for IsBccValid to hold.
 */
using System;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;

namespace GARDEZO.Communication.FC.Model
{
    public abstract class Telegram : DataPointerBase
    {
        public enum TelegramIdentity : byte
        {
            FC = 2,
            FCMC = 3
        }

        /// <summary>
        /// TLG shares index 3 with the payload start, so for FCMC telegrams the TLG bytes count
        /// inside the LGE payload length, and the BCC position does not depend on TlgLength.
        /// </summary>
        private const int StxIndex = 0;
        protected const int LgeIndex = StxIndex + 1;
        private const int AdrIndex = LgeIndex + 1;
        protected const int TlgIndex = AdrIndex + 1;
        private const int PayloadIndex = TlgIndex;

        protected Telegram(byte[] data = null, int offset = 0, bool isLittleEndian = false)
            : base(data, offset, isLittleEndian)
        {
        }

        /// <summary>
        /// Lays out STX, LGE, ADR, payloadLength payload bytes, then BCC; for example,
        /// payloadLength 5 gives a 9-byte buffer with LGE 7 and BCC at index 8.
        /// </summary>
        protected Telegram(int payloadLength) : base(new byte[payloadLength + 2 + 2])
        {
            ar[StxIndex] = (byte) TelegramIdentity.FC;
            ar[LgeIndex] = (byte) (payloadLength + 2);
            // ADR and the payload are still zero here, so this BCC covers only STX and LGE;
            // CalculateChecksum must run again once other bytes are written.
            ar[BccOffset] = GenerateBcc();
        }

        public byte[] BinaryData
        {
            get
            {
                try
                {
                    // Takes STX through BCC inclusive, LGE + 2 bytes in all; a buffer too short
                    // for its LGE raises ArgumentException, which is rewrapped with context.
                    return CustomBitConverter.ToByteArray(ar, Offset, BccOffset - Offset + 1);
                }
                catch (ArgumentException ae)
                {
                    throw new ArgumentException("Failed to copy data buffer", ae);
                }
            }
        }

        public bool IsBccValid => CheckBcc();

        public void CalculateChecksum() => ar[BccOffset] = GenerateBcc();
    
        public Core.Transport.FC.Protocol.AddressType AddresType
        {
            get
            {
                // Bit 0x80 selects a 7-bit large address and a clear bit 0x80 a 5-bit small one; a
                // large address reads as broadcast when its low seven bits are zero, a small one
                // when bit 0x20 is set. Examples: 0x80 is large broadcast, 0x85 is large address
                // 5, 0x25 is small broadcast, 0x05 is small address 5.
                if ((ADR & 0x80)!=0 && (ADR & 0x7F)==0)
                {
                    return Core.Transport.FC.Protocol.AddressType.BroadcastLargeAddress;
                }

                if ((ADR & 0x80)!=0 && (ADR & 0x7F)!=0)
                {
                    return Core.Transport.FC.Protocol.AddressType.NoBroadcastLargeAddress;
                }

                if ((ADR & 0x80)==0 && (ADR & 0x20)!=0)
                {
                    return Core.Transport.FC.Protocol.AddressType.BroadcastSmallAddress;
                }

                if ((ADR & 0x80)==0 && (ADR & 0x20)==0)
                {
                    return Core.Transport.FC.Protocol.AddressType.NoBroadcastSmallAddress;
                }

                return Core.Transport.FC.Protocol.AddressType.NoBroadcastSmallAddress;
            }
            set
            {
                switch (value)
                {
                    case Core.Transport.FC.Protocol.AddressType.BroadcastLargeAddress:
                        // Clears the address bits too, since a large address reads as broadcast
                        // only when its low seven bits are zero.
                        ADR = 0x80;
                        break;
                    case Core.Transport.FC.Protocol.AddressType.NoBroadcastLargeAddress:
                        // Keeps the existing low bits; if they are all zero, the telegram still
                        // reads back as a large broadcast.
                        ADR |= 0x80;
                        break;
                    case Core.Transport.FC.Protocol.AddressType.BroadcastSmallAddress:
                        // Bit 0x40 and the low five bits are kept.
                        ADR |= 0x20;
                        ADR &= unchecked((byte) ~0x80);
                        break;
                    case Core.Transport.FC.Protocol.AddressType.NoBroadcastSmallAddress:
                        ADR &= unchecked((byte) ~0x20);
                        ADR &= unchecked((byte) ~0x80);
                        break;
                }
            }
        }

        public byte Address
        {
            get
            {
                var addressType = AddresType;

                if ((addressType == Core.Transport.FC.Protocol.AddressType.BroadcastLargeAddress)
                    || addressType == Core.Transport.FC.Protocol.AddressType.NoBroadcastLargeAddress)
                {
                    // For example, ADR 0x92 gives address 0x12.
                    return (byte) (ADR & 0x7F);
                }else if ((addressType == Core.Transport.FC.Protocol.AddressType.BroadcastSmallAddress)
                          || (addressType == Core.Transport.FC.Protocol.AddressType.NoBroadcastSmallAddress))
                {
                    return (byte) (ADR & 0x1F);
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                var addressType = AddresType;

                if ((addressType == Core.Transport.FC.Protocol.AddressType.BroadcastLargeAddress)
                    || addressType == Core.Transport.FC.Protocol.AddressType.NoBroadcastLargeAddress)
                {
                    // Keeps the type bit, so the address type must be set before the address.
                    // Example: ADR 0x85 with value 0x12 gives 0x92; a value of 0 turns the
                    // telegram into a large broadcast.
                    ADR = (byte)((value&0x7F) + (ADR&0x80));
                }
                else if ((addressType == Core.Transport.FC.Protocol.AddressType.BroadcastSmallAddress)
                         || (addressType == Core.Transport.FC.Protocol.AddressType.NoBroadcastSmallAddress))
                {
                    // Keeps bits 0x80, 0x40 and 0x20 and replaces only the low five; higher value
                    // bits are cut, so 0x25 is stored as 5.
                    ADR = (byte)((value&0x1F) + (ADR&0xE0));
                }
            }
        }

        /// <summary>
        /// Skips the TLG bytes, which are 0 for FC and 1 or 2 for FCMC; for example, an FCMC
        /// payload with a two-byte TLG starts at Offset + 5.
        /// </summary>
        protected int PayloadOffset => PayloadIndex+ Offset+ TlgLength;

        public TelegramIdentity STX
        {
            get => (TelegramIdentity) ar[StxIndex + Offset];
            set => ar[StxIndex + Offset] = (byte) value;
        }

        private byte ADR
        {
            get => ar[AdrIndex + Offset];
            set => ar[AdrIndex + Offset] = value;
        }

        /// <summary>
        /// LGE counts the payload plus 2; an LGE below 2 wraps to a large byte value.
        /// </summary>
        protected byte PayloadLength => (byte) (ar[LgeIndex + Offset] - 2);

        protected byte TlgLength
        {
            get
            {
                if (STX != TelegramIdentity.FCMC)
                {
                    return 0;
                }

                // Telegram Code field extended: This bit indicates to the slave a changed telegram structure. It does not
                // indicate that the master is increasing its frame buffer.
                // The TLG can contain two different telegram types:
                // 1) TLG = TCM, two byte code; bit 0x0010 set, range 0x0000-0x7FFF
                // 2) TLG = TCC, one byte code; bit 0x0010 clear, range 0x00-0x6F

                return (byte)((ar[TlgIndex + Offset] & 0x10)!=0? 2: 1);
            }
        }

        public ushort TLG
        {
            get
            {
                if (STX != TelegramIdentity.FCMC)
                {
                    return 0;
                }
                // A two-byte TLG is read with the telegram's endianness; a one-byte TLG is
                // returned as it stands.
                return (TlgLength!=1) ? CustomBitConverter.ToUInt16(ar, TlgIndex + Offset, IsLittleEndian) : ar[TlgIndex + Offset];
            }
        }

        /// <summary>
        /// Derived from LGE alone; for example, LGE 7 at Offset 0 puts BCC at index 8.
        /// </summary>
        protected int BccOffset => PayloadIndex + PayloadLength + Offset;

        protected virtual byte GenerateBcc()
        {
            // XORs every byte from STX through the last payload byte, excluding BCC itself, so a
            // valid telegram XORs to zero over its whole length.
            byte checksum = 0;

            // ReSharper disable once ForCanBeConvertedToForeach
            for (var i = Offset; i < Offset + PayloadLength + PayloadIndex; i++)
            {
                checksum = (byte) (checksum ^ ar[i]);
            }

            return checksum;
        }

        private bool CheckBcc() => ar[BccOffset] == GenerateBcc();
    }
}
