/*
 * Reads reference definitions from the device by id, by index or by definition index. All three go
 * through one private method that sends to the reference-definition object and parses the reply as
 * an NXReferenceDefinition.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Core.Common.Logger;
    using Core.Common.Reference;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;
    using Common.Utils.Conversion;

    using Variable.Formatting;

    using static NXVariableDefinitionObject;
    public class NXReferenceDefinitionObject : NXVariableDefinitionObject, IReferenceDefinitionObject
    {
        #region Constructor

        public NXReferenceDefinitionObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }

        #endregion

        public bool GetReferenceDefinitionById(ushort id, out IReferenceDefinition definition)
        {
            return GetReferenceDefinition(id, ReadFunction.ById, out definition);
        }

        public bool GetReferenceDefinitionByIndex(ushort index, out IReferenceDefinition definition)
        {
            return GetReferenceDefinition(index, ReadFunction.ByIndex, out definition);
        }

        public bool GetReferenceDefinitionByDefinitionIndex(ushort index, out IReferenceDefinition definition)
        {
            return GetReferenceDefinition(index, ReadFunction.ByDefinitionIndex, out definition);
        }

        /// <summary>
        /// Every request is 3 bytes: the ReadFunction code, then the reference word, with no slot
        /// byte and no NXReferenceConverter mapping. For example, index 4 sends code 0 followed by
        /// 4 in the configured byte order.
        /// </summary>
        private bool GetReferenceDefinition(ushort reference, ReadFunction function, out IReferenceDefinition definition)
        {
            definition = null;

            IDeviceProtocolMessage outMessage;

            byte[] message;

            message = new byte[3];

            CustomBitConverter.SetBytes(message, 0, (byte)function, IsLittleEndian);

            CustomBitConverter.SetBytes(message, 1, reference, IsLittleEndian);

            Protocol.SendRead(new DeviceProtocolMessage(Objects.ReferenceDefinition, message), out outMessage);

            // A first reply word of 0 means not found, so the method returns false with definition
            // null; otherwise parsing starts at byte 2.
            if (CustomBitConverter.ToUInt16(outMessage.Data, 0, IsLittleEndian) == 0)
            {
                return false;
            }

            definition = new NXReferenceDefinition(outMessage.Data, 2, IsLittleEndian);
            return true;
        }
    }
}
