/*
 * Finds parameter definitions through the device's parameter-set selector object and resolves them
 * with the injected IParameterDefinitionObject. Each selector read sends a set id in two bytes
 * followed by 0x01. A reply is usable only if it has at least 4 bytes and its first word is
 * neither 0 nor 0xFFFF. GetParameterDefinition follows one selector entry, while
 * GetParameterDefinitions scans ids upward until the first unusable reply.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Base.Transport;
    using Core.Common.Parameter;
    using Core.Common.Logger;
    using Core.Transport.HMI;
    using Core.Transport.HMI.Object;
    using Common.Utils.Conversion;
    using System.Collections.Generic;

    public class NXParameterSetTransferObject : MessageTransportServiceBase, IParameterTransferObject
    {
        #region Variables

        private IParameterDefinitionObject _parameterDefinitionObject;

        #endregion

        #region Constructor

        public NXParameterSetTransferObject(ISyncDeviceProtocol protocol, IParameterDefinitionObject parameterDefinitionObject,
            ILogger logger,bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
            _parameterDefinitionObject = parameterDefinitionObject;
        }

        #endregion

        /// <summary>
        ///     Reads the selected parameterset.
        /// </summary>
        /// <returns></returns>
        public bool GetParameterDefinition(short id, out IParameterDefinition definition)
        {
            definition = null;

            IDeviceProtocolMessage outMessage;

            byte[] message = new byte[3];

            // The signed id is sent as its 16-bit pattern, so -1 goes out as 0xFFFF.
            CustomBitConverter.SetBytes(message, 0, (ushort)id, IsLittleEndian);

            message[2] = 0x01;

            Protocol.SendRead(new DeviceProtocolMessage(Objects.ParameterSetSelector, message), out outMessage);

            ushort result = CustomBitConverter.ToUInt16(outMessage.Data, 0, IsLittleEndian);

            if (result == 0 || result==0xFFFF || outMessage.Data.Length < 4)
            {
                return false;
            }

            // Bytes 2-3 hold a definition id that is looked up by id. The result depends only on
            // whether a definition came back, not on the lookup's return value.
            ushort defId = CustomBitConverter.ToUInt16(outMessage.Data, 2, IsLittleEndian);

            _parameterDefinitionObject.GetParameterDefinitionById(defId, out definition);

            return definition != null;
        }

        /// <summary>
        ///     Reads all parameterdefinitions of the device.
        /// </summary>
        public List<IParameterDefinition> GetParameterDefinitions()
        {
            List<IParameterDefinition> definitions = new List<IParameterDefinition>();
            List<byte[]> list_reflist = new List<byte[]>();

            // Ids start at 1 and rise by one until the first rejected reply; every accepted reply
            // is kept whole for the second pass.
            ushort id = 1;

            bool working = true;

            byte[] message = new byte[3];

            message[2] = 0x01;

            while (working)
            {
                IDeviceProtocolMessage outMessage;

                CustomBitConverter.SetBytes(message, 0, id, IsLittleEndian);

                Protocol.SendRead(new DeviceProtocolMessage(Objects.ParameterSetSelector, message), out outMessage);

                ushort result= CustomBitConverter.ToUInt16(outMessage.Data, 0, IsLittleEndian);
                if (result == 0 || result == 0xFFFF || outMessage.Data.Length < 4)
                {
                    working = false;
                    continue;
                }

                list_reflist.Add(outMessage.Data);

                id++;
            }
            for (int i = 0; i < list_reflist.Count; i++)
            {
                // Here the first reply word is used as a definition index, rather than bytes 2-3
                // as in GetParameterDefinition.
                ushort refid = CustomBitConverter.ToUInt16(list_reflist[i], 0, IsLittleEndian);

                IParameterDefinition definition;

                // The first failed lookup ends the pass, so the list holds only the definitions
                // found before it.
                if (!_parameterDefinitionObject.GetParameterDefinitionByIndex(refid, out definition))
                    break;
                definitions.Add(definition);

            }
            
            return definitions;
        }   
    }
}
