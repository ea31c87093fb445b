/*
 * Represents one row of a parameter list as either a group or a parameter, depending on which
 * constructor built it. IsGroup tells them apart by whether Group is non-null. Identifier and Name
 * read from whichever one is set. The same object is handed out as both of its view-model
 * interfaces.
 */
using WLCP.Common.Source.Helpers.Views;
using WLCP.Common.Source.ViewModels.interfaces;
using WLCP.Core.Device;

namespace WLCP.Common.Source.Helpers.Device
{
    /// <summary>
    /// One row of a parameter list: a group, or a parameter with its value and the page that
    /// edits it.
    /// </summary>
    public class ParameterTypeConverter : IParameterTypeConverter, IParameterGroupViewModel, IParameterViewModel
    {
        public ParameterTypeConverter(IDeviceParameterGroup group)
        {
            Group = group;
        }

        /// <summary>
        /// When this constructor is given a null parameter, IsGroup is false, so Identifier and
        /// Name throw NullReferenceException.
        /// </summary>
        public ParameterTypeConverter(IDeviceParameter parameter, string value, WlcpNavigationService.PageKeys editPage)
        {
            Parameter = parameter;
            Value = value;
            EditPage = editPage;
        }

        public IDeviceParameterGroup Group { get; }

        public IDeviceParameter Parameter { get; }

        public WlcpNavigationService.PageKeys EditPage { get; }

        public bool IsGroup => Group != null;

        public string Identifier => IsGroup ? Group.Identifier : Parameter.Identifier;

        public string Name => IsGroup ? Group.Name : Parameter.Name;

        public string Value { get; }

        /// <summary>
        /// Groups have no parameter, so they report ParameterType.None.
        /// </summary>
        public ParameterType Type => Parameter?.Type ?? ParameterType.None;

        public IParameterGroupViewModel GetParameterGroupViewModel()
        {
            return this;
        }

        public IParameterViewModel GetParameterViewModel()
        {
            return this;
        }
    }
}
