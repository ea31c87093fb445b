/*
 * Exercises DeviceControl and DeviceInfo of an API1 drive connected over DDCP to a VltDrive.
 * Results are checked both through the API and in the VltDrive's own fields such as
 * LocalReference, Winks and ClosedConnections. Each test builds its own DdcpStandIn, so state one
 * test leaves in the drive never reaches another.
 */
using GARDEZO.Core.Device.Control;
using GARDEZO.Core.Device.Identification;
using Drive.Stub.Ddcp;
using Xunit;

namespace GARDEZO.Tests.Ddcp
{
    /// <summary>
    /// Device control (panel keys, hand-on speed reference, winking, closing) and device info over DDCP.
    /// </summary>
    [Collection(DdcpStandIn.Collection)]
    public class ControlTests
    {
        [Fact]
        public void KeysSwitchBetweenHandAutoAndOff()
        {
            using var standIn = new DdcpStandIn();
            var control = standIn.Device.DeviceControl;

            // A status is taken after each key, so the order hand, auto, off matters: each
            // snapshot shows the effect of the key just pressed.
            control.StartMotor(handsOn: true);
            var hand = control.GetStatus();
            control.StartMotor(handsOn: false);
            var auto = control.GetStatus();
            control.StopMotor();
            var off = control.GetStatus();

            Assert.Equal(ControlState.HandOn, hand.ControlState);
            Assert.Equal(ControlPlace.Local, hand.ControlPlace);
            Assert.Equal(MotorState.Running, hand.MotorState);
            Assert.Equal(ControlState.AutoOn, auto.ControlState);
            Assert.Equal(ControlPlace.Remote, auto.ControlPlace);
            Assert.Equal(ControlState.Off, off.ControlState);
            Assert.Equal(MotorState.NotRunning, off.MotorState);
        }

        [Fact]
        public void HandOnSpeedReferenceDrivesTheMotorWithinTheReferenceLimits()
        {
            using var standIn = new DdcpStandIn();
            var control = standIn.Device.DeviceControl;
            control.StartMotor(handsOn: true);

            // A reference of 25.5 Hz reaches the drive as LocalReference 25500, the value times
            // 1000, and reads back as 25.5 in reference units.
            control.SpeedReference = 25.5;

            Assert.Equal(25500, standIn.Drive.LocalReference);
            Assert.Equal(25.5, control.GetStatus().ActualSpeedInReferenceUnits);
            Assert.Equal(0, control.SpeedReferenceMin);
            Assert.Equal(50, control.SpeedReferenceMax);
            Assert.Equal("Hz", control.SpeedReferenceUnit);
        }

        [Fact]
        public void SpeedReferenceAboveTheMaximumReferenceIsRefused()
        {
            using var standIn = new DdcpStandIn();

            // 60 is above SpeedReferenceMax of 50, so the drive's LocalReference stays at its
            // initial 0.
            standIn.Device.DeviceControl.SpeedReference = 60;

            Assert.Equal(0, standIn.Drive.LocalReference);
        }

        [Fact]
        public void BlinkLedWinksAndStops()
        {
            using var standIn = new DdcpStandIn();

            // BlinkLed has returned by the time the asserts run: one wink is counted and Winking
            // is already false again.
            standIn.Device.DeviceControl.BlinkLed(10);

            Assert.Equal(1, standIn.Drive.Winks);
            Assert.False(standIn.Drive.Winking);
        }

        [Fact]
        public void SignalAppClosingEndsTheSession()
        {
            using var standIn = new DdcpStandIn();

            // SignalAppClosing alone, before Dispose disconnects, makes the drive count one closed
            // connection.
            standIn.Device.DeviceControl.SignalAppClosing();

            Assert.Equal(1, standIn.Drive.ClosedConnections);
        }

        [Fact]
        public void DeviceInfoGivesStatusLinesAndSerialNumber()
        {
            using var standIn = new DdcpStandIn();
            var info = standIn.Device.DeviceInfo;

            // The first four infos are status lines in the order control state, motor state,
            // control place and alarm; the serial number is asked for separately by type.
            var all = info.GetAllInfos();

            Assert.Equal("Off", all[0].Value);
            Assert.Equal("Stopped", all[1].Value);
            Assert.Equal("Local", all[2].Value);
            Assert.Equal("Alarm 13", all[3].Value);
            Assert.Equal("123456G789", info.GetInfo(DeviceInfoType.DriveSerialNumber));
        }
    }
}
