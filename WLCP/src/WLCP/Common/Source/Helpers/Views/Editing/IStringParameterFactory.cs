/*
 * Makes the text editor of a device parameter at an optional index.
 */
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    public interface IStringParameterFactory
    {
        EditableParameter<string> Create(IDeviceParameter parameter, byte? index);
    }
}
