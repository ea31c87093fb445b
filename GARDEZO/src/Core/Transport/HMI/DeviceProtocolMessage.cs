// ReSharper disable InconsistentNaming
namespace GARDEZO.Core.Transport.HMI
{
    public class DeviceProtocolMessage : IDeviceProtocolMessage
    {
        /// <summary>
        /// With params, callers can list the payload bytes inline, and no bytes gives an empty
        /// array. A passed array is stored as is, so later changes to it show up in Data.
        /// </summary>
        public DeviceProtocolMessage(byte messageObject, params byte[] data)
        {
            Object = messageObject;
            Data = data;
        }

        public byte[] Data { get; private set; }

        public byte Object { get; private set; }
    }
}
