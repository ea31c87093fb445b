using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// One editable value on the connected drive: a parameter, or one element of an array
    /// parameter. Reads the value, checks a new one against the parameter's limits and type, and
    /// writes it through IDevice.SetParameterValueAsync.
    /// </summary>
    public abstract class EditableParameter<T>
    {
        /// <summary>
        /// What IDevice.SetParameterValueAsync returns for a write the drive took (the drives'
        /// NoError); anything else is a refusal or a failed write.
        /// </summary>
        private const int NoError = 0xFF;

        private readonly IDeviceConnection _connection;
        private IDeviceParameterValue _value;

        protected EditableParameter(IDeviceConnection connection, IDeviceParameter parameter, byte? index)
        {
            _connection = connection;
            Parameter = parameter;
            Index = index;
        }

        public IDeviceParameter Parameter { get; }

        /// <summary>
        /// The element's index in an array parameter; null for the whole parameter.
        /// </summary>
        public byte? Index { get; }

        public bool IsEditable => !Parameter.IsReadOnly;

        public async Task<T> ReadAsync(CancellationToken token)
        {
            var values = await _connection.ConnectedDevice.NewGetParameterValuesAsync(new List<IDeviceParameter> { Parameter }, token);
            var value = values?.FirstOrDefault() ?? Parameter.Value;
            _value = Index.HasValue ? value?[Index.Value] : value;
            OnRead(_value);
            return FromDevice(_value);
        }

        /// <summary>
        /// True when the value fits the parameter's limits and type.
        /// </summary>
        public abstract bool IsValid(T value);

        /// <summary>
        /// Writes a valid value; false when the value is not valid, the parameter is read-only or
        /// the drive refuses it.
        /// </summary>
        public async Task<bool> WriteAsync(T value)
        {
            if (!IsEditable || !IsValid(value))
            {
                return false;
            }

            var device = _connection.ConnectedDevice;
            if (!Index.HasValue)
            {
                return await SetAsync(device, Parameter, null, value) == NoError;
            }

            // An element is written through its own value, which a read provides.
            if (_value == null)
            {
                await ReadAsync(CancellationToken.None);
            }

            return await SetAsync(device, null, _value, value) == NoError;
        }

        /// <summary>
        /// Called with the value just read, before it is converted.
        /// </summary>
        protected virtual void OnRead(IDeviceParameterValue value)
        {
        }

        protected abstract T FromDevice(IDeviceParameterValue value);

        /// <summary>
        /// Calls IDevice.SetParameterValueAsync with the value in the form of its kind: for the
        /// parameter, or (parameter null) for the element value.
        /// </summary>
        protected abstract Task<int> SetAsync(IDevice device, IDeviceParameter parameter, IDeviceParameterValue element, T value);
    }
}
