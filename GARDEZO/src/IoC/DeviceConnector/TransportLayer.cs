namespace GARDEZO.IoC.DeviceConnector
{
    /// <summary>
    /// Supported protocol/transport connections
    /// </summary>
    public enum TransportLayer
    {
        /// <summary>
        /// Hmi over TCP
        /// </summary>
        HmiOverTcp = 0,

        /// <summary>
        /// Hmi over UDP
        /// </summary>
        HmiOverUdp = 1,

        /// <summary>
        /// Hmi over serial port
        /// </summary>
        HmiOverSerial = 2,

        /// <summary>
        /// FC protocol over TCP
        /// </summary>
        FcOverTcp = 3,

        /// <summary>
        /// FC protocol over serial port
        /// </summary>
        FcOverSerial = 4,

        /// <summary>
        /// Standard AHQab/DDCP updater protocol
        /// </summary>
        DdcpOverTcp = 5, // VLTPatch

        /// <summary>
        /// Mboot protocol
        /// </summary>
        Serial = 6,

        /// <summary>
        /// S-Load protocol
        /// </summary>
        SLoadOverSerial = 7,
    }
}
