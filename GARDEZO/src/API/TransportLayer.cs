/*
 * Lists the transport and protocol combinations a connection can use, such as HMI over TCP.
 */
namespace GARDEZO.API
{
    public enum TransportLayer
    {
        HmiOverTcp,
        HmiOverUdp,
        HmiOverSerial,
        HmiServerSerial,
        HmiServerTcp,
        FcOverTcp,
        FcOverSerial,
        DdcpOverTcp,
        SLoadOverSerial
    }
}
