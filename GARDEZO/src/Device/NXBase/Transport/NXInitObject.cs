/*
 * Reads the firmware's vector definitions from the device through a chain of synchronous reads on
 * message object 10. A first request ending in 0xFF returns the number of definitions. Then one
 * request per index returns each definition, which is parsed from byte 4 of the reply into an
 * NXVectorDefinition and added to the out list.
 */
using System.Collections.Generic;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Parameter;
using GARDEZO.Core.Transport.HMI;
using GARDEZO.Device.Base.Transport;
using GARDEZO.Device.NXBase.Variable.Formatting;

namespace GARDEZO.Device.NXBase.Transport
{
	/// <summary>
	/// Init object.
	/// </summary>
	public class NXInitObject : InitObject
	{
	    /// <summary>
	    /// Constructor.
	    /// </summary>
	    /// <param name="protocol">Device protocol.</param>
	    /// <param name="logger">Default logger.</param>
	    /// <param name="isLittleEndian">Indicates whether is this object like little endian.</param>
	    public NXInitObject(ISyncDeviceProtocol protocol, ILogger logger, bool isLittleEndian = false) : base(protocol, logger, isLittleEndian)
	    {
	    }

		/// <summary>
		/// Gets firmware variable vector description.
		/// </summary>
		/// <param name="vectorDefsList">List of vector definitions.</param>
		public override bool GetFirmwareVectorDef(out List<IVectorDefinition> vectorDefsList)
	    {
		    // The list is created before any read, so callers get an empty list rather than null
		    // when the method returns false.
		    vectorDefsList = new List<IVectorDefinition>();

            byte[] bytes = new byte[3]
            {
                0, 0x0C, 0xFF
            };

            Protocol.SendRead(new DeviceProtocolMessage(10, bytes), out var message);

            // The definition count is the first two reply bytes, decoded with this object's byte
            // order.
            ushort lengthDataList = CustomBitConverter.ToUInt16(message.Data, 0, IsLittleEndian);

            // A zero count ends the method with an empty list and false.
            if (lengthDataList == 0)
                return false;

            for (byte i = 0; i < lengthDataList; i++)
            {
                // The request buffer is reused on every pass. Only its last byte changes, and it
                // carries the loop index in place of 0xFF.
                bytes[0] = 0;
                bytes[1] = 0x0C;
                bytes[2] = i;

                Protocol.SendRead(new DeviceProtocolMessage(10, bytes), out message);

                // A reply whose first two bytes are not both zero is skipped. The list can then
                // hold fewer entries than the count, and the method still returns true.
                if (message.Data[0] != 0 || message.Data[1] != 0) continue;

                IVectorDefinition firmwarDef = new NXVectorDefinition(message.Data, 4, IsLittleEndian);
                vectorDefsList.Add(firmwarDef);
            }
            return true;
        }
	}
}
