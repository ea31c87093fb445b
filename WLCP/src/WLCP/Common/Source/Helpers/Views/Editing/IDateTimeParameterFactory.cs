/*
 * Makes the date-and-time editor of a device parameter at an optional index.
 */
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface IDateTimeParameterFactory
    {
        DateTimeParameter Create(IDeviceParameter parameter, byte? index);
    }
}
