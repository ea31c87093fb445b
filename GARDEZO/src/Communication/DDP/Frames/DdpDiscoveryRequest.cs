/*
 * Builds the 36-byte discovery request in its own buffer. The base class writes the 8-byte header;
 * a 6-byte broadcast address follows at offset 8. A version field (type, size, value) sits at
 * 14–17 and a GUID field (type, size, 16 bytes) at 18–35. The GUID field's position depends on the
 * version field's size byte, so the constructor fills sizes before the values that follow them.
 */
namespace GARDEZO.Communication.DDP.Frames
{
    using Core;
    using Common.Utils.Conversion;
    using System;

    public class DdpDiscoveryRequest : DdpFrameBase
    {
        /// <summary>
        /// 8 header + 6 address + 4 version field + 18 GUID field = 36; the base constructor writes
        /// PayloadLength as 36 − 8 = 28.
        /// </summary>
        private const int FrameSize = 36;
        private const int MacAddressSize = 6;

        private const int FrameVersionTypeOffset = 14;
        private const int FrameVersionSizeOffset = 15;
        private const int FrameVersionOffset = 16;

        public DdpDiscoveryRequest(
            byte[] broadcastAddress = null,
            bool islittleEndian = false) : base(DdpFrameType.DiscoveryReq, new byte[FrameSize], 0, islittleEndian, true)
        {
            // A null address, or one shorter than six bytes, falls back to all 0xFF bytes; a
            // longer array is handed to the setter, which writes MacAddressSize bytes at offset 8.
            if (broadcastAddress == null || broadcastAddress.Length < MacAddressSize)
            {
                BroadcastAddress = new byte[] { 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF };
            }
            else
            {
                BroadcastAddress = broadcastAddress;
            }

            // Must come before the GUID fields: GuidDynamicOffset is 16 plus this size, so with 2
            // the GUID type and size bytes land at 18 and 19 and the GUID itself at 20–35.
            FrameVersionFieldSize = 2;
            FrameVersionFieldType = DdpFieldCode.Version;
            FrameVersion = CurrentVersion;

            GuidFieldSize = GuidSize;
            GuidFieldType = DdpFieldCode.Guid;
            // Needs GuidFieldSize set first, because the setter writes that many bytes; DDP.Scan
            // later replaces this random value.
            Guid = System.Guid.NewGuid();
        }

        private int GuidDynamicOffset => FrameVersionOffset + FrameVersionFieldSize;

        internal byte[] BroadcastAddress
        {
            get
            {
                // Offset 8 is absolute, as in every accessor here; this holds because the request
                // always builds its own buffer at offset 0.
                return CustomBitConverter.ToByteArray(ar, 8, 6);
            }

            set
            {
                CustomBitConverter.SetBytes(ar, 8, value, 0, MacAddressSize);
            }
        }

        internal DdpFieldCode FrameVersionFieldType
        {
            get { return (DdpFieldCode)ar[FrameVersionTypeOffset]; }
            set { ar[FrameVersionTypeOffset] = Convert.ToByte(value); }
        }

        public byte FrameVersionFieldSize
        {
            get { return ar[FrameVersionSizeOffset]; }
            set { ar[FrameVersionSizeOffset] = (value); }
        }

        internal sealed override ushort FrameVersion
        {
            get
            {
                // Always read and written little-endian, independent of the frame's
                // IsLittleEndian, which defaults to false here.
                return CustomBitConverter.ToUInt16(ar, FrameVersionOffset, true);
            }

            set
            {
                CustomBitConverter.SetBytes(ar, FrameVersionOffset, value, true);
            }
        }

        private DdpFieldCode GuidFieldType
        {
            get { return (DdpFieldCode)ar[GuidDynamicOffset]; }
            set { ar[GuidDynamicOffset] = Convert.ToByte(value); }
        }

        public byte GuidFieldSize
        {
            get { return ar[GuidDynamicOffset + 1]; }
            set { ar[GuidDynamicOffset + 1] = (value); }
        }

        internal sealed override Guid Guid
        {
            get
            {
                // new Guid(byte[]) needs exactly 16 bytes, so this getter succeeds only while
                // GuidFieldSize is 16.
                return new Guid(CustomBitConverter.ToByteArray(ar, GuidDynamicOffset + 2, GuidFieldSize));
            }

            set { CustomBitConverter.SetBytes(ar, GuidDynamicOffset + 2, value.ToByteArray(), 0, GuidFieldSize); }
        }
    }
}
