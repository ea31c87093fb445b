// Stand-in for the tool interface object of a V100 drive (a device we lack): control and faults.
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Core.Transport.HMI.Object;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// Tool interface object (0x6A); one tool at a time holds the handle (the HMI client may open it again). Replies are [fn, status,
    /// ...]: 1 open → handle (InUse, handle 0, while another tool holds it); 2 close [h]; 3 write process data
    /// [h, index, words, data]; 4 read process data [h, index, words] → data; 5 fault menu update
    /// [h, state mask(4), type mask(4)] → module(2), table(2); 6 fault clear [h]. Process data 1 is
    /// the control word (bit 0 run, 1 reverse, 2 reset, 3 coast stop, 0x0300 PC control) and speed
    /// reference (% fixed point) in; status word (bit 0 ready, 1 running, 2 reverse, 3 fault, top
    /// three bits the control place: 6 PC, 1 I/O) and actual speed out; all big-endian.
    /// </summary>
    public class V100ToolInterface : IHmiObject
    {
        private const byte Open = 0x01;
        private const byte Close = 0x02;
        private const byte WriteProcessData = 0x03;
        private const byte ReadProcessData = 0x04;
        private const byte FaultUpdate = 0x05;
        private const byte FaultClear = 0x06;
        private const byte ControlIndex = 1;
        private const byte ToolHandle = 7;
        private const uint Run = 0x0001;
        private const uint Reverse = 0x0002;
        private const uint Reset = 0x0004;
        private const uint PcControl = 0x0300;
        private const uint Ready = 0x0001;
        private const uint Running = 0x0002;
        private const uint Fault = 0x0008;
        private const uint PcPlace = 6u << 29;
        private const uint IoPlace = 1u << 29;

        private readonly V100FaultMenu _faults;
        private bool _open;

        public V100ToolInterface(V100FaultMenu faults)
        {
            _faults = faults;
        }

        public byte Number => (byte)TransportObject.TOOL_OBJECT;

        /// <summary>Last control word a tool wrote.</summary>
        public uint ControlWord { get; private set; }

        /// <summary>Last speed reference a tool wrote, in %.</summary>
        public double SpeedReference { get; private set; }

        /// <summary>
        /// Another tool (a panel or a second PC) holds the interface.
        /// </summary>
        public bool HeldByOtherTool { get; set; }

        public byte[] Handle(MessageType type, byte[] data)
        {
            var function = data[0];
            if (function == Open)
            {
                if (HeldByOtherTool)
                {
                    return new byte[] { function, V100Status.InUse, 0 };
                }
                _open = true;
                return new[] { function, V100Status.Ok, ToolHandle };
            }
            if (function < Close || function > FaultClear)
            {
                return new[] { function, V100Status.NotImplemented };
            }
            if (!_open || data[1] != ToolHandle)
            {
                return new[] { function, V100Status.Error };
            }
            switch (function)
            {
                case Close:
                    _open = false;
                    return new[] { function, V100Status.Ok };
                case WriteProcessData:
                    if (data[2] != ControlIndex)
                    {
                        return new[] { function, V100Status.NotFound };
                    }
                    ControlWord = CustomBitConverter.ToUInt32(data, 4, false);
                    if (data[3] > 1)
                    {
                        SpeedReference = CustomBitConverter.ToReal4(data, 8, false);
                    }
                    if ((ControlWord & Reset) != 0)
                    {
                        _faults.Faults.ForEach(fault => fault.Active = false);
                    }
                    return new[] { function, V100Status.Ok };
                case ReadProcessData:
                    return data[2] != ControlIndex
                        ? new[] { function, V100Status.NotFound }
                        : CustomBitConverter.Combine(new[] { function, V100Status.Ok }, Status());
                case FaultUpdate:
                    _faults.Build(CustomBitConverter.ToUInt32(data, 2, false));
                    return CustomBitConverter.Combine(new[] { function, V100Status.Ok },
                        CustomBitConverter.GetBytes(V100FaultMenu.Module, false), CustomBitConverter.GetBytes(V100FaultMenu.MenuTable, false));
                default:
                    _faults.Faults.RemoveAll(fault => !fault.Active);
                    return new[] { function, V100Status.Ok };
            }
        }

        /// <summary>
        /// Status word and actual speed (% fixed point): the motor turns at the reference while run.
        /// </summary>
        private byte[] Status()
        {
            var running = (ControlWord & Run) != 0;
            var status = Ready | ((ControlWord & PcControl) != 0 ? PcPlace : IoPlace);
            if (running)
            {
                status |= Running | (ControlWord & Reverse) << 1;
            }
            if (_faults.Faults.Exists(fault => fault.Active))
            {
                status |= Fault;
            }
            return CustomBitConverter.Combine(CustomBitConverter.GetBytes(status, false),
                CustomBitConverter.GetBytes(running ? SpeedReference : 0, false, true));
        }
    }
}
