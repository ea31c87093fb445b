/*
 * Maps the software code reported by a device's init object to a DeviceType, and offers a reset
 * call that swallows any failure.
 */
using GARDEZO.Core.Common.Identification;
using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.IoC.DeviceConnector.Identification
{
    /// <summary>
    /// Helper to identify device
    /// </summary>
    public static class DeviceIdentifier
    {
        /// <summary>
        /// Identify device
        /// </summary>
        public static DeviceType Identify(IInitObject initObject)
        {       //from assumption that SW CodeString is always in the same place
            IIdentificationStructure idStructureSw;
            // If the init object yields no system software structure, the result is Unknown
            // without reading any code.
            if (!initObject.GetDeviceData(TypeOfDevice.SystemSoftware, out idStructureSw, out _))
                return DeviceType.Unknown;

            // Matching is exact and case-sensitive on the string; for example, "M20" and "M22"
            // both give V20, while any unlisted code, or null, falls through to Unknown.
            switch (idStructureSw.WelvoviaCode)
            {
                case "NXL":
                    return DeviceType.NXL;
                case "NXS":
                    return DeviceType.NXS;
                case "NXP":
                    return DeviceType.NXP;
                case "M02":
                    return DeviceType.V100;
                case "M10":
                    return DeviceType.V10;
                case "M20":
                case "M22":
                    return DeviceType.V20;
                default:
                    return DeviceType.Unknown;
            }
        }

        /// <summary>
        /// Reset device using available interface
        /// </summary>
        public static void ResetDevice(IInitObject initObject)
        {
            // Any exception from the reset is caught and dropped, so the caller gets no sign of
            // whether the reset happened.
            try
            {
                initObject.ResetDevice();
            }
            catch { }
        }
    }
}
