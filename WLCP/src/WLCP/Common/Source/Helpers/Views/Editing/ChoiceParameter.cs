/*
 * Edits a choice as an index into Options. Options start as the parameter's options, or an empty
 * list when it has none. A read can replace them with the value's own options through OnRead,
 * which the base class runs before FromDevice, so the index is found in the new list. A write
 * sends the chosen option's number as text.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using WLCP.Core.Connection;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Views.Editing
{
    /// <summary>
    /// A value chosen from the parameter's options (the element's own options for an array
    /// element), edited as the index of the option.
    /// </summary>
    public class ChoiceParameter : EditableParameter<int>
    {
        private readonly IChoiceConverter _converter;

        public ChoiceParameter(IDeviceConnection connection, IDeviceParameter parameter, byte? index, IChoiceConverter converter)
            : base(connection, parameter, index)
        {
            _converter = converter;
            Options = (parameter as IDeviceNameValueParameter)?.ValueOptions ?? new List<INameValuePair>();
        }

        public IList<INameValuePair> Options { get; private set; }

        public override bool IsValid(int value)
        {
            // An unmatched read gives -1, and a check such as this fails for it, so WriteAsync
            // refuses the value.
            return value >= 0 && value < Options.Count;
        }

        protected override void OnRead(IDeviceParameterValue value)
        {
            // Options are replaced only by a non-empty list; an empty one keeps the previous
            // options.
            if (value?.ValueOptions?.Count > 0)
            {
                Options = value.ValueOptions;
            }
        }

        protected override int FromDevice(IDeviceParameterValue value)
        {
            return _converter.ToIndex(Options, value?.ValueAsString);
        }

        protected override Task<int> SetAsync(IDevice device, IDeviceParameter parameter, IDeviceParameterValue element, int value)
        {
            // WriteAsync calls IsValid first, so value is an index within Options.
            return device.SetParameterValueAsync(parameter, element, _converter.ToDeviceValue(Options[value]));
        }
    }
}
