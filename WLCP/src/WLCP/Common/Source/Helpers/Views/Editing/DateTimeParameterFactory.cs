/*
 * Creates a DateTimeParameter for a parameter, or for one array element when an index is given.
 * Every editor made shares this factory's connection and date converter.
 */
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Makes the editable values of parameters on the connected drive.
    /// </summary>
    public class DateTimeParameterFactory : IDateTimeParameterFactory
    {
        private readonly IDeviceConnection _connection;
        private readonly IDateTimeConverter _converter;

        public DateTimeParameterFactory(IDeviceConnection connection, IDateTimeConverter converter)
        {
            _connection = connection;
            _converter = converter;
        }

        public DateTimeParameter Create(IDeviceParameter parameter, byte? index)
        {
            return new DateTimeParameter(_connection, parameter, index, _converter);
        }
    }
}
