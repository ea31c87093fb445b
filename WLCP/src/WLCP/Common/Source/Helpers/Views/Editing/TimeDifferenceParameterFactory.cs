/*
 * Builds time-difference editors that share the connection given at construction. Each editor
 * reads its upper limit from its own parameter.
 */
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Makes the editable values of parameters on the connected drive.
    /// </summary>
    public class TimeDifferenceParameterFactory : ITimeDifferenceParameterFactory
    {
        private readonly IDeviceConnection _connection;

        public TimeDifferenceParameterFactory(IDeviceConnection connection)
        {
            _connection = connection;
        }

        public TimeDifferenceParameter Create(IDeviceParameter parameter, byte? index)
        {
            // Each call makes a new editor, so Max reflects the parameter's Max text at this
            // moment.
            return new TimeDifferenceParameter(_connection, parameter, index);
        }
    }
}
