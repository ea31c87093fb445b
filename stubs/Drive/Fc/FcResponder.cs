// Stand-in for the FC protocol slave of a VLT drive: answers parameter telegrams and FCMC file requests.
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.FC.Model;
using GARDEZO.Core.Transport.FC.Protocol;

namespace Drive.Stub.Fc
{
    /// <summary>
    /// The drive's side of one FC byte stream (a TCP connection or a serial line). Bytes go in as
    /// they arrive; the replies to every complete request come out. Telegrams are read and built
    /// with the library's own classes (ParameterCommandBlock, ParameterResponseBlock, McTelegram,
    /// FileBlock), so BCC and CRC are the library's.
    /// </summary>
    public class FcResponder
    {
        /// <summary>
        /// Offsets inside FCMC telegrams after STX, LGE, ADR and the one-byte TLG, as FileRequestBlock,
        /// ReplyToFileBlock and FileBlock lay them out.
        /// </summary>
        private const int McPayloadIndex = 4;
        private const int FileBlockOverhead = 6;
        private const int ParameterPayloadLength = 12;
        private const int StringOffsetInPayload = 8;

        private readonly FcDriveTable _table;
        private readonly List<byte> _buffer = new List<byte>();

        // The file transfer in progress on this stream.
        private byte[] _fileData;
        private int _filePosition;
        private int _burstStart;
        private byte _telegramsInBurst;
        private byte _dataPerTelegram;

        public FcResponder(FcDriveTable table)
        {
            _table = table;
        }

        /// <summary>
        /// Takes the next bytes of the stream and returns the replies to the requests they complete.
        /// Bytes before a start byte (such as the 0xFF filler after each FCMC request) are skipped;
        /// telegrams with a wrong BCC or CRC get no answer, as on a real line.
        /// </summary>
        public byte[] Receive(byte[] data)
        {
            var replies = new List<byte>();
            _buffer.AddRange(data);
            while (true)
            {
                var start = _buffer.FindIndex(b => b == (byte)Telegram.TelegramIdentity.FC || b == (byte)Telegram.TelegramIdentity.FCMC);
                _buffer.RemoveRange(0, start < 0 ? _buffer.Count : start);
                if (_buffer.Count < 2 || _buffer.Count < _buffer[1] + 2)
                {
                    return replies.ToArray();
                }

                var frame = _buffer.GetRange(0, _buffer[1] + 2).ToArray();
                _buffer.RemoveRange(0, frame.Length);
                replies.AddRange(frame[0] == (byte)Telegram.TelegramIdentity.FC ? AnswerParameter(frame) : AnswerFile(frame));
            }
        }

        private byte[] AnswerParameter(byte[] frame)
        {
            var request = new ParameterCommandBlock(frame);
            if (!request.IsBccValid)
            {
                return Array.Empty<byte>();
            }

            lock (_table.SyncRoot)
            {
                var parameter = _table.Find(request.ParameterNumber);
                if (parameter == null)
                {
                    return Error(request, ErrorCode.IllegalParameterNumber);
                }

                switch (request.Command)
                {
                    case ParameterCommand.ReadParameterValue:
                        return ReadValue(request, parameter);
                    case ParameterCommand.WriteParameterRamWord:
                    case ParameterCommand.WriteParameterRamDWord:
                    case ParameterCommand.WriteParameterRamEEpromWord:
                    case ParameterCommand.WriteParameterRamEEpromDWord:
                        return WriteValue(request, parameter);
                    case ParameterCommand.ReadParameterDescriptionElement:
                        return ReadAttribute(request, parameter);
                    case ParameterCommand.ReadWriteText:
                        return request.SetText ? WriteText(request, parameter) : ReadText(request, parameter);
                    default:
                        return Error(request, ErrorCode.RequestNotSupported);
                }
            }
        }

        private byte[] ReadValue(ParameterCommandBlock request, FcParameter parameter)
        {
            if (parameter.IsText)
            {
                return ReadText(request, parameter);
            }

            var indexError = CheckIndex(request, parameter);
            return indexError ?? Value(request, parameter, parameter.Values[request.ParameterIndex]);
        }

        private byte[] WriteValue(ParameterCommandBlock request, FcParameter parameter)
        {
            if (parameter.IsReadOnly)
            {
                return Error(request, ErrorCode.ParameterCannotBeChanged);
            }

            var indexError = CheckIndex(request, parameter);
            if (indexError != null)
            {
                return indexError;
            }

            var value = parameter.FromPwe(request.Value);
            if (value < parameter.LowerLimit || value > parameter.UpperLimit)
            {
                return Error(request, ErrorCode.UpperOrLowerLimitExceeded);
            }

            parameter.Values[request.ParameterIndex] = value;
            return Value(request, parameter, value);
        }

        private byte[] ReadText(ParameterCommandBlock request, FcParameter parameter)
        {
            if (parameter.Texts == null || request.ParameterIndex >= parameter.Texts.Count)
            {
                return Error(request, ErrorCode.NoTextAvailable);
            }

            return Text(request, ParameterResponse.TextTransferred, parameter.Texts[request.ParameterIndex]);
        }

        private byte[] WriteText(ParameterCommandBlock request, FcParameter parameter)
        {
            if (parameter.IsReadOnly)
            {
                return Error(request, ErrorCode.ParameterCannotBeChanged);
            }

            if (parameter.Texts == null || request.ParameterIndex >= parameter.Texts.Count)
            {
                return Error(request, ErrorCode.NoTextAvailable);
            }

            parameter.Texts[request.ParameterIndex] = request.StringValue;
            return Text(request, ParameterResponse.TextTransferred, request.StringValue);
        }

        /// <summary>
        /// The description elements FcDataModelService reads, attribute number in the index.
        /// </summary>
        private byte[] ReadAttribute(ParameterCommandBlock request, FcParameter parameter)
        {
            switch ((ParameterAttribute)request.ParameterIndex)
            {
                case ParameterAttribute.BasicCharacteristics:
                    return Description(request, (uint)(((byte)parameter.Flags << 8) | (byte)parameter.DataType));
                case ParameterAttribute.AdditionalCharacteristics:
                    return Description(request, (uint)parameter.AdditionalFlags);
                case ParameterAttribute.NoOfElements:
                    return Description(request, parameter.Elements);
                case ParameterAttribute.SizeUnit:
                    return Description(request, (uint)(((byte)parameter.ConversionIndex << 8) | parameter.Unit));
                case ParameterAttribute.LowerLimit:
                    return Description(request, (uint)parameter.LowerLimit);
                case ParameterAttribute.UpperLimit:
                    return Description(request, (uint)parameter.UpperLimit);
                case ParameterAttribute.DefaultValue:
                    return Description(request, (uint)parameter.Default);
                case ParameterAttribute.Name:
                    return Text(request, ParameterResponse.ParamDescriptionElementTransferred, parameter.Name);
                case ParameterAttribute.HelpText:
                    return Text(request, ParameterResponse.ParamDescriptionElementTransferred, parameter.HelpText);
                default:
                    return Error(request, ErrorCode.UnknownAttribute);
            }
        }

        /// <summary>
        /// Null when the index names an element of the parameter, else the error reply.
        /// </summary>
        private static byte[] CheckIndex(ParameterCommandBlock request, FcParameter parameter)
        {
            if (request.ParameterIndex < parameter.Values.Length)
            {
                return null;
            }

            return Error(request, parameter.Elements == 0 ? ErrorCode.NoArray : ErrorCode.SubindexCorrupted);
        }

        private static byte[] Value(ParameterCommandBlock request, FcParameter parameter, long value)
        {
            var reply = Reply(request, parameter.IsWord ? ParameterResponse.ParamWordTransferred : ParameterResponse.ParamDWordTransferred);
            reply.Value = parameter.IsWord ? (uint)(value & 0xFFFF) : (uint)value;
            return Seal(reply);
        }

        private static byte[] Description(ParameterCommandBlock request, uint value)
        {
            var reply = Reply(request, ParameterResponse.ParamDescriptionElementTransferred);
            reply.Value = value;
            return Seal(reply);
        }

        private static byte[] Text(ParameterCommandBlock request, ParameterResponse response, string text)
        {
            var bytes = CustomBitConverter.GetBytes(text);
            var reply = Reply(request, response, Math.Max(ParameterPayloadLength, StringOffsetInPayload + bytes.Length));
            reply.StringValueInBytes = bytes;
            return Seal(reply);
        }

        private static byte[] Error(ParameterCommandBlock request, ErrorCode error)
        {
            var reply = Reply(request, ParameterResponse.Error);
            reply.FaultReport = error;
            return Seal(reply);
        }

        /// <summary>
        /// An empty reply telegram of the given payload length (ParameterBlock lays out STX and LGE),
        /// addressed like the request, for the same parameter number and index.
        /// </summary>
        private static ParameterResponseBlock Reply(ParameterCommandBlock request, ParameterResponse response, int payloadLength = ParameterPayloadLength)
        {
            return new ParameterResponseBlock(new ParameterBlock(payloadLength).BinaryData)
            {
                AddresType = request.AddresType,
                Address = request.Address,
                Response = response,
                ParameterNumber = request.ParameterNumber,
                ParameterIndex = request.ParameterIndex
            };
        }

        private static byte[] Seal(Telegram telegram)
        {
            telegram.CalculateChecksum();
            return telegram.BinaryData;
        }

        /// <summary>
        /// FCMC: a FileRequest starts a transfer and is answered with the first burst; a
        /// ReplyToFileTelegram asks for the next burst, or on error for a resend from the failed
        /// telegram. Unknown file ids and other telegram types get no answer.
        /// </summary>
        private byte[] AnswerFile(byte[] frame)
        {
            var request = new McTelegram(frame);
            if (!request.IsBccValid)
            {
                return Array.Empty<byte>();
            }

            switch (request.Type)
            {
                case McTelegram.TelegramType.FileRequest:
                    lock (_table.SyncRoot)
                    {
                        _fileData = _table.GetFile(CustomBitConverter.ToUInt16(frame, McPayloadIndex, false));
                    }
                    _filePosition = 0;
                    _telegramsInBurst = Math.Max((byte)1, frame[McPayloadIndex + 2]);
                    _dataPerTelegram = Math.Max((byte)1, frame[McPayloadIndex + 3]);
                    return _fileData == null ? Array.Empty<byte>() : Burst(request);

                case McTelegram.TelegramType.ReplyToFileTelegram when _fileData != null:
                    switch ((ReplyToFileBlock.Code)frame[McPayloadIndex])
                    {
                        case ReplyToFileBlock.Code.NoError:
                            return Burst(request);
                        case ReplyToFileBlock.Code.Error:
                            // Telegrams are numbered from 1 within a burst.
                            _filePosition = Math.Min(_fileData.Length, _burstStart + Math.Max(0, frame[McPayloadIndex + 1] - 1) * _dataPerTelegram);
                            return Burst(request);
                        default:
                            _fileData = null;
                            return Array.Empty<byte>();
                    }

                default:
                    return Array.Empty<byte>();
            }
        }

        /// <summary>
        /// Up to the burst size of file telegrams from the current position. A telegram shorter than
        /// the data size (even an empty one) ends the file, so the last burst is always shorter than
        /// the burst size, which is how the client knows the transfer is over.
        /// </summary>
        private byte[] Burst(McTelegram request)
        {
            _burstStart = _filePosition;
            var burst = new List<byte>();
            for (byte number = 1; number <= _telegramsInBurst; number++)
            {
                var count = Math.Min(_dataPerTelegram, _fileData.Length - _filePosition);
                var telegram = FileTelegram(request, number, count);
                lock (_table.SyncRoot)
                {
                    if (number == _table.LostFileTelegram)
                        _table.LostFileTelegram = 0;
                    else
                        burst.AddRange(telegram);
                }
                _filePosition += count;
                if (count < _dataPerTelegram)
                {
                    break;
                }
            }

            return burst.ToArray();
        }

        /// <summary>
        /// STX LGE ADR TLG(0x42) number data CRC, read back by the client as a FileBlock.
        /// </summary>
        private byte[] FileTelegram(McTelegram request, byte number, int count)
        {
            var data = new byte[count + FileBlockOverhead];
            data[1] = (byte)(count + FileBlockOverhead - 2);
            data[McPayloadIndex] = number;
            Buffer.BlockCopy(_fileData, _filePosition, data, McPayloadIndex + 1, count);
            var block = new FileBlock(data)
            {
                STX = Telegram.TelegramIdentity.FCMC,
                Type = McTelegram.TelegramType.FileTelegram,
                AddresType = request.AddresType,
                Address = request.Address
            };
            return Seal(block);
        }
    }
}
