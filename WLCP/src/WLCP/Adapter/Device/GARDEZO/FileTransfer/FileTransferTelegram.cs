/*
 * Wraps a byte buffer as a file-transfer telegram: a 16-byte header followed by a payload. Fields
 * are read and written in place through CustomBitConverter in the chosen byte order. Outgoing
 * telegrams allocate their own buffer and take the next sequence number from a counter shared by
 * all instances. Received telegrams wrap the given array. Payload holds data the protocol
 * reassembled, separately from that buffer.
 */
using WLCP.Core.Connection;
using GARDEZO.Common.Utils.Conversion;

namespace WLCP.Adapter.Device.GARDEZO.FileTransfer
{
    public class FileTransferTelegram
    {
        /// <summary>
        /// Shared by all instances; each newly allocated telegram takes the current value and
        /// advances it.
        /// </summary>
        private static uint _sequenceNbrCounter = 1;
        private readonly byte[] _data;
        private readonly int _offset;
        private const int HeaderLength = 16;
        private readonly bool _isLittleEndian;

        /// <summary>
        /// offset locates the header inside the buffer. When rawData is given, the array itself is
        /// kept and no header field is written.
        /// </summary>
        public FileTransferTelegram(byte[] rawData = null, int offset = 0, int payloadLength = 0, bool useHeader = true, bool isLittleEndian = true)
        {
            _offset = offset;
            UseHeader = useHeader;
            _isLittleEndian = isLittleEndian;

            if (rawData == null)
            {
                _data = new byte[HeaderLength + payloadLength];
                PayLoadSize = payloadLength;
                SequenceNbr = _sequenceNbrCounter++;
            }
            else
            {
                _data = rawData;
            }
        }

        public bool UseHeader { get; }

        /// <summary>
        /// Header layout from offset: opcode 0-1, file id 2, file type 3, sequence 4-7, status
        /// 8-11, payload size 12-15.
        /// </summary>
        public FileTransferOpcode OpCode
        {
            get => (FileTransferOpcode) CustomBitConverter.ToUInt16(_data, _offset, _isLittleEndian);
            set => CustomBitConverter.SetBytes(_data, _offset, (ushort)value, _isLittleEndian);
        }

        public byte FileId
        {
            get => CustomBitConverter.ToByte(_data, _offset + 2, _isLittleEndian);
            set => CustomBitConverter.SetBytes(_data, _offset + 2, value, _isLittleEndian);
        }

        public byte FileType
        {
            get => CustomBitConverter.ToByte(_data, _offset + 3, _isLittleEndian);
            set => CustomBitConverter.SetBytes(_data, _offset + 3, value, _isLittleEndian);
        }

        public uint SequenceNbr
        {
            get => CustomBitConverter.ToUInt32(_data, _offset + 4, _isLittleEndian);
            set => CustomBitConverter.SetBytes(_data, _offset + 4, value, _isLittleEndian);
        }

        public FileTransferStatusCode Status
        {
            set => CustomBitConverter.SetBytes(_data, _offset + 8, (sbyte) value, _isLittleEndian);
            get => (FileTransferStatusCode)CustomBitConverter.ToInt32(_data, _offset + 8, _isLittleEndian);
        }

        public int PayLoadSize
        {
            get => CustomBitConverter.ToInt32(_data, _offset + 12, _isLittleEndian);
            private set => CustomBitConverter.SetBytes(_data, _offset + 12, value, _isLittleEndian);
        }
        
        /// <summary>
        /// Exactly PayLoadSize bytes after the header as declared. RawDataWithoutHeader instead
        /// returns everything the buffer holds after the header.
        /// </summary>
        public byte[] MessageData
        {
            get => CustomBitConverter.ToByteArray(_data, _offset + HeaderLength, PayLoadSize);
            set => CustomBitConverter.SetBytes(_data, _offset + HeaderLength, value, 0, value.Length);
        }

        public byte[] RawData => _data;

        public byte[] RawDataWithoutHeader => CustomBitConverter.ToByteArray(_data, _offset + HeaderLength,
            _data.Length - _offset - HeaderLength);

        /// <summary>
        /// With a header, returns the header plus the declared payload. Without one, returns the
        /// whole buffer, which is how WriteFile sends raw file pieces.
        /// </summary>
        public byte[] AsBinary => UseHeader ? CustomBitConverter.ToByteArray(_data, _offset, PayLoadSize + HeaderLength) : _data;

        public byte[] Payload { get; set; }
    }
}
