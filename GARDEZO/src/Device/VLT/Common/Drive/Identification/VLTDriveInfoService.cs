/*
 * Reads drive identity and energy data through the injected variable value service. Each answer is
 * a formatted string, or null when the read fails. GetAllInfos calls GetInfo once per entry in a
 * fixed list, so whether values are re-read depends on the service passed in.
 */
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Device.Identification;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Identification;
using GARDEZO.Device.VLT.Common.Variable;
using System.Collections.Generic;

namespace GARDEZO.Device.VLT.Common.Drive.Identification
{
    public class VLTDriveInfoService : IDeviceInfoService
    {
        private IVariableValueService _variableValueService;

        /// <summary>
        /// The order of this list is the order of GetAllInfos' result.
        /// </summary>
        readonly List<DeviceInfoType> _allInfos = new List<DeviceInfoType>()
        {
            DeviceInfoType.DriveSerialNumber,
            DeviceInfoType.DriveName,
            DeviceInfoType.EnergyCounterValue,
            DeviceInfoType.EnergyCounterUnit
        };

        /// <summary>
        /// Serial number and drive name are both read from this same parameter reference.
        /// </summary>
        readonly ReferenceParameter _paramDriveName = new VLTReferenceParameter(1563, 0, 9, "0");
        readonly ReferenceParameter _paramEnergyCounter = new VLTReferenceParameter(1502,0,7,"75");

        public VLTDriveInfoService(IVariableValueService cachedVariableValueService)
        {
            _variableValueService = cachedVariableValueService;
        }

        public virtual IList<IDeviceInfo> GetAllInfos()
        {
            var retVal = new List<IDeviceInfo>();

            foreach(var key in _allInfos)
            {
                // A failed read passes null as the info value instead of skipping the entry.
                retVal.Add(new DriveInfo(key, GetInfo(key)));
            }

            return retVal;
        }

        public virtual string GetInfo(DeviceInfoType di)
        {
            IServiceReturn<IVariableValue> ret=null;
            // Info types not handled here leave ret null, so the method returns null.
            switch(di)
            {
                case DeviceInfoType.DriveSerialNumber:
                case DeviceInfoType.DriveName:
                    ret = ReferenceParameter.Get(_variableValueService, _paramDriveName);
                    break;
                case DeviceInfoType.EnergyCounterValue:
                    ret = ReferenceParameter.Get(_variableValueService, _paramEnergyCounter);
                    break;
                case DeviceInfoType.EnergyCounterUnit:
                    // The unit is a constant and needs no read.
                    return "kWh";
            }

            if (ret == null || !ret.Ok)
                return null;

            // Uses the value's default formatting, since no formatter is passed.
            return ret.Value.GetFormattedValue();
        }
    }
}
