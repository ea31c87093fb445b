using System.Buffers.Binary;
using System.Runtime.InteropServices;

namespace GARDEZO.Device.NXP.Datalogger
{
    /// <summary>
    /// Trigger information of one recording, as the drive sends it: a 56-byte information block
    /// followed by the settings header the recording ran with (the layout NXPDataloggerSettings
    /// reads). With the 108-byte header of the default datalogger that is the 164 bytes
    /// (Version.RequestTrigV164) ReadTriggInfo asks for; the Long datalogger's 64-byte header gives
    /// its 120 (Version.RequestLongTrigV120). Multi-byte fields are most significant byte first on
    /// the wire, so Unmarshal is followed by SwapEndianness.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct NXPDataloggerTriggInfoStruct
    {
        private const int SignalsPerGroup = 8;

        /// <summary>
        /// Start address of the recording memory.
        /// </summary>
        public int start;

        /// <summary>
        /// End address of the recording memory, exclusive.
        /// </summary>
        public int end;

        /// <summary>
        /// Address of the oldest record of the ring buffer.
        /// </summary>
        public int current;

        /// <summary>
        /// Bytes from one record to the next.
        /// </summary>
        public int recordSize;

        /// <summary>
        /// Number of records logged.
        /// </summary>
        public int sampleCount;

        /// <summary>
        /// Number of those records logged after the trigger.
        /// </summary>
        public int postSamples;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        private byte[] _reserved;

        // Settings header from here on; the comments give header offsets.

        /// <summary>
        /// 0x00 version and 0x04 the eight signal references.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x24)]
        private byte[] _signalReferences;

        /// <summary>
        /// 0x24: data types of the first eight signals, 0 for an unused signal.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SignalsPerGroup)]
        public byte[] type;

        /// <summary>
        /// 0x2C trigger reference, level and signal attributes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x0A)]
        private byte[] _trigger;

        /// <summary>
        /// 0x36: sample rate setting; the sampling period is (samplingRate + 1) ms.
        /// </summary>
        public ushort samplingRate;

        /// <summary>
        /// 0x38 trigger operation, position, type, attributes and status.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x08)]
        private byte[] _triggerSettings;

        /// <summary>
        /// 0x40: number of signals after the first eight (default datalogger only).
        /// </summary>
        public ushort nrExtraSignals;

        /// <summary>
        /// 0x42 references of the extra signals.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 0x20)]
        private byte[] _extraReferences;

        /// <summary>
        /// 0x62: data types of the extra signals.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = SignalsPerGroup)]
        public byte[] extraType;

        /// <summary>
        /// 0x6A attributes of the extra signals.
        /// </summary>
        public ushort extraAttributes;

        /// <summary>
        /// Copy with every multi-byte field byte-reversed, turning the wire order into the
        /// machine order.
        /// </summary>
        public NXPDataloggerTriggInfoStruct SwapEndianness()
        {
            var result = this;
            result.start = BinaryPrimitives.ReverseEndianness(start);
            result.end = BinaryPrimitives.ReverseEndianness(end);
            result.current = BinaryPrimitives.ReverseEndianness(current);
            result.recordSize = BinaryPrimitives.ReverseEndianness(recordSize);
            result.sampleCount = BinaryPrimitives.ReverseEndianness(sampleCount);
            result.postSamples = BinaryPrimitives.ReverseEndianness(postSamples);
            result.samplingRate = BinaryPrimitives.ReverseEndianness(samplingRate);
            result.nrExtraSignals = BinaryPrimitives.ReverseEndianness(nrExtraSignals);
            result.extraAttributes = BinaryPrimitives.ReverseEndianness(extraAttributes);
            return result;
        }
    }
}
