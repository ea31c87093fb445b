/*
 * Builds numeric editors that all share the connection and number converter given at construction,
 * so every numeric editor reads and writes numbers the same way.
 */
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// Makes the editable values of parameters on the connected drive.
    /// </summary>
    public class NumericParameterFactory : INumericParameterFactory
    {
        private readonly IDeviceConnection _connection;
        private readonly INumericConverter _converter;

        public NumericParameterFactory(IDeviceConnection connection, INumericConverter converter)
        {
            _connection = connection;
            _converter = converter;
        }

        public NumericParameter Create(IDeviceParameter parameter, byte? index)
        {
            // Each call makes a new editor, whose limits come from the parameter as it is now.
            return new NumericParameter(_connection, parameter, index, _converter);
        }
    }
}
