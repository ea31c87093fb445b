/*
 * Holds a snapshot of motor speed state: reference limits, current reference, actual speed with
 * its unit, control state and direction. Only code in this assembly can set these values; the
 * constructor leaves the numbers at zero and Unit null.
 */
using WLCP.Core.Device;

namespace WLCP.Adapter.Device.GARDEZO.Base
{
    public class MotorSpeedSettings : IMotorSpeedSettings
    {
        #region Public constructor

        public MotorSpeedSettings(){}

        #endregion Pubic constructor

        #region Public properties

        public double MinSpeedReference { get; internal set; }

        public double MaxSpeedReference { get; internal set; }

        public double SpeedReference { get; internal set; }

        public double ActualSpeed { get; internal set; }

        public string Unit { get; internal set; }

        public ControlState ControlState { get; internal set; }

        public MotorDirection MotorDirection { get; internal set; }




        #endregion Public properties
    }
}
