/*
 * Reads device system variables by index through the system-variable object. The three public
 * methods all call one private reader and discard the outputs they don't ask for. A plain value,
 * an energy value with its unit, and a time counter therefore all come from the same request.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Base.Transport;
    using Base.Variable;

    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;

    using Common.Utils.Conversion;
    using Core.Common.Variable;

    using Variable;

    public class NXSystemVariableObject : MessageTransportServiceBase, ISystemVariableObject
    {
        #region Constructor
        public NXSystemVariableObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }
        #endregion

        /// <summary>
        ///     Gets the system-variable.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool GetVariableByIndex(short index, out IVariableValue value)
        {
            EnergyCounterUnit unit;
            ITimeCounterVariable counter;
            return GetVariableByIndex(index, out value, out unit, out counter);
        }
        public bool GetEnergyVariableByIndex(short index, out IVariableValue value, out EnergyCounterUnit unit)
        {
            ITimeCounterVariable counter;
            return GetVariableByIndex(index, out value, out unit, out counter);
        }

        public bool GetCounterVariableByIndex(short index, out ITimeCounterVariable value)
        {
            IVariableValue value2;
            EnergyCounterUnit unit;
            return GetVariableByIndex(index, out value2, out unit, out value);
        }

        /// <summary>
        /// Outputs start as null and Unknown, so the ones an index does not fill stay that way.
        /// </summary>
        private bool GetVariableByIndex(short index, out IVariableValue value, out EnergyCounterUnit unit, out ITimeCounterVariable counter)
        {
            value = null;
            counter = null;
            unit = EnergyCounterUnit.Unknown;

            byte[] message = new byte[2];

            CustomBitConverter.SetBytes(message, 0, index, IsLittleEndian);

            IDeviceProtocolMessage outMessage;

            Protocol.SendRead(new DeviceProtocolMessage(Objects.SystemVariable, message), out outMessage);

            switch (index)
            {
                // Indices 51 and 54 are energy counters: the unit is byte 4, and the value is an
                // unsigned number read from byte 2.
                case 51:
                case 54:
                    unit = (EnergyCounterUnit)outMessage.Data[4];

                    value = new NXVariableValue(IecTypes.Unsigned, IsLittleEndian, outMessage.Data, 2);
                    break;
                // Indices 24 and 56 are time counters decoded from byte 0, and value stays null.
                case 24:
                case 56:
                    counter = new TimeCounterVariable(outMessage.Data, 0,IsLittleEndian);
                    break;
                default:
                    // For every other index, byte 0 is the data type, and 0xFF marks an error that
                    // is logged and returns false; the value follows from byte 1. Only this branch
                    // checks for an error.
                    if (outMessage.Data[0] == 0xFF)
                    {
                        LogError("GetSystemVariableByIndex");
                        return false;
                    }
                    value = new NXVariableValue(outMessage.Data[0], IsLittleEndian, outMessage.Data, 1);
                    break;
            }
            return true;
        }
    }
}
