/*
 * Node in a simulated menu tree whose Identifier and Name are stored as ids and resolved through
 * the parser on each read. Fc302Mock fills in Parent and Parameters after the tree is built.
 */
using WLCP.Core.Device;
using WLCP.Core.XmlParser;
using System.Collections.Generic;

namespace WLCP.Adapter.Device.Simulator
{
    public class DeviceParameterGroup : IDeviceParameterGroup
    {
        private readonly IXmlParser _xmlParser;
        private string _identifier;
        private string _name;

        /// <summary>
        /// The parser must not be null, because the Identifier and Name getters call it without a
        /// null check.
        /// </summary>
        public DeviceParameterGroup(IXmlParser xmlParser)
        {
            _xmlParser = xmlParser;
        }

        public string Identifier
        {
            get => _xmlParser.GetIdentifierById(_identifier);
            internal set => _identifier = value;
        }

        public IDeviceParameterGroup Parent { get; internal set; }

        public string Name
        {
            get => _xmlParser.GetValueById(_name);
            internal set => _name = value;
        }

        public bool IsLoggingsItem
        {
            // True when this group or its direct parent resolves to the name "Loggings"; a
            // grandchild of such a group does not count.
            get => Name.Equals("Loggings") || (Parent != null && Parent.Name.Equals("Loggings"));
        }

        internal IList<IDeviceParameterGroup> Children { get; set; }

        internal IList<IDeviceParameter> Parameters { get; set; }
    }
}
