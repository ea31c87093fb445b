/*
 * Drives the V100's device control over HMI/TCP: start, speed reference, status and stop, the
 * fault reset, and the calls the control refuses. Each test class gets its own V100DriveFixture,
 * so state changed here, such as the faults the reset clears, stays on this class's drive. Each
 * test opens its own connection and disposes it in finally.
 */
using System;
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Drive.Fault;
using GARDEZO.Tests.Hmi;
using Xunit;

namespace GARDEZO.Tests.V100
{
    /// <summary>
    /// Device control of the V100 drive through the tool interface's process data.
    /// </summary>
    [Collection(HmiCollection.Name)]
    public class V100ControlTests : IClassFixture<V100DriveFixture>
    {
        private readonly V100DriveFixture _drive;

        public V100ControlTests(V100DriveFixture drive)
        {
            _drive = drive;
        }

        [Fact]
        public void StartsSetsSpeedAndStopsMotor()
        {
            var drive = _drive.Connect();
            try
            {
                drive.DeviceControl.StartMotor();
                // The reference is set after starting. Status then reports control by the PC at 50
                // in reference units; after the stop, control goes back to I/O.
                drive.DeviceControl.SpeedReference = 50;
                var running = drive.DeviceControl.GetStatus();
                Assert.Equal(MotorState.Running, running.MotorState);
                Assert.Equal(ControlPlace.Pc, running.ControlPlace);
                Assert.Equal(50, running.ActualSpeedInReferenceUnits);

                drive.DeviceControl.StopMotor();
                var stopped = drive.DeviceControl.GetStatus();
                Assert.Equal(MotorState.NotRunning, stopped.MotorState);
                Assert.Equal(ControlPlace.Io, stopped.ControlPlace);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void ResetClearsActiveFaults()
        {
            var drive = _drive.Connect();
            try
            {
                // The drive starts with an active fault; the reset clears both the status fault
                // flag and the list of active faults.
                Assert.Equal(FaultState.Fault, drive.DeviceControl.GetStatus().FaultState);

                drive.DeviceControl.ResetActiveFaults();

                Assert.Equal(FaultState.NoFault, drive.DeviceControl.GetStatus().FaultState);
                Assert.Empty(drive.FaultDiagnostics.GetFaults(Faults.Active).Value);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void SpeedOutOfRangeAndBlinkLedAreRefused()
        {
            var drive = _drive.Connect();
            try
            {
                // 50 is accepted in the first test, but 101 throws ArgumentOutOfRangeException.
                // Blinking the LED is not implemented for this drive.
                Assert.Throws<ArgumentOutOfRangeException>(() => drive.DeviceControl.SpeedReference = 101);
                Assert.Throws<NotImplementedException>(() => drive.DeviceControl.BlinkLed(1000));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
