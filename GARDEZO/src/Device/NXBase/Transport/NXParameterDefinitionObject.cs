/*
 * Reads parameter definitions from the device by id, by index or by definition index. All three go
 * through one private request builder that sends to the parameter-definition object and parses the
 * reply. Lookups by id carry no slot, while the other two forms add the slot as a fourth request
 * byte. The ReadFunction codes come from NXVariableDefinitionObject, but unlike variable
 * definitions the reference is sent as given, without NXReferenceConverter.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Core.Common.Parameter;
    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;
    using Common.Utils.Conversion;
    using Variable.Formatting;
    using static NXVariableDefinitionObject;

    public class NXParameterDefinitionObject : NXVariableDefinitionObject, IParameterDefinitionObject
    {
        #region Constructor

        public NXParameterDefinitionObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }

        #endregion

        /// <summary>
        ///     Gets the parameterdefinition.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        public bool GetParameterDefinitionById(ushort id, out IParameterDefinition definition)
        {
            // The slot plays no part for ById, whose request has no slot byte.
            return GetParameterDefinition(id, ReadFunction.ById, out definition, 0);
        }

        /// <summary>
        ///     Gets the parameter definition by index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        public bool GetParameterDefinitionByIndex(ushort index, out IParameterDefinition definition, byte slot = 0)
        {
            return GetParameterDefinition(index, ReadFunction.ByIndex, out definition, slot);
        }

        /// <summary>
        ///     Gets the parameter definition by definition index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="definition">The definition.</param>
        /// <returns></returns>
        public bool GetParameterDefinitionByDefinitionIndex(ushort index, out IParameterDefinition definition, byte slot = 0)
        {
            return GetParameterDefinition(index, ReadFunction.ByDefinitionIndex, out definition, slot);
        }

        /// <summary>
        ///     Reads an parameterdefinition of the device.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <param name="function">The function.</param>
        /// <param name="definition">The definition.</param>
        private bool GetParameterDefinition(ushort reference, ReadFunction function, out IParameterDefinition definition, byte slot = 0)
        {
            definition = null;

            IDeviceProtocolMessage outMessage;
            byte[] message;

            // ById sends 3 bytes: function code 1, then the id. ByIndex (0) and ByDefinitionIndex
            // (2) send 4 bytes with the slot last; for example, index 7 in slot 2 gives code 0,
            // the index word, then 2.
            if (function == ReadFunction.ById)
            {
                message = new byte[3];

                CustomBitConverter.SetBytes(message, 0, (byte)function, IsLittleEndian);

                CustomBitConverter.SetBytes(message, 1, reference, IsLittleEndian);
            }
            else
            {
                message = new byte[4];

                CustomBitConverter.SetBytes(message, 0, (byte)function, IsLittleEndian);

                CustomBitConverter.SetBytes(message, 1, reference, IsLittleEndian);

                CustomBitConverter.SetBytes(message, 3, slot, IsLittleEndian);
            }

            Protocol.SendRead(new DeviceProtocolMessage(Objects.ParameterDefinition, message), out outMessage);

            // A first reply word of 0 means the device has no such definition, and definition
            // stays null.
            if (CustomBitConverter.ToUInt16(outMessage.Data, 0, IsLittleEndian) == 0)
            {
                return false;
            }

            // The definition is parsed from byte 2 onward, after the status word.
            definition = new NXParameterDefinition(outMessage.Data, 2, IsLittleEndian);
            return true;
        }
    }
}
