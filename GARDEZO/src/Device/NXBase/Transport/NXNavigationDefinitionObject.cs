/*
 * Reads a navigation group definition from the device by reference and slot. The 4-byte request is
 * function code 2, the reference in two bytes, then the slot. A reply whose first word is 0 means
 * no definition; otherwise the group definition is parsed from byte 2 on.
 */
namespace GARDEZO.Device.NXBase.Transport
{
    using Base.Transport;
    using Core.Transport.HMI;
    using Core.Common.Logger;
    using Core.Transport.HMI.Object;
    using Core.Common.Parameter;
    using Common.Utils.Conversion;
    using Variable.Formatting;

    public class NXNavigationDefinitionObject : MessageTransportServiceBase, INavigationDefinitionObject
    {
        #region Constructor
        public NXNavigationDefinitionObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false)
            : base(protocol, logger, isLittleEndian)
        {
        }

        #endregion


        public bool GetNavigationDefinition(ushort reference, out INavigationGroupDefinition definition, byte slot = 0)
        {
            definition = null;

            IDeviceProtocolMessage outMessage;

            byte[] message = new byte[4];

            message[0] = 2;

            CustomBitConverter.SetBytes(message, 1, reference, this.IsLittleEndian);

            message[3] = slot;

            Protocol.SendRead(new DeviceProtocolMessage(Objects.NavigationDef, message), out outMessage);

            // Only the first word is checked; any nonzero value counts as found.
            if (CustomBitConverter.ToUInt16(outMessage.Data, 0, IsLittleEndian) == 0)
            {
                return false;
            }

            definition = new NXNavigationGroupDefinition(outMessage.Data, 2, IsLittleEndian);
            return true;
        }
    }
}
