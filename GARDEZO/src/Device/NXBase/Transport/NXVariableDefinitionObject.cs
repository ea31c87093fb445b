/*
 * Reads variable definitions from the device by id, by index or by definition index. The public
 * methods differ only in the ReadFunction code they pass to one private request builder. The
 * ReadFunction enum is also used by the parameter and reference definition objects. Replies whose
 * first word is 0 are logged as errors; others are parsed from byte 2 as an NXVariableDefinition.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Core.Common.Variable;
    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;
    using Common.Utils.Conversion;
    using Variable.Formatting;

    public class NXVariableDefinitionObject : NXValueTransportServiceBase, IVariableDefinitionObject
    {

        /// <summary>
        /// Function code sent in the first request byte.
        /// </summary>
        protected enum ReadFunction

        {
            ByIndex = 0x00,
            ById = 0x01,
            ByDefinitionIndex = 0x02
        }
        #region Constructor

        public NXVariableDefinitionObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }

        #endregion

        /// <summary>
        ///     Gets the variables.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        public bool GetVariableDefinitionById(short id, out IVariableDefinition definition)
        {
            // Id lookups pass slot 0, so they always use the 3-byte request with the id sent
            // unconverted.
            return GetVariableDefinition(id, ReadFunction.ById, out definition, 0);
        }

        /// <summary>
        ///     Gets the variables by index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        public bool GetVariableDefinitionByIndex(short index, out IVariableDefinition definition, byte slot=0)
        {
            return GetVariableDefinition(index, ReadFunction.ByIndex, out definition, slot);
        }

        /// <summary>
        ///     Gets the variables by definition index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        public bool GetVariableDefinitionByDefinitionIndex(short index, out IVariableDefinition definition, byte slot=0)
        {
            return GetVariableDefinition(index, ReadFunction.ByDefinitionIndex, out definition, slot);
        }

        /// <summary>
        ///     Reads an variabledefinition of the device.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <param name="function">The function.</param>
        /// <param name="definition">The definition.</param>
        private bool GetVariableDefinition(short reference, ReadFunction function, out IVariableDefinition definition, byte slot=0)
        {
            definition = null;

            IDeviceProtocolMessage outMessage;

            byte[] message;

            // With slot 0 the request is 3 bytes, and except for ById the reference goes through
            // NXReferenceConverter first, so ByIndex 5 sends code 0 then 0x8005. With any other
            // slot the request is 4 bytes, the reference is sent unconverted and the slot follows
            // it.
            if (slot==0)
            {
                message = new byte[3];

                CustomBitConverter.SetBytes(message, 0, (byte)function, IsLittleEndian);

                CustomBitConverter.SetBytes(message, 1, function==ReadFunction.ById? reference : ConvertReference(reference), IsLittleEndian);
            }
            else
            {
                message = new byte[4];

                CustomBitConverter.SetBytes(message, 0, (byte)function, IsLittleEndian);

                CustomBitConverter.SetBytes(message, 1, reference, IsLittleEndian);

                CustomBitConverter.SetBytes(message, 3, slot, IsLittleEndian);
            }
            Protocol.SendRead(new DeviceProtocolMessage(Objects.VariableDefinition, message), out outMessage);

            // A first reply word of 0 means no definition, and definition stays null.
            if (CustomBitConverter.ToUInt16(outMessage.Data, 0, IsLittleEndian) == 0)
            {
                LogError("GetVariableDefinition");
                return false;
            }

            definition = new NXVariableDefinition(outMessage.Data, 2, IsLittleEndian);
            return true;
        }
    }
}
