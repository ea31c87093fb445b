/*
 * Makes the time-difference editor of a device parameter at an optional index.
 */
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface ITimeDifferenceParameterFactory
    {
        TimeDifferenceParameter Create(IDeviceParameter parameter, byte? index);
    }
}
