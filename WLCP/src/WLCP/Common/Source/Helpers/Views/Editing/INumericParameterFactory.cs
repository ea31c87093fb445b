/*
 * Makes the numeric editor of a device parameter at an optional index.
 */
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface INumericParameterFactory
    {
        NumericParameter Create(IDeviceParameter parameter, byte? index);
    }
}
