// Stand-in for the RS-232 line to an NXP drive during a firmware update (a device we lack): HMI, then S-Load, then HMI.
using System;
using Drive.Stub.Hmi;
using GARDEZO.Core.Communication.Media;

namespace Drive.Stub.SLoad
{
    /// <summary>
    /// The client's data link for SLoadOverSerial. The drive first speaks HMI (an NX-platform session of
    /// the NXP profile); the init object's reset puts it into the S-Load boot loader on the same line;
    /// once the boot loader has the firmware the drive restarts and speaks HMI again.
    /// </summary>
    public class SLoadDriveLink : IDataLink
    {
        private readonly NxpProfile _profile;
        private readonly object _lock = new object();
        private HmiFrameSession _session;
        private int _resets;

        public SLoadDriveLink(NxpProfile profile, ushort bootVersion, byte revision = 0)
        {
            _profile = profile;
            Bootloader = new SLoadBootloader(bootVersion, revision, Send);
        }

        public event DataReceived DataReceived;

        public SLoadBootloader Bootloader { get; }

        /// <summary>True while the boot loader, not the drive's HMI, holds the line.</summary>
        public bool InBootloader { get; private set; }

        public string Name => "StubSLoad";

        public string ShortName => "StubSLoad";

        public DataLinkState State { get; private set; } = DataLinkState.Disconnected;

        public void Connect()
        {
            lock (_lock)
            {
                // S-Load connects the line a second time for its own connection.
                if (State == DataLinkState.Connected)
                {
                    return;
                }
                _resets = _profile.Init.Resets;
                _session = new HmiFrameSession(_profile.Model, Send, false);
                State = DataLinkState.Connected;
            }
        }

        public void Transmit(byte[] message)
        {
            lock (_lock)
            {
                if (InBootloader)
                {
                    Bootloader.Receive(message);
                    if (Bootloader.Flashed)
                    {
                        InBootloader = false;
                        _session = new HmiFrameSession(_profile.Model, Send, false);
                    }
                    return;
                }
                _session?.Receive(message);
                if (_session != null && _profile.Init.Resets != _resets)
                {
                    // The reset has been answered; the drive restarts into its boot loader.
                    _resets = _profile.Init.Resets;
                    _session.Dispose();
                    _session = null;
                    InBootloader = true;
                }
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _session?.Dispose();
                _session = null;
                State = DataLinkState.Disconnected;
            }
        }

        private void Send(byte[] bytes)
        {
            DataReceived?.Invoke(this, bytes);
        }
    }
}
