/*
 * Converts HMI messages to and from serial byte frames and cuts frames out of a receive buffer.
 * Outgoing messages are split into blocks of at most MaxBlockDataSize data bytes. Each block gets
 * a two-byte header, an optional 2-bit send counter, a checksum over the unstuffed payload and DLE
 * stuffing, and is wrapped as DLE STX … DLE ETB/ETX checksum. Incoming bytes go through
 * GetNextFrame, which cuts one frame and removes stuffing; GetHmiFrameType classifies it and
 * ParseHmiFramesToMessage joins a run of data frames into one message. The send counter is
 * instance state shared by data frames and NULL_M frames.
 */
using System;
using System.Collections.Generic;

namespace GARDEZO.Communication.HMIProtocol.Utils
{
    internal class MessageParser
    {
        /// <summary>
        /// Upper limit of data bytes per block; zero makes ParseHmiMessageToFrames throw
        /// DivideByZeroException.
        /// </summary>
        uint _maxBlockDataSize;
        /// <summary>
        /// Current 2-bit send counter, kept in 0–3 and advanced once for each frame it is stamped
        /// into.
        /// </summary>
        byte _twoBitSendCounter;
        private bool _2BitCounterOn = true;

        public MessageParser(uint maxBlockDataSize)
        {
            _maxBlockDataSize = maxBlockDataSize;
        }

        /// <summary>
        /// Returns one frame per block in send order; only the last ends with DLE ETX, the others
        /// with DLE ETB. While the counter is on, each call advances it once per frame.
        /// </summary>
        public IList<byte[]> ParseHmiMessageToFrames(HmiMessage message)
        {
            IList<byte[]> list = new List<byte[]>();
            // Stays HMI_OPER_BLOCK if the message type matches no case.
            MessageOperator messageOperator = MessageOperator.HMI_OPER_BLOCK;

            switch (message.Type)
            {
                case MessageType.WRITE:
                    messageOperator = MessageOperator.HMI_OPER_WRITE;
                    break;
                case MessageType.WRITE_WITH_ANSWER:
                    messageOperator = MessageOperator.HMI_OPER_WRITE_WITH_RESPONSE;
                    break;
                case MessageType.READ:
                    messageOperator = MessageOperator.HMI_OPER_READ;
                    break;
                case MessageType.ANSWER:
                    messageOperator = MessageOperator.HMI_OPER_ANSWER;
                    break;
                default:
                    break;
            }


            // Rounds the block count up. With 10-byte blocks, 25 data bytes give 25/10 = 2, and
            // since 20 < 25 with remainder 5 a third block is added; 20 bytes give exactly 2.
            // Empty data still yields one block. Convert.ToByte throws OverflowException if the
            // count before rounding exceeds 255.
            byte blocksNum = Convert.ToByte(message.Data.Length / _maxBlockDataSize);

            if (blocksNum == 0)
            {
                blocksNum = 1;
            }

            if ((blocksNum * _maxBlockDataSize) < message.Data.Length && message.Data.Length % (blocksNum * _maxBlockDataSize) != 0)
            {
                blocksNum++;
            }

            for (byte i = 1; i <= blocksNum; i++)
            {
                byte[] payload;
                byte checksum;

                // Every block but the last is full, holding exactly MaxBlockDataSize data bytes
                // after the two header bytes.
                if (i != blocksNum)
                {
                    payload = new byte[_maxBlockDataSize + 2];

                    // The first block carries the operator and object; later blocks carry 0x00 and
                    // their zero-based block index, which ParseHmiFramesToMessage checks on
                    // receipt.
                    if (i == 1)
                    {
                        payload[0] = (byte)messageOperator;
                        payload[1] = message.Object;
                    }
                    else
                    {
                        payload[0] = 0x00;
                        payload[1] = (byte)(i - 1);
                    }

                    Array.Copy(message.Data, (i - 1) * (payload.Length - 2), payload, 2, payload.Length - 2);
                    // Counter and checksum are applied before stuffing, so the checksum covers the
                    // unstuffed bytes.
                    Add2bitCounter(ref payload);
                    checksum = ChecksumGenerator.CalculateChecksum(payload);

                    //stuffing
                    payload = AddExtraDlEs(payload);

                    // Five framing bytes: DLE STX in front, then DLE ETB and the unstuffed
                    // checksum at the end.
                    byte[] frame = new byte[payload.Length + 5];
                    Array.Copy(payload, 0, frame, 2, payload.Length);
                    frame[0] = (byte) SpecificCharacter.DLE;
                    frame[1] = (byte) SpecificCharacter.STX;
                    frame[frame.Length - 3] = (byte)SpecificCharacter.DLE;
                    frame[frame.Length - 2] = (byte) SpecificCharacter.ETB;
                    frame[frame.Length - 1] = checksum;
                    list.Add(frame);
                }
                else
                {
                    // The last block holds the remainder: 25 bytes with 10-byte blocks leaves 25 -
                    // 2*10 = 5 data bytes, plus the two header bytes.
                    payload = new byte[message.Data.Length - (blocksNum - 1) * _maxBlockDataSize + 2];

                    if (i == 1)
                    {
                        payload[0] = (byte)messageOperator;
                        payload[1] = message.Object;
                    }
                    else
                    {
                        payload[0] = 0x00;
                        payload[1] = (byte)(i - 1);
                    }

                    Array.Copy(message.Data, (i - 1) * _maxBlockDataSize, payload, 2, payload.Length - 2);
                    Add2bitCounter(ref payload);
                    checksum = ChecksumGenerator.CalculateChecksum(payload);

                    //stuffing
                    payload = AddExtraDlEs(payload);

                    byte[] frame = new byte[payload.Length + 5];
                    Array.Copy(payload, 0, frame, 2, payload.Length);
                    frame[0] = (byte)SpecificCharacter.DLE;
                    frame[1] = (byte)SpecificCharacter.STX;
                    frame[frame.Length - 3] = (byte)SpecificCharacter.DLE;
                    // ETX marks the final block, which GetHmiFrameType reports as LAST_BLOCK.
                    frame[frame.Length - 2] = (byte)SpecificCharacter.ETX;
                    frame[frame.Length - 1] = checksum;
                    list.Add(frame);
                }
            }

            return list;
        }

        /// <summary>
        /// Classifies a raw frame by its second byte and, for STX frames, by the byte before the
        /// checksum. Expects at least two bytes, and at least four when the second is STX.
        /// </summary>
        public static FrameType GetHmiFrameType(byte[] block)
        {
            if (block[0] != (byte) SpecificCharacter.DLE)
            {
                return FrameType.UNKNOWN;
            }

            byte typeByte = block[1];

            switch (typeByte)
            {
                case (byte) SpecificCharacter.STX:
                    // High nibble 0x80 with object byte 0x00 marks a null frame; the 2-bit counter
                    // only touches the low nibble, so NULL_M still matches. Length tells the two
                    // apart: 7 bytes for NULL_NX and 8 for NULL_M, as the Generate methods build
                    // them.
                    if ((block[2] & 0xF0) == 0x80 && block[3] == 0x00)
                    {
                        switch (block.Length)
                        {
                            case 7:
                                return FrameType.NULL_NX;
                            case 8:
                                return FrameType.NULL_M;
                        }
                        return FrameType.UNKNOWN;
                    }
                    // Data frames end with DLE, ETB or ETX, then the checksum, so the terminator
                    // sits at the second-to-last index.
                    typeByte = block[block.Length - 2];

                    switch (typeByte)
                    {
                        case (byte) SpecificCharacter.ETX:
                            return FrameType.LAST_BLOCK;
                        case (byte) SpecificCharacter.ETB:
                            return FrameType.BLOCK;
                        default:
                            return FrameType.UNKNOWN;
                    }
                case (byte) SpecificCharacter.ACK:
                    return FrameType.ACK;
                case (byte) SpecificCharacter.NAK:
                    return FrameType.NAK;
                default:
                    return FrameType.UNKNOWN;
            }
        }

        /// <summary>
        /// Cuts one complete frame from the front of the receive list, removing its bytes, and
        /// returns it destuffed through hmiFrame. FrameNotComplete keeps the frame's bytes in place
        /// for a later call once more bytes arrive; FrameError means bytes were thrown away.
        /// </summary>
        public FrameParserCode GetNextFrame(ref List<byte> messageBuffer, out byte[] hmiFrame)
        {
            hmiFrame = null;

            if (messageBuffer.Count < 2)
            {
                return FrameParserCode.FrameNotComplete;
            }

            // Drops leading bytes until a DLE starts the buffer; the loop exits only through the
            // break or the empty-buffer return, so a buffer with no DLE ends up empty with
            // FrameError.
            do
            {
                if (messageBuffer.Count == 0)
                {
                    return FrameParserCode.FrameError;
                }

                if (messageBuffer[0] == (byte) SpecificCharacter.DLE)
                {
                    break;
                }

                messageBuffer.Remove(messageBuffer[0]);
            } while (messageBuffer.Count >= 0);

            if (messageBuffer.Count < 2)
            {
                return FrameParserCode.FrameNotComplete;
            }

            // ACK and NAK frames are just DLE plus one character: two bytes with no checksum.
            if (messageBuffer[1] == (byte)SpecificCharacter.ACK || messageBuffer[1] == (byte)SpecificCharacter.NAK)
            {
                hmiFrame = new byte[2];

                int i;

                for (i = 0; i < 2; i++)
                {
                    hmiFrame[i] = messageBuffer[i];
                }

                for (i = 0; i < 2; i++)
                {
                    messageBuffer.Remove(messageBuffer[0]);
                }

                return FrameParserCode.FrameComplete;
            }

            // Seven bytes is the shortest STX frame, the NULL_NX frame.
            if (messageBuffer.Count < 7)
            {
                return FrameParserCode.FrameNotComplete;
            }

            bool dlEescaped = false;

            if (messageBuffer[1] == (byte) SpecificCharacter.STX)
            {
                // Scanning starts at index 4 because the header bytes at 2 and 3 are not stuffed
                // and may equal DLE. Each DLE flips the flag, so a stuffed DLE DLE pair leaves it
                // clear and an ETB or ETX after it is data; only a terminator after an odd DLE run
                // ends the frame.
                for (int i = 4; i < messageBuffer.Count; i++)
                {
                    if (messageBuffer[i] == (byte) SpecificCharacter.DLE)
                    {
                        dlEescaped = !dlEescaped;
                    }

                    if ((messageBuffer[i] == (byte) SpecificCharacter.ETB || messageBuffer[i] == (byte)SpecificCharacter.ETX) && dlEescaped)
                    {
                        // The checksum follows the terminator, so the frame is i + 2 bytes long;
                        // if it has not arrived yet the scan goes on and may end with
                        // FrameNotComplete.
                        if (messageBuffer.Count >= i + 2)
                        {
                            int hmiFrameDataSize = i + 2;
                            hmiFrame = new byte[hmiFrameDataSize];

                            for (int j = 0; j < hmiFrameDataSize; j++)
                            {
                                hmiFrame[j] = messageBuffer[j];
                            }

                            for (int j = 0; j < hmiFrameDataSize; j++)
                            {
                                messageBuffer.Remove(messageBuffer[0]);
                            }

                            hmiFrame = RemoveExtraDLEs(hmiFrame);

                            return FrameParserCode.FrameComplete;
                        }
                    }
                }

                return FrameParserCode.FrameNotComplete;
            }

            // A DLE followed by anything but ACK, NAK or STX is dropped together with that byte,
            // so the next call resynchronises on a later DLE.
            for (int k = 0; k < 2; k++)
            {
                messageBuffer.Remove(messageBuffer[0]);
            }

            return FrameParserCode.FrameError;
        }

        /// <summary>
        /// Joins destuffed data frames, in order, into one message and clears the passed list both
        /// on success and on index mismatch. Each frame has seven framing and header bytes, so
        /// frames of 17 and 12 bytes give 10 + 5 = 15 data bytes. Returns null if a later frame's
        /// index byte differs from its position; an empty list returns a message without Data
        /// assigned.
        /// </summary>
        public static HmiMessage ParseHmiFramesToMessage(List<byte[]> hmiFrames)
        {
            HmiMessage hmiMessage = new HmiMessage();
            uint dataBlockSize = 0;
            uint blockNumber = 0;
            uint arrayIndex = 0;

            for (int i = 0; i < hmiFrames.Count; i++)
            {
                dataBlockSize += (uint)(hmiFrames[i].Length - 7);
            }

            byte[] fullData = new byte[dataBlockSize];
            int framesLeft = hmiFrames.Count;

            foreach (byte[] block in hmiFrames)
            {
                if (blockNumber == 0)
                {
                    // Masking off the low nibble removes the 2-bit counter bits before matching
                    // the operator; an unmatched value leaves Type at its default.
                    switch ((byte) (block[2] & 0xF0))
                    {
                        case (byte) MessageOperator.HMI_OPER_WRITE:
                            hmiMessage.Type = MessageType.WRITE;
                            break;
                        case (byte) MessageOperator.HMI_OPER_WRITE_WITH_RESPONSE:
                            hmiMessage.Type = MessageType.WRITE_WITH_ANSWER;
                            break;
                        case (byte) MessageOperator.HMI_OPER_READ:
                            hmiMessage.Type = MessageType.READ;
                            break;
                        case (byte) MessageOperator.HMI_OPER_ANSWER:
                            hmiMessage.Type = MessageType.ANSWER;
                            break;
                    }

                    hmiMessage.Object = block[3];
                }
                else
                {
                    if (block[3] != blockNumber)
                    {
                        hmiFrames.Clear();
                        return null;
                    }
                }

                // Data lies between the header at indexes 2–3 and the trailing DLE, terminator and
                // checksum.
                for (int i = 4; i < block.Length - 3; i++)
                {
                    fullData[arrayIndex++] = block[i];
                }
                blockNumber++;
                framesLeft--;

                if (framesLeft == 0)
                {
                    hmiMessage.Data = fullData;
                    break;
                }
            }
            hmiFrames.Clear();

            return hmiMessage;
        }

        /// <summary>
        /// Doubles every DLE from index 2 on, leaving the operator and object header bytes
        /// unstuffed: [op, obj, DLE, A] becomes [op, obj, DLE, DLE, A]. Returns the same array when
        /// there is nothing to double.
        /// </summary>
        private static byte[] AddExtraDlEs(byte[] inArray)
        {
            uint newLenght = 0;

            for (int i = 2; i < inArray.Length; i++)
            {
                if (inArray[i] == (byte) SpecificCharacter.DLE)
                {
                    newLenght++;
                }
            }

            if (newLenght == 0)
            {
                return inArray;
            }

            var outArray = new byte[inArray.Length + newLenght];
            uint j = 0;

            for (int i = 0; i < inArray.Length; i++)
            {
                outArray[j++] = inArray[i];
                if (inArray[i] == (byte) SpecificCharacter.DLE && i > 1)
                {
                    outArray[j++] = inArray[i];
                }
            }

            return outArray;
        }

        /// <summary>
        /// Undoes stuffing on a whole received frame. Counts DLEs only between the header and the
        /// trailing DLE, terminator and checksum; each stuffed pair adds two, so halving gives the
        /// bytes to drop: DLE STX op obj A DLE DLE B DLE ETX chk, 11 bytes, becomes 10.
        /// </summary>
        private byte[] RemoveExtraDLEs(byte[] inArray)
        {
            uint newLenght = 0;

            for (int i = 4; i < inArray.Length - 3; i++)
            {
                if (inArray[i] == (byte) SpecificCharacter.DLE)
                {
                    newLenght++;
                }
            }

            if (newLenght == 0)
            {
                return inArray;
            }

            newLenght = newLenght / 2;
            var outArray = new byte[inArray.Length - newLenght];
            byte prevByte = 0;
            uint j = 0;

            try
            {
                for (int i = 0; i < inArray.Length; i++)
                {
                    outArray[j++] = inArray[i];

                    if (i < 4 && i >= inArray.Length - 3)
                    {
                        continue;
                    }


                    // On the second DLE of a pair j steps back so the next byte overwrites the
                    // duplicate; clearing prevByte makes a third DLE start a new pair instead of
                    // joining this one.
                    if (inArray[i] == (byte) SpecificCharacter.DLE && prevByte == (byte) SpecificCharacter.DLE)
                    {
                        j--;
                        prevByte = 0;
                        continue;
                    }
                    prevByte = inArray[i];
                }
            }
            catch (Exception)
            {
                // If the output array overflows, the exception is swallowed and the frame comes
                // back still stuffed.
                return inArray;
            }

            return outArray;
        }

        /// <summary>
        /// Two-byte acknowledgement frame, the form GetNextFrame cuts off and GetHmiFrameType
        /// reports as ACK.
        /// </summary>
        public static byte[] GenerateAckMessage()
        {
            byte[] message = new byte[2];
            message[0] = (byte) SpecificCharacter.DLE;
            message[1] = (byte) SpecificCharacter.ACK;

            return message;
        }

        public static byte[] GenerateNakMessage()
        {
            byte[] message = new byte[2];
            message[0] = (byte)SpecificCharacter.DLE;
            message[1] = (byte)SpecificCharacter.NAK;

            return message;
        }

        /// <summary>
        /// Builds the 8-byte NULL_M frame: content 0x80 0x00 0x00 stamped with the send counter,
        /// checksum over those three bytes. Advances the counter like a data frame.
        /// </summary>
        public byte[] GenerateNullMMessage()
        {
            byte[] tmpContent = new byte[3];
            byte[] message = new byte[8];

            tmpContent[0] = 0x80;
            tmpContent[1] = 0x00;
            tmpContent[2] = 0x00;

            Add2bitCounter(ref tmpContent);

            message[0] = (byte)SpecificCharacter.DLE;
            message[1] = (byte)SpecificCharacter.STX;
            message[2] = tmpContent[0];
            message[3] = tmpContent[1];
            message[4] = tmpContent[2];
            message[5] = (byte)SpecificCharacter.DLE;
            message[6] = (byte)SpecificCharacter.ETX;
            message[7] = ChecksumGenerator.CalculateChecksum(tmpContent);

            return message;
        }

        /// <summary>
        /// Builds the 7-byte NULL_NX frame with content 0x80 0x00; it carries no counter bits and
        /// leaves the counter unchanged.
        /// </summary>
        public byte[] GenerateNullNXMessage()
        {
            byte[] tmpContent = new byte[2];
            byte[] message = new byte[7];

            tmpContent[0] = 0x80;
            tmpContent[1] = 0x00;

            message[0] = (byte)SpecificCharacter.DLE;
            message[1] = (byte)SpecificCharacter.STX;
            message[2] = 0x80;
            message[3] = 0x00;
            message[4] = (byte)SpecificCharacter.DLE;
            message[5] = (byte)SpecificCharacter.ETX;
            message[6] = ChecksumGenerator.CalculateChecksum(tmpContent);

            return message;
        }

        /// <summary>
        /// Wraps 3 back to 0, so successive frames carry 0, 1, 2, 3, 0 and so on.
        /// </summary>
        private void IncreaseTwoBitSendCounter()
        {
            _twoBitSendCounter++;

            if (_twoBitSendCounter >= 4)
            {
                _twoBitSendCounter = 0;
            }
        }

        private void DecreaseTwoBitSendCounter()
        {
            _twoBitSendCounter--;

            if (_twoBitSendCounter < 0)
            {
                _twoBitSendCounter = 3;
            }
        }

        /// <summary>
        /// Sets bit 0x04 and ORs the counter into the low two bits of the first byte;
        /// ParseHmiFramesToMessage masks these bits off when reading the operator.
        /// </summary>
        private void Add2bitCounter(ref byte[] message)
        {
            if (_2BitCounterOn)
            {
                message[0] |= 0x04;
                message[0] |= _twoBitSendCounter;
                IncreaseTwoBitSendCounter();
            }
        }

        /// <summary>
        /// When false, frames go out without counter bits and the counter stays where it is.
        /// </summary>
        public bool TwoBitCounterOn
        {
            get
            {
                return _2BitCounterOn;
            }
            set
            {
                _2BitCounterOn = value;
            }
        }

        /// <summary>
        /// Takes effect at the next ParseHmiMessageToFrames call.
        /// </summary>
        public uint MaxBlockDataSize
        {
            get => _maxBlockDataSize;
            set => _maxBlockDataSize = value;
        }
    }
}
