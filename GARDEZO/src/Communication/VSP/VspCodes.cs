namespace GARDEZO.Communication.VSP
{
    /// <summary>
    /// Sizes, positions and the flag of the sequence numbering that SequenceNumberParser adds to a
    /// frame. A numbered frame is Start1 Start2 Type|flag 0x80 Count, then the 4-byte sequence
    /// number, then the rest of the plain frame; a plain frame is Start1 Start2 Type Count and the
    /// rest. Each size follows from that layout.
    /// </summary>
    public static class VspCodes
    {
        /// <summary>
        /// Bytes in one sequence number.
        /// </summary>
        public const int NumberOfBytesInSequence = 4;

        /// <summary>
        /// Bytes a numbered frame adds: the 0x80 used marker and the sequence number.
        /// </summary>
        public const int NumberOfSequenceBytes = 1 + NumberOfBytesInSequence;

        /// <summary>
        /// Header of a plain frame: Start1, Start2, type and count.
        /// </summary>
        public const int MinVspMessageSize = 4;

        /// <summary>
        /// First byte after the numbered header (Start1, Start2, type, 0x80, count) of a frame being
        /// sent; the sequence number goes here.
        /// </summary>
        public const int IndexOfFirstUnusedByteInVsp = MinVspMessageSize + 1;

        /// <summary>
        /// Position of the sequence number in a received numbered frame.
        /// </summary>
        public const int IndexOfSequenceInReceivedVsp = IndexOfFirstUnusedByteInVsp;

        /// <summary>
        /// First byte after the sequence number of a received numbered frame.
        /// </summary>
        public const int IndexOfFirstUnusedByteInReceivedVsp = IndexOfSequenceInReceivedVsp + NumberOfBytesInSequence;

        /// <summary>
        /// Bit in the type byte that marks a numbered frame. The type byte of an HMI frame is its
        /// operator byte, whose free bit this is: the high bits are the operator, 0x04 the 2-bit
        /// counter flag and 0x03 the counter (MessageOperator, MessageParser.Add2bitCounter).
        /// </summary>
        public const int MaskForSequenceFlag = 0x08;
    }
}
