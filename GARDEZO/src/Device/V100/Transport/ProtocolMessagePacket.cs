using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.V100.Transport
{
    /// <summary>
    /// HMI objects of the V100 transport objects; each value is that object's TransportObject entry.
    /// </summary>
    public enum ProtocolMessagePacket : byte
    {
        DataTable = (byte)TransportObject.DATATABLE_OBJECT,
        DataModeObject = (byte)TransportObject.DATALOGGER_OBJECT,
        DataAccessObject = (byte)TransportObject.DATA_ACCESS_OBJECT
    }
}
