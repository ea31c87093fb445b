/*
 * Reads an FC drive's control status over TCP and checks that motor commands throw
 * NotImplementedException. One GetStatus call gives status word 3, each state derived from it, and
 * the speed in reference units.
 */
using System;
using GARDEZO.Core.Device.Control;
using Xunit;

namespace GARDEZO.Tests.Fc
{
    /// <summary>
    /// Device control over FC: the status comes from the status word, speed and reference limits;
    /// commands are not supported.
    /// </summary>
    [Collection(FcCollection.Name)]
    public class FcControlTests
    {
        [Fact]
        public void ReadsTheStatusAndSpeedUnit()
        {
            var drive = Connect.OverTcp();
            try
            {
                var status = drive.DeviceControl.GetStatus();
                // Status word 3 appears as ready, auto on, no fault, and running clockwise.
                Assert.Equal(3u, status.StatusWord);
                Assert.Equal(DeviceState.Ready, status.DeviceState);
                Assert.Equal(ControlState.AutoOn, status.ControlState);
                Assert.Equal(FaultState.NoFault, status.FaultState);
                Assert.Equal(MotorState.Running, status.MotorState);
                Assert.Equal(MotorDirection.Clockwise, status.MotorDirection);
                // 750 RPM against a maximum reference of 1500.
                Assert.Equal(0.5, status.ActualSpeedInReferenceUnits);

                Assert.Equal("Hz", drive.DeviceControl.SpeedReferenceUnit);
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }

        [Fact]
        public void MotorCommandsAreNotSupportedOverFc()
        {
            var drive = Connect.OverTcp();
            try
            {
                // StartMotor throws NotImplementedException over FC; the finally block still
                // disposes the connection.
                Assert.Throws<NotImplementedException>(() => drive.DeviceControl.StartMotor(true));
            }
            finally
            {
                Connect.Dispose(drive);
            }
        }
    }
}
