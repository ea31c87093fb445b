// Stand-in for the S-Load boot loader of an NX drive (a device we lack): takes sync, commands and S-records.
using System;
using System.Collections.Generic;

namespace Drive.Stub.SLoad
{
    /// <summary>
    /// The boot loader's side of S-Load. It waits for the sync sequence 55 AA CC and answers 0x30; then
    /// every binary S-record ('S', type, length, address, data, checksum) gets a one-byte answer, 0x30 for
    /// OK. S0 records at address 0x01 (baud rate), 0x03 (target id, answered with an S0 record) and 0x1000
    /// (erase pool) are commands. The first file loaded is the loader, the second the firmware; the
    /// termination record (S7/S8/S9) of the firmware completes the flash.
    /// </summary>
    public class SLoadBootloader
    {
        public const byte Ok = 0x30;

        private const ushort SetBaudRateAddress = 0x01;
        private const ushort ReadTargetIdAddress = 0x03;
        private const ushort ErasePoolAddress = 0x1000;

        private readonly List<byte> _received = new List<byte>();
        private readonly Action<byte[]> _send;
        private bool _synchronized;
        private bool _loaderLoaded;

        public SLoadBootloader(ushort bootVersion, byte revision, Action<byte[]> send)
        {
            BootVersion = bootVersion;
            Revision = revision;
            _send = send;
        }

        public ushort BootVersion { get; }

        public byte Revision { get; }

        /// <summary>Data of the loader's S1/S2/S3 records, in order.</summary>
        public List<byte> Loader { get; } = new List<byte>();

        /// <summary>Data of the firmware's S1/S2/S3 records, in order.</summary>
        public List<byte> Firmware { get; } = new List<byte>();

        /// <summary>Pools erased, in order.</summary>
        public List<byte> ErasedPools { get; } = new List<byte>();

        /// <summary>Baud rates the client asked for.</summary>
        public List<int> BaudRates { get; } = new List<int>();

        /// <summary>True once the firmware's termination record is in: the drive restarts.</summary>
        public bool Flashed { get; private set; }

        public void Receive(byte[] bytes)
        {
            if (bytes.Length == 3 && bytes[0] == 0x55 && bytes[1] == 0xAA && bytes[2] == 0xCC)
            {
                _synchronized = true;
                _received.Clear();
                _send(new[] { Ok });
                return;
            }
            if (!_synchronized)
            {
                // HMI traffic still on the line from before the reset.
                return;
            }
            _received.AddRange(bytes);
            while (_received.Count >= 3 && _received.Count >= 3 + _received[2])
            {
                var record = _received.GetRange(0, 3 + _received[2]).ToArray();
                _received.RemoveRange(0, record.Length);
                Handle(record);
            }
        }

        private void Handle(byte[] record)
        {
            var type = (char)record[1];
            var addressLength = type == '2' || type == '8' ? 3 : type == '3' || type == '7' ? 4 : 2;
            var data = new byte[record[2] - addressLength - 1];
            Array.Copy(record, 3 + addressLength, data, 0, data.Length);
            var address = (ushort)(record[3] << 8 | record[4]);

            if (type == '0' && address == SetBaudRateAddress)
            {
                BaudRates.Add((data[0] << 8 | data[1]) * 100);
            }
            else if (type == '0' && address == ReadTargetIdAddress)
            {
                var answer = new byte[] { (byte)'S', (byte)'0', 6, 0, 0, (byte)(BootVersion >> 8), (byte)BootVersion, Revision, 0, 0 };
                _send(answer);
                return;
            }
            else if (type == '0' && address == ErasePoolAddress)
            {
                ErasedPools.Add(data[0]);
            }
            else if (type == '1' || type == '2' || type == '3')
            {
                (_loaderLoaded ? Firmware : Loader).AddRange(data);
            }
            else if (type == '7' || type == '8' || type == '9')
            {
                Flashed = _loaderLoaded;
                _loaderLoaded = true;
            }
            _send(new[] { Ok });
        }
    }
}
