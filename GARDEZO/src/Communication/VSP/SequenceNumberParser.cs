/*
 * Adds and strips VSP sequence numbers around frames, using a Sequence object that the constructor
 * takes or creates. GetRawData stamps outgoing data frames with the local number and outgoing
 * acknowledgements with the remote number. GetData checks incoming frames against the same state
 * and delivers one only when it is new or acknowledges the last frame sent. Sequence mode switches
 * on and off from the flag bit in received frames longer than six bytes; while it is off, both
 * methods pass data through unchanged.
 */
using System;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Communication.VSP
{
    public class SequenceNumberParser
    {
        private readonly Sequence _sequence;
        private readonly ILogger _logger;
        private readonly bool _isLittleEndian;
        public SequenceNumberParser(ILogger logger, bool isLittleEndian = false, Sequence sequence = null)
        {
            _isLittleEndian = isLittleEndian;
            _sequence = sequence ?? new Sequence();
            _logger = logger;
        }

        public byte[] GetRawData(byte[] data)
        {
            if (!_sequence.SequenceNumbersUsed)
            {
                return data;
            }

            int seqLength = 1;
            byte[] rawData;

            // Frames over two bytes are data frames; two-byte ones are acknowledgements, which
            // grow by four bytes to the six-byte form that GetData treats as supervisory.
            if (data.Length > 2)
            {
                //Sequence numbers are included only for non supervisory frames
                rawData = new byte[data.Length + VspCodes.NumberOfSequenceBytes];

                //Set sequnce type flag
                seqLength = VspCodes.IndexOfFirstUnusedByteInVsp;
                rawData[0] = data[(int) VspIndexes.Start1Index];
                rawData[1] = data[(int) VspIndexes.Start2Index];
                // Sets the sequence flag in the protocol type byte, the bit GetData looks for to
                // switch sequence mode on.
                rawData[2] = (byte)(data[(int) VspIndexes.ProtocolTypeIndex] | VspCodes.MaskForSequenceFlag);

                rawData[3] = 0x80;//setting sequency number as used
                rawData[4] = data[(int) VspIndexes.NumberOfBytesIndex];
                _logger.DebugWithFormat("Local sequence number used is {0}", _sequence.LocalSequence);
                //Set sequence number
                CustomBitConverter.SetBytes(rawData, seqLength, _sequence.LocalSequence++, _isLittleEndian);
                // The post-increment above writes the current local number and stores the next, so
                // sending with 7 leaves 8; through the setter, 0x7FFFFFFF is followed by 0. The
                // flag stays set until GetData handles an acknowledgement.
                _sequence.WaitingForAckNak = true;

                //Set ASDU if exists, CRC always exists
                Buffer.BlockCopy(data, seqLength - 1, rawData, seqLength + VspCodes.NumberOfBytesInSequence, data.Length - (seqLength -1));
            }
            else
            {
                //This is a supervisory frame so ACK is required immediately
                rawData = new byte[data.Length + 4];

                // The acknowledgement echoes the last accepted remote number after the first byte,
                // and the frame's second byte goes after the number.
                Buffer.BlockCopy(data , 0, rawData, 0, seqLength);
                CustomBitConverter.SetBytes(rawData, seqLength, _sequence.RemoteSequence, _isLittleEndian);

                //Adding VSP ACK 
                Buffer.BlockCopy(data, seqLength, rawData, seqLength + VspCodes.NumberOfBytesInSequence, data.Length - seqLength);
            }

            return rawData;
        }

        /// <summary>
        /// Returns true with data to hand on, or false with null data when the frame is dropped.
        /// </summary>
        public bool GetData(byte[] rawData, out byte[] data)
        {
            // Mode changes are read only from frames over six bytes, because shorter ones are
            // acknowledgements without the header flag byte.
            if (!_sequence.SequenceNumbersUsed && rawData.Length > 6
                && (rawData[2] & VspCodes.MaskForSequenceFlag) == VspCodes.MaskForSequenceFlag && rawData[3] == 0x80)
            {
                _sequence.SequenceNumbersUsed = true;
                _logger.DebugWithFormat("Started using sequence numbers.");
            }
            else if(_sequence.SequenceNumbersUsed && rawData.Length > 6
                && ((rawData[2] & VspCodes.MaskForSequenceFlag) != VspCodes.MaskForSequenceFlag))
            {
                _sequence.SequenceNumbersUsed = false;
                _logger.DebugWithFormat("Stopped using sequence numbers.");
            }

            if (!_sequence.SequenceNumbersUsed)
            {
                data = rawData;
                return true;
            }

            data = null;

            if (rawData.Length > 6)
            {
                //Sequence numbers are included only for non supervisory frames
                var remoteSequence = CustomBitConverter.ToUInt32(rawData, VspCodes.IndexOfSequenceInReceivedVsp, _isLittleEndian) & 0x7FFFFFFF;
                // Equal numbers are accepted: with 5 stored, 5 or 6 is delivered, while 4 is
                // dropped and still becomes the stored number.
                if (remoteSequence >= _sequence.RemoteSequence) // accepted
                {
                    _sequence.RemoteSequence = remoteSequence;
                    _logger.DebugWithFormat("Remote sequence number changed to {0}", remoteSequence);
                    // The result drops the sequence bytes, clears the flag and moves the length
                    // byte from index 4 back to index 3, undoing the layout GetRawData builds.
                    data = new byte[rawData.Length - VspCodes.NumberOfSequenceBytes];

                    //Skip sequence numbers and reset flag in the header
                    data[0] = rawData[0];
                    data[1] = rawData[1];
                    data[2] = (byte)(rawData[2] & (~VspCodes.MaskForSequenceFlag));
                    data[3] = rawData[4];

                    Buffer.BlockCopy(rawData, VspCodes.IndexOfFirstUnusedByteInReceivedVsp, data, VspCodes.MinVspMessageSize,
                        rawData.Length - VspCodes.NumberOfSequenceBytes - VspCodes.MinVspMessageSize);

                    return true;
                }

                _sequence.RemoteSequence = remoteSequence;
                _logger.DebugWithFormat("Remote sequence number changed to {0}", remoteSequence);
                return false; //ignore, because it was already received
            }
            else
            {
                //This is a supervisory frame so ACK is required immediately
                var sequence = CustomBitConverter.ToUInt32(rawData, 1, _isLittleEndian) & 0x7FFFFFFF;

                // The number sits at index 1 and the acknowledgement character at index 5,
                // matching the six-byte form GetRawData produces.
                _logger.DebugWithFormat("Received sequence number {0} on ACK/NAK", sequence);

                if (!_sequence.WaitingForAckNak)
                {
                    //if we don't wait for any ACK, just drop it.
                    return false;
                }

                // LocalSequence was post-incremented on send, so a frame sent with 7 is
                // acknowledged by 7 while 8 is stored; the result is rebuilt as the two-byte form
                // without the number.
                if (sequence + 1 == _sequence.LocalSequence)
                {
                    _sequence.WaitingForAckNak = false;
                    data = new byte[2];
                    data[0] = rawData[0];
                    data[1] = rawData[5];
                    return true;
                }

                // The peer reports a number beyond the last one sent; the local counter takes that
                // number and the acknowledgement is dropped.
                if (sequence + 1 > _sequence.LocalSequence)
                {
                    _sequence.WaitingForAckNak = false;
                    _sequence.LocalSequence = sequence;
                    _logger.DebugWithFormat("Local sequence number changed to {0}", sequence);
                    return false;
                }

                _sequence.WaitingForAckNak = false;
                // will be resent
                return false;
            }
        }
    }
}
