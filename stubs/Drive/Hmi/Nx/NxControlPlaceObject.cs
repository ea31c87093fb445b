// Stand-in for the control place object of an NX drive (a device we lack): run, stop, reset, reference.
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.HMIProtocol.Utils;
using GARDEZO.Device.NXBase.Transport;

namespace Drive.Stub.Hmi.Nx
{
    /// <summary>
    /// Control place object (Objects.FWCall): WRITE_WITH_RESPONSE [call, value] → word 1. Calls: 1 PC
    /// control on/off, 2 speed reference (% × 100), 3 direction, 4 fault reset edge, 5 run/stop, 6 coast
    /// stop; READ [7] → [word 1, actual speed]. The status word (-1084), control place (-614) and speed
    /// reference (-734) variables follow the calls.
    /// </summary>
    public class NxControlPlaceObject : IHmiObject
    {
        public const short StatusWordIndex = -1084;
        public const short ControlPlaceIndex = -614;
        public const short SpeedReferenceIndex = -734;

        private const byte PanelControl = 2;
        private const byte PcControl = 0;

        private readonly NxVariables _variables;
        private readonly NxFaultObject _activeFaults;
        private bool _running;
        private bool _reverse;

        public NxControlPlaceObject(NxVariables variables, NxFaultObject activeFaults)
        {
            _variables = variables;
            _activeFaults = activeFaults;
            _variables.AddIndex(StatusWordIndex, (ushort)GARDEZO.Core.Variable.IecDataType.UInt16, 0);
            _variables.AddIndex(ControlPlaceIndex, (ushort)GARDEZO.Core.Variable.IecDataType.UInt16, PanelControl);
            _variables.AddIndex(SpeedReferenceIndex, (ushort)GARDEZO.Core.Variable.IecDataType.UInt16, 0);
            _activeFaults.Changed += UpdateStatusWord;
            UpdateStatusWord();
        }

        public byte Number => Objects.FWCall;

        public bool Running => _running;

        public byte[] Handle(MessageType type, byte[] data)
        {
            if (type == MessageType.READ)
            {
                var actual = _running ? (ushort)_variables.ByIndex(SpeedReferenceIndex).Value : (ushort)0;
                return CustomBitConverter.Combine(CustomBitConverter.GetBytes((ushort)1, false), CustomBitConverter.GetBytes(actual, false));
            }
            switch (data[0])
            {
                case 1:
                    _variables.ByIndex(ControlPlaceIndex).Value = data[1] == 1 ? PcControl : PanelControl;
                    break;
                case 2:
                    _variables.ByIndex(SpeedReferenceIndex).Value = CustomBitConverter.ToUInt16(data, 1, false);
                    break;
                case 3:
                    _reverse = data[1] == 1;
                    break;
                case 4:
                    if (data[1] == 1)
                    {
                        _activeFaults.Clear();
                    }
                    break;
                case 5:
                    _running = data[1] == 1 && _activeFaults.Count == 0;
                    break;
                case 6:
                    if (data[1] == 1)
                    {
                        _running = false;
                    }
                    break;
                default:
                    return new byte[] { 0, 0 };
            }
            UpdateStatusWord();
            return CustomBitConverter.GetBytes((ushort)1, false);
        }

        private void UpdateStatusWord()
        {
            var word = 0x01;
            word |= _running ? 0x02 : 0;
            word |= _reverse ? 0x04 : 0;
            word |= _activeFaults.Count > 0 ? 0x08 : 0;
            _variables.ByIndex(StatusWordIndex).Value = word;
        }
    }
}
