/*
 * Each Create call builds a new ByteStringParameter on the one connection given here. No editor
 * shares state with another, so an element value cached by one editor's read is never seen by a
 * second.
 */
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Makes the editable values of parameters on the connected drive.
    /// </summary>
    public class ByteStringParameterFactory : IStringParameterFactory
    {
        private readonly IDeviceConnection _connection;

        public ByteStringParameterFactory(IDeviceConnection connection)
        {
            _connection = connection;
        }

        public EditableParameter<string> Create(IDeviceParameter parameter, byte? index)
        {
            return new ByteStringParameter(_connection, parameter, index);
        }
    }
}
