// Stand-in for the UDP "virtual serial port" board in front of an NXP drive (a device we lack): HMI over UDP.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Drive.Stub.Hmi;
using GARDEZO.API.Common;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Communication.VSP;

namespace Drive.Stub.Vsp
{
    /// <summary>
    /// The VSP board as the client's VirtualSerialPort sees it: the client sends data and telnet
    /// COM-port commands to port 65391 and gets the drive's frames from port 65390. Telnet commands
    /// (starting 0xFF) are answered on 65391; data goes to an NX-platform HMI session of the object
    /// model. The board numbers its NULL frames with the library's SequenceNumberParser, which puts
    /// the client into sequence mode. It must sit on its own loopback address (127.0.0.2), because
    /// the client binds both ports on every address.
    /// </summary>
    public class VspServer : IDisposable
    {
        public const int DataPort = 65390;
        public const int ControlPort = 65391;

        private const byte TelnetIac = 0xFF;

        private readonly HmiObjectModel _model;
        private readonly UdpClient _data;
        private readonly UdpClient _control;
        private readonly Sequence _sequence = new Sequence();
        private readonly SequenceNumberParser _parser;
        private readonly object _lock = new object();
        private HmiFrameSession _session;
        private IPEndPoint _client;
        private bool _stopped;

        public VspServer(HmiObjectModel model, string address = "127.0.0.2", int dataPort = DataPort, int controlPort = ControlPort)
        {
            _model = model;
            _parser = new SequenceNumberParser(new LoggerMock(), false, _sequence);
            _data = Bind(address, dataPort);
            _control = Bind(address, controlPort);
        }

        public void Start()
        {
            Task.Run(() => ReceiveLoop(_data));
            Task.Run(() => ReceiveLoop(_control));
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _stopped = true;
                _session?.Dispose();
                _session = null;
            }
            _data.Dispose();
            _control.Dispose();
        }

        private static UdpClient Bind(string address, int port)
        {
            var client = new UdpClient { ExclusiveAddressUse = false };
            // The client's sockets hold the same port on 0.0.0.0 with address reuse.
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.Client.Bind(new IPEndPoint(IPAddress.Parse(address), port));
            return client;
        }

        private void ReceiveLoop(UdpClient socket)
        {
            while (true)
            {
                byte[] datagram;
                var from = new IPEndPoint(IPAddress.Any, 0);
                try
                {
                    datagram = socket.Receive(ref from);
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                catch (SocketException)
                {
                    if (_stopped)
                    {
                        return;
                    }
                    continue;
                }
                if (datagram.Length == 0)
                {
                    continue;
                }
                if (datagram[0] == TelnetIac)
                {
                    if (socket == _control)
                    {
                        AnswerTelnet(datagram, from);
                    }
                    continue;
                }
                HmiFrameSession session;
                byte[] frame;
                lock (_lock)
                {
                    session = _session;
                    if (session == null || !_parser.GetData(datagram, out frame))
                    {
                        continue;
                    }
                }
                session.Receive(frame);
            }
        }

        /// <summary>
        /// "WILL COM-PORT-OPTION" gets "DO"; "SB COM-PORT-OPTION SET-BAUDRATE n SE" gets the server
        /// form of the same subnegotiation (command + 100). The first command opens the session.
        /// </summary>
        private void AnswerTelnet(byte[] command, IPEndPoint from)
        {
            lock (_lock)
            {
                if (_stopped)
                {
                    return;
                }
                _client = new IPEndPoint(from.Address, DataPort);
                if (_session == null)
                {
                    _session = new HmiFrameSession(_model, SendFrame, false);
                }
            }
            byte[] reply = null;
            if (command.Length >= 3 && command[1] == 0xFB && command[2] == 0x2C)
            {
                reply = new byte[] { TelnetIac, 0xFD, 0x2C };
            }
            else if (command.Length >= 4 && command[1] == 0xFA && command[2] == 0x2C)
            {
                reply = (byte[])command.Clone();
                reply[3] = (byte)(command[3] + 100);
            }
            if (reply != null)
            {
                _control.Send(reply, reply.Length, from);
            }
        }

        private void SendFrame(byte[] frame)
        {
            byte[] raw;
            IPEndPoint client;
            lock (_lock)
            {
                client = _client;
                if (client == null || _stopped)
                {
                    return;
                }
                var type = MessageParser.GetHmiFrameType(frame);
                if (type == FrameType.NULL_NX)
                {
                    // The board offers sequence numbers on its NULL frames; the client follows.
                    _sequence.SequenceNumbersUsed = true;
                }
                raw = _parser.GetRawData(frame);
            }
            _data.Send(raw, raw.Length, client);
        }
    }
}
