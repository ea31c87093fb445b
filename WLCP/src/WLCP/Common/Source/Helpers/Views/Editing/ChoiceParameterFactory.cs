/*
 * Creates a ChoiceParameter for a parameter, or for one array element when an index is given.
 * Every editor made shares the connection and the choice converter this factory was built with.
 */
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Makes the editable values of parameters on the connected drive.
    /// </summary>
    public class ChoiceParameterFactory : IChoiceParameterFactory
    {
        private readonly IDeviceConnection _connection;
        private readonly IChoiceConverter _converter;

        public ChoiceParameterFactory(IDeviceConnection connection, IChoiceConverter converter)
        {
            _connection = connection;
            _converter = converter;
        }

        public ChoiceParameter Create(IDeviceParameter parameter, byte? index)
        {
            return new ChoiceParameter(_connection, parameter, index, _converter);
        }
    }
}
