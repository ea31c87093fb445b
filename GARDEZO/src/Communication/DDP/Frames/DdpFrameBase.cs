/*
 * Shared layout for DDP frames over a buffer. A 4-character identifier sits at 0, a 16-bit frame
 * code at 4, a 16-bit payload length at 6, and the payload follows from 8, all relative to Offset.
 * The constructor either writes this header into a new frame or checks the identifier of received
 * data, throwing if it differs. Version and GUID access is left to subclasses, whose field
 * positions differ.
 */
namespace GARDEZO.Communication.DDP.Frames
{
    using GARDEZO.Communication.DDP.Core;
    using Common.Utils.Base;
    using Common.Utils.Conversion;
    using System;

    public abstract class DdpFrameBase : DataPointerBase
    {
        protected const int GuidSize = 16;
        protected const ushort CurrentVersion = 2;

        private const string FrameHeaderIdentifier = "DVKT";

        private const int FrameIdentifierSize = 4;

        private const int FrameCodeOffset = 4;
        private const int FrameCodeSize = 2;

        private const int PayloadLengthOffset = FrameCodeOffset + FrameCodeSize;
        private const int PayloadLengthSize = 2;

        protected const int PayloadOffset = PayloadLengthOffset + PayloadLengthSize;
        /// <summary>
        /// Equal to PayloadOffset, both 8: the header ends where the payload begins.
        /// </summary>
        protected const int FrameHeaderSize = PayloadLengthOffset + PayloadLengthSize;

        internal DdpFrameType ExpectedFrameType;

        internal DdpFrameBase(
            DdpFrameType frameType,
            byte[] data,
            int offset,
            bool isLittleEndian,
            bool initDefaults = false) : base(data, offset, isLittleEndian)
        {
            // The base constructor runs before the subclass body, so the header is written or
            // checked before any subclass field is touched.
            if (initDefaults)
            {
                FrameType = frameType;
                // The payload length is the whole buffer minus 8; Convert.ToUInt16 throws
                // OverflowException if the data is shorter than 8 bytes or leaves more than 65535.
                PayloadLength = Convert.ToUInt16(data.Length - FrameHeaderSize);
                FrameHeader = FrameHeaderIdentifier;
            }
            else
            {
                // Received frames must start with the identifier; any other four bytes raise an
                // exception, which DDP.AnswerReceived catches and logs.
                if (FrameHeader != FrameHeaderIdentifier)
                {

                    throw new Exception($"Illegal Ddp Frame header! {CustomBitConverter.ToString(data, 0, FrameIdentifierSize)}");
                }

                // Records the frame code found in the received data.
                ExpectedFrameType = FrameType;
            }
        }

        internal string FrameHeader
        {
            get
            {
                return CustomBitConverter.ToString(ar, Offset, FrameIdentifierSize);
            }

            set
            {
                CustomBitConverter.SetBytes(ar, Offset, value, FrameIdentifierSize, false);
            }
        }

        internal DdpFrameType FrameType
        {
            get
            {
                // Read with IsLittleEndian, which both frame classes default to false.
                return (DdpFrameType)CustomBitConverter.ToUInt16(ar, Offset + FrameCodeOffset, IsLittleEndian);
            }

            set
            {
                CustomBitConverter.SetBytes(ar, Offset + FrameCodeOffset, (ushort) value, IsLittleEndian);
            }
        }

        protected ushort PayloadLength
        {
            get
            {
                return CustomBitConverter.ToUInt16(ar, Offset + PayloadLengthOffset, IsLittleEndian);
            }

            set
            {
                CustomBitConverter.SetBytes(ar, Offset + PayloadLengthOffset, value, IsLittleEndian);
            }
        }

        internal abstract ushort FrameVersion { get; set; }
        internal abstract Guid Guid { get; set; }
        /// <summary>
        /// Returns ar, the buffer every accessor reads and writes; DDP.Scan transmits it.
        /// </summary>
        internal byte[] GetAsBytes => ar;
    }
}
