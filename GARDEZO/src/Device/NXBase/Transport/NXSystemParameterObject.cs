/*
 * Reads and writes device system parameters addressed by a 16-bit index through the
 * system-parameter object. Reads are decoded with a caller-supplied data type, and writes are
 * checked against the device's status byte.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Base.Transport;

    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;

    using Common.Utils.Conversion;
    using Core.Common.Variable;

    public class NXSystemParameterObject : MessageTransportServiceBase, ISystemParameterObject
    {
        #region Constructor
        public NXSystemParameterObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }
        #endregion

        /// <summary>
        ///     Gets the system-parameter.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public bool GetParameter(short index, ushort dataType, out IVariableValue value)
        {
            byte[] message = new byte[2];

            CustomBitConverter.SetBytes(message, 0, index, IsLittleEndian);

            IDeviceProtocolMessage outMessage;

            Protocol.SendRead(new DeviceProtocolMessage(Objects.SystemParameter, message), out outMessage);

            // The reply is decoded from byte 0 with the caller's data type, then two indices are
            // special-cased. Index 0x0003 is replaced by a byte array whose elements are joined
            // with dots, and index 0x0017 is multiplied by 100. The method returns true whatever
            // the reply holds.
            value = Variable.NXSystemVariableValueCreator.CreateVariableValue(dataType,IsLittleEndian, index, outMessage.Data, 0);

            switch (index)
            {
                case 0x0003:
                    value = new Variable.NXArrayVariableValue(VariableDataTypes.Byte,IsLittleEndian, outMessage.Data, ".");
                    break;
                case 0x0017:
                    value.ValueAsDouble = value.ValueAsDouble*100;
                    break;
            }

            return true;
        }

        public bool SetParameter(short index, IVariableValue value)
        {
            byte[] valueMessage = value.ValueAsBinary;

            // The write is the index in two bytes, followed by the value's binary form.
            byte[] message = new byte[2 + valueMessage.Length];

            CustomBitConverter.SetBytes(message, 0, index, IsLittleEndian);

            CustomBitConverter.SetBytes(message, 2, valueMessage, 0, 0);


            IDeviceProtocolMessage outMessage;

            Protocol.SendWriteWithResponse(new DeviceProtocolMessage(Objects.SystemParameter, message), out outMessage);

            

            // A nonzero first reply byte means the device refused the value; this is logged and
            // false is returned.
            if (outMessage.Data[0] != 0)
            {
                LogError("SetParameter");
                return false;
            }
            return true;
        }       
    }
}
