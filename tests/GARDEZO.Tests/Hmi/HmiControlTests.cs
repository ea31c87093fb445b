/*
 * Exercises device control on the shared NXP drive: setting the speed reference, starting,
 * stopping, resetting faults and reading the status back. The serial test adds to the drive's
 * active fault list and clears it in finally, because the profile is shared by the collection.
 */
using Drive.Stub.Hmi;
using GARDEZO.Core.Device.Control;
using Xunit;

namespace GARDEZO.Tests.Hmi
{
    /// <summary>
    /// Control of the NXP drive from the PC: speed reference, start, stop, fault reset, and the status
    /// read back from the status word.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class HmiControlTests
    {
        private readonly NxpDriveFixture _drive;

        public HmiControlTests(NxpDriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void StartsStopsAndResetsOverSerial()
        {
            var drive = Connect.OverSerial(_drive.Profile);
            try
            {
                var control = drive.DeviceControl;
                // The reference is set before the start; the status after the start reports 40 in
                // reference units.
                control.SpeedReference = 40;
                control.StartMotor();
                var status = control.GetStatus();
                Assert.Equal(MotorState.Running, status.MotorState);
                Assert.Equal(ControlPlace.Pc, status.ControlPlace);
                Assert.Equal(40, status.ActualSpeedInReferenceUnits);

                control.StopMotor();
                status = control.GetStatus();
                Assert.Equal(MotorState.NotRunning, status.MotorState);
                // Stopping also moves the control place from the PC back to the panel.
                Assert.Equal(ControlPlace.Panel, status.ControlPlace);

                // A fault added on the drive side shows in the status, and the reset sent through
                // the connection clears it.
                _drive.Profile.ActiveFaults.Add(9, "Undervoltage");
                Assert.Equal(FaultState.Fault, control.GetStatus().FaultState);
                control.ResetActiveFaults();
                Assert.Equal(FaultState.NoFault, control.GetStatus().FaultState);
            }
            finally
            {
                _drive.Profile.ActiveFaults.Clear();
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void SpeedReferenceOutsideRangeIsRefused()
        {
            var drive = Connect.OverCan(_drive.Profile);
            try
            {
                // The value 101 is refused by the setter itself with ArgumentOutOfRangeException,
                // while 40 is accepted in the other test.
                Assert.Throws<System.ArgumentOutOfRangeException>(() => drive.DeviceControl.SpeedReference = 101);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
