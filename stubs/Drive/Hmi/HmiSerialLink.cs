// Stand-in for the RS-232 line to an NXP drive (a device we lack): an in-memory link to the object model.
using GARDEZO.Core.Communication.Media;

namespace Drive.Stub.Hmi
{
    /// <summary>
    /// The client's data link for HmiOverSerial: what the client transmits goes to an NX-platform HMI
    /// session of the object model, and the drive's frames come back through DataReceived. The drive
    /// sends NULL_NX frames from the start, which the client's autobaud waits for.
    /// </summary>
    public class HmiSerialLink : IDataLink
    {
        private readonly HmiObjectModel _model;
        private HmiFrameSession _session;

        public HmiSerialLink(HmiObjectModel model)
        {
            _model = model;
        }

        public event DataReceived DataReceived;

        public string Name => "StubSerial";

        public string ShortName => "StubSerial";

        public DataLinkState State => _session != null ? DataLinkState.Connected : DataLinkState.Disconnected;

        public void Connect()
        {
            if (_session == null)
            {
                _session = new HmiFrameSession(_model, bytes => DataReceived?.Invoke(this, bytes), false);
            }
        }

        public void Transmit(byte[] message)
        {
            _session?.Receive(message);
        }

        public void Dispose()
        {
            _session?.Dispose();
            _session = null;
        }
    }
}
