using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Makes the editable values of parameters on the connected drive.
    /// </summary>
    public class StringParameterFactory : IStringParameterFactory
    {
        private readonly IDeviceConnection _connection;

        public StringParameterFactory(IDeviceConnection connection)
        {
            _connection = connection;
        }

        public EditableParameter<string> Create(IDeviceParameter parameter, byte? index)
        {
            return new StringParameter(_connection, parameter, index);
        }
    }
}
