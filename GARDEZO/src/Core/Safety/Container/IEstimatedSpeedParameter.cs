/*
 * Estimated speed settings: coast stop time, allowed error, discrepancy time, proof-test interval,
 * and a gear ratio given as a 16-bit multiplier and divider.
 */
namespace GARDEZO.Core.Safety.Container {
    public interface IEstimatedSpeedParameter {

        uint CoastStopTime { get; set; }

        ushort AllowedError { get; set; }

        ushort DiscrepancyTimeValid { get; set; }

        uint EncProoftestInterval { get; set; }

        ushort GearRatioDivider { get; set; }

        ushort GearRatioMultiplier { get; set; }

        /// <summary>
        /// Signed byte, so it holds only values from -128 to 127.
        /// </summary>
        sbyte MaxConsErrCount { get; set; }

        sbyte ProxiDutyCycle { get; set; }
    }
}
