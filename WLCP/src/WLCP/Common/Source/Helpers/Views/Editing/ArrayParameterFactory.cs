/*
 * Reads the array parameter's current value from the connected device, then makes one editor per
 * element through the resolver, passing each element's index and value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// The array's Count elements, each with the editor of its own kind.
    /// </summary>
    public class ArrayParameterFactory : IArrayParameterFactory
    {
        private readonly IDeviceConnection _connection;
        private readonly IEditViewModelResolver _resolver;

        public ArrayParameterFactory(IDeviceConnection connection, IEditViewModelResolver resolver)
        {
            _connection = connection;
            _resolver = resolver;
        }

        public async Task<IList<IEditViewModelChoice>> CreateAsync(IDeviceParameter parameter, CancellationToken token)
        {
            var values = await _connection.ConnectedDevice.NewGetParameterValuesAsync(new List<IDeviceParameter> { parameter }, token);
            // When the read gives null or no values, the parameter's cached value is used. If that
            // is null as well, the count counts as 0 and the list comes back empty.
            var value = values?.FirstOrDefault() ?? parameter.Value;
            var elements = new List<IEditViewModelChoice>();
            // Element indexes are bytes, so at most 256 editors, 0 to 255, are made even when
            // Count is larger.
            for (var i = 0; i < (value?.Count ?? 0) && i <= byte.MaxValue; i++)
            {
                elements.Add(_resolver.Resolve(parameter, (byte)i, value[(byte)i]));
            }

            return elements;
        }
    }
}
