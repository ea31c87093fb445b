/*
 * Names five fault log value kinds, numbered 0 to 4 in declared order.
 */
namespace GARDEZO.Device.VLT.DDCP.Drive.Fault
{
    public enum FaultLogElemntType : int
    {
        ExternalReference,
        MotorFrequency,
        MotorCurrent,
        MotorVoltage,
        DcLinkVoltage,
    }
}
