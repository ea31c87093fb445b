/*
 * Makes the choice editor of a device parameter at an optional index.
 */
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface IChoiceParameterFactory
    {
        ChoiceParameter Create(IDeviceParameter parameter, byte? index);
    }
}
