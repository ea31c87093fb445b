// Stand-in for a drive's HMI data link layer (a device we lack): frames, acknowledges and answers.
using System;
using System.Collections.Generic;
using System.Threading;
using GARDEZO.Communication.HMIProtocol.Utils;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// The drive side of one HMI link, framed with the library's MessageParser. Platform M (TCP) keeps
    /// the 2-bit counter and 512-byte blocks; platform NX (serial) sends 32-byte blocks without it.
    /// Every good frame is acknowledged; a NULL frame goes out every second so the client stays online
    /// (and, on serial, can autobaud on it).
    /// </summary>
    public class HmiFrameSession : IDisposable
    {
        private const int NullIntervalMs = 1000;

        private readonly HmiObjectModel _model;
        private readonly Action<byte[]> _send;
        private readonly bool _platformM;
        private readonly MessageParser _parser;
        private readonly List<byte> _received = new List<byte>();
        private readonly List<byte[]> _blocks = new List<byte[]>();
        private readonly object _sendLock = new object();
        private readonly Timer _nullTimer;

        public HmiFrameSession(HmiObjectModel model, Action<byte[]> send, bool platformM)
        {
            _model = model;
            _send = send;
            _platformM = platformM;
            _parser = new MessageParser(platformM ? 512u : 32u) { TwoBitCounterOn = platformM };
            _model.Pushed += OnPushed;
            _nullTimer = new Timer(_ => SendNull(), null, 0, NullIntervalMs);
        }

        /// <summary>
        /// Bytes from the client, in chunks of any size.
        /// </summary>
        public void Receive(byte[] bytes)
        {
            var messages = new List<HmiMessage>();
            lock (_received)
            {
                _received.AddRange(bytes);
                var buffer = _received;
                while (true)
                {
                    var code = _parser.GetNextFrame(ref buffer, out var frame);
                    if (code == FrameParserCode.FrameNotComplete)
                    {
                        break;
                    }
                    if (code == FrameParserCode.FrameError)
                    {
                        continue;
                    }
                    var message = TakeFrame(frame);
                    if (message != null)
                    {
                        messages.Add(message);
                    }
                }
            }
            foreach (var message in messages)
            {
                var reply = _model.Answer(message.Object, message.Type, message.Data);
                if (reply != null)
                {
                    SendMessage(message.Object, reply);
                }
            }
        }

        public void Dispose()
        {
            _model.Pushed -= OnPushed;
            _nullTimer.Dispose();
        }

        private HmiMessage TakeFrame(byte[] frame)
        {
            switch (MessageParser.GetHmiFrameType(frame))
            {
                case FrameType.NULL_M:
                case FrameType.NULL_NX:
                    Send(MessageParser.GenerateAckMessage());
                    return null;
                case FrameType.BLOCK:
                case FrameType.LAST_BLOCK:
                    if (!ChecksumGenerator.TestChecksum(frame))
                    {
                        Send(MessageParser.GenerateNakMessage());
                        return null;
                    }
                    Send(MessageParser.GenerateAckMessage());
                    _blocks.Add(frame);
                    return MessageParser.GetHmiFrameType(frame) == FrameType.LAST_BLOCK
                        ? MessageParser.ParseHmiFramesToMessage(_blocks)
                        : null;
                default:
                    return null;
            }
        }

        private void OnPushed(byte objectNumber, byte[] data)
        {
            SendMessage(objectNumber, data);
        }

        private void SendMessage(byte objectNumber, byte[] data)
        {
            lock (_sendLock)
            {
                var message = new HmiMessage { Type = MessageType.ANSWER, Object = objectNumber, Data = data };
                foreach (var frame in _parser.ParseHmiMessageToFrames(message))
                {
                    Send(frame);
                }
            }
        }

        private void SendNull()
        {
            lock (_sendLock)
            {
                Send(_platformM ? _parser.GenerateNullMMessage() : _parser.GenerateNullNXMessage());
            }
        }

        private void Send(byte[] bytes)
        {
            lock (_sendLock)
            {
                try
                {
                    _send(bytes);
                }
                catch (Exception)
                {
                    // The client went away; the owner ends the session.
                }
            }
        }
    }
}
