using WLCP.Core.Device;

namespace WLCP.Common.Source.ViewModels
{
    /// <summary>
    /// One row of the side menu, or the parameter a search found.
    /// </summary>
    public class SideMenuItemViewModel
    {
        /// <summary>
        /// What a row stands for.
        /// </summary>
        public enum ItemType
        {
            /// <summary>
            /// A menu group of the drive; it opens in place.
            /// </summary>
            SidemenuParameters,

            /// <summary>
            /// A menu group of the drive's status readings (loggings); it opens in place.
            /// </summary>
            StatusParameters,

            /// <summary>
            /// A parameter of the drive (a search result); it opens its edit page.
            /// </summary>
            Parameter,

            LcpCopyPhone,
            LcpCopyModule,
            Wizard,
            Settings,
            Help,
            About
        }

        /// <summary>
        /// A row that opens a page.
        /// </summary>
        public SideMenuItemViewModel(ItemType type, string name)
        {
            Type = type;
            Name = name;
        }

        /// <summary>
        /// A menu group of the drive.
        /// </summary>
        public SideMenuItemViewModel(IDeviceParameterGroup group)
        {
            Group = group;
            Type = group.IsLoggingsItem ? ItemType.StatusParameters : ItemType.SidemenuParameters;
            Identifier = group.Identifier;
            Name = group.Name;
        }

        /// <summary>
        /// A parameter of the drive with its current value.
        /// </summary>
        public SideMenuItemViewModel(IDeviceParameter parameter, string value)
        {
            Parameter = parameter;
            Type = ItemType.Parameter;
            Identifier = parameter.Identifier;
            Name = parameter.Name;
            Value = value;
        }

        public ItemType Type { get; }

        public string Identifier { get; }

        public string Name { get; }

        public string Value { get; }

        /// <summary>
        /// True while the row is open.
        /// </summary>
        public bool IsSelected { get; set; }

        /// <summary>
        /// The drive's group of a group row.
        /// </summary>
        public IDeviceParameterGroup Group { get; }

        /// <summary>
        /// The drive's parameter of a parameter row.
        /// </summary>
        public IDeviceParameter Parameter { get; }
    }
}
