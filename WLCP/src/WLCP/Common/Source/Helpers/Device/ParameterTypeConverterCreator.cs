/*
 * Builds what one device menu row shows and where it leads. A group item becomes a group
 * converter. A parameter item gets its value as text and the edit page for its kind, which the
 * resolver decides from the parameter and its value. A choice is shown by its option name through
 * IChoiceConverter, and any other value gets the parameter's unit added. An array parameter always
 * opens the array page, whatever its kind.
 */
using System.Collections.Generic;
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.Helpers.Views.Editing;
using WLCP.Common.Source.ViewModels.interfaces.Editing;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Device
{
    /// <summary>
    /// A parameter's row shows its value (a choice by its option's name) with the unit, and opens
    /// the edit page of its kind; arrays open the array page.
    /// </summary>
    public class ParameterTypeConverterCreator : IConverterCreator
    {
        private readonly IEditViewModelResolver _resolver;
        private readonly IChoiceConverter _choiceConverter;

        public ParameterTypeConverterCreator(IEditViewModelResolver resolver, IChoiceConverter choiceConverter)
        {
            _resolver = resolver;
            _choiceConverter = choiceConverter;
        }

        public ParameterTypeConverter Create(IDeviceMenuItem item, IDeviceParameterValue value)
        {
            if (item.Group != null)
            {
                return new ParameterTypeConverter(item.Group);
            }

            var parameter = item.Parameter;
            var kind = _resolver.GetKind(parameter, value);
            // The text is taken from the DateTime value first, then the TimeSpan value, then the
            // string value. A null value gives null text, which becomes an empty string when the
            // converter is built.
            var text = value?.ValueAsDateTime?.ToString() ?? value?.ValueAsTimeSpan?.ToString() ?? value?.ValueAsString;
            if (kind == EditKind.Choice)
            {
                // The value's own options win when it has any, and otherwise the parameter's
                // options are used. When neither exists, options is null, ToIndex gives -1 and
                // ToName returns the text unchanged.
                var options = value?.ValueOptions?.Count > 0 ? value.ValueOptions : (parameter as IDeviceNameValueParameter)?.ValueOptions;
                text = _choiceConverter.ToName(options, text);
            }
            else if (!string.IsNullOrEmpty(text) && !string.IsNullOrEmpty(parameter.Unit))
            {
                // The unit is added only when both the text and the unit are non-empty. For
                // example, "50" with unit "Hz" becomes "50 Hz", and an empty value never shows a
                // lone unit.
                text += " " + parameter.Unit;
            }

            // The EditPages lookup happens only for non-array parameters. A kind that is not
            // listed in EditPages throws KeyNotFoundException.
            return new ParameterTypeConverter(parameter, text ?? string.Empty, parameter.IsArray ? WlcpNavigationService.PageKeys.ParameterEditValueArray : EditPages[kind]);
        }

        /// <summary>
        /// Gives the edit page for each kind of non-array parameter.
        /// </summary>
        private static readonly IDictionary<EditKind, WlcpNavigationService.PageKeys> EditPages = new Dictionary<EditKind, WlcpNavigationService.PageKeys>
        {
            { EditKind.Choice, WlcpNavigationService.PageKeys.ParameterEditValueList },
            { EditKind.String, WlcpNavigationService.PageKeys.ParameterEditValueString },
            { EditKind.ByteString, WlcpNavigationService.PageKeys.ParameterEditValueByteString },
            { EditKind.Numeric, WlcpNavigationService.PageKeys.ParameterEditValueNumeric },
            { EditKind.Date, WlcpNavigationService.PageKeys.ParameterEditValueDateTime },
            { EditKind.Difference, WlcpNavigationService.PageKeys.ParameterEditValueTimeDifference }
        };
    }
}
