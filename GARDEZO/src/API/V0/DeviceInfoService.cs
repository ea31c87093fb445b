/*
 * Reads a drive's identification data, either all entries as a list or one value chosen by
 * DeviceInfoType, by forwarding to IDeviceInfoService.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Device.Identification;
using System.Collections.Generic;

namespace GARDEZO.API.V0
{
    public class DeviceInfoService : MappableBase<IDeviceInfoService>
    {
        public DeviceInfoService(IDeviceInfoService original) : base(original)
        {
        }

        public IList<IDeviceInfo> GetAllInfos() => OriginalObject.GetAllInfos();
        public string GetInfo(DeviceInfoType type) => OriginalObject.GetInfo(type);
    }
}
