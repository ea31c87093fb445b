/*
 * Simulated drive that builds its parameter dictionary, root and quick menu trees and alarm list
 * lazily from helper classes. Each is cached in a field and rebuilt whenever that field is null or
 * empty. Building a menu tree loads the parameters first, gives each group the parameters whose
 * keys start with its identifier, then links every child group to its parent. Status and
 * drive-profile lists are requested from their helper on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WLCP.Adapter.Device.Simulator.Model.Helpers;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model
{
    public class Fc302Mock : IMockDevice
    {
        private readonly IXmlParser _xmlParser;
        private Dictionary<string, IDeviceParameter> _parameters;
        private IList<IDeviceParameterGroup> _rootGroup;
        private IList<IDeviceParameterGroup> _quickGroup;
        private List<IDeviceAlarm> _alarms;

        /// <summary>
        /// A single instance created with the mock: range -1500 to 1500 RPM, with actual and
        /// reference speed both at 200.
        /// </summary>
        public IMotorSpeedSettings MotorSpeedSettings { get; } = new MotorSpeedSettings
        {
            MinSpeedReference = -1500,
            MaxSpeedReference = 1500,
            ActualSpeed = 200,
            SpeedReference = 200,
            Unit = "RPM"
        };

        public Fc302Mock(IXmlParser parser)
        {
            _xmlParser = parser;
        }

        public IList<IDeviceParameterGroup> RootGroup
        {
            get
            {
                if (_rootGroup == null || _rootGroup.Count == 0)
                    PopulateRootGroup();

                return _rootGroup;
            }
        }

        public IList<IDeviceParameterGroup> QuickGroup
        {
            get
            {
                if (_quickGroup == null || _quickGroup.Count == 0)
                    PopulateQuickMenuGroup();

                return _quickGroup;
            }
        }

        public IDictionary<string, IDeviceParameter> Parameters
        {
            get
            {
                if (_parameters == null || _parameters.Count == 0)
                    GetParameters();

                return _parameters;
            }
        }

        public List<IDeviceAlarm> Alarms
        {
            get
            {
                if (_alarms == null || _alarms.Count == 0)
                    PopulateAlarms();

                return _alarms;
            }
        }

        public List<IDeviceParameter> StatusParameters => FC302MockStatusParameters.GetStatusParameters(_xmlParser);

        public List<IDeviceParameter> DriveProfileParameters => FC302MockStatusParameters.GetDriveProfileParameters(_xmlParser);

        /// <summary>
        /// Works depth first, so children claim matching parameters before their parent, and
        /// claimed ones are taken out of allParameters. Example: with group "1-" and child "1-0",
        /// the child takes "1-01" and the parent gets only what remains, such as "1-10". Removal
        /// uses parameter.Identifier, which must equal its dictionary key.
        /// </summary>
        private static void SetParameters(ref DeviceParameterGroup group, Dictionary<string, IDeviceParameter> allParameters)
        {
            if (group.Children != null)
            {
                foreach (var iGroup in group.Children)
                {
                    // Every child must be a DeviceParameterGroup; any other type throws at this
                    // cast.
                    var deviceParameterGroup = (DeviceParameterGroup)iGroup;

                    SetParameters(ref deviceParameterGroup, allParameters);
                }
            }

            List<IDeviceParameter> parameters = new List<IDeviceParameter>();

            foreach(string key in allParameters.Keys)
            {
                // Ordinal prefix match on the parser-resolved identifier, so a group "1-1" also
                // claims "1-10".
                if (key.StartsWith(group.Identifier, StringComparison.Ordinal))
                {
                    parameters.Add(allParameters[key]);
                }
            }

            // Removal runs in a second pass because changing the dictionary while its Keys are
            // being enumerated would throw.
            foreach(IDeviceParameter parameter in parameters)
            {
                allParameters.Remove(parameter.Identifier);
            }

            // A group that claims nothing keeps its previous Parameters value, which may be null.
            if (parameters.Count > 0)
                group.Parameters = parameters;
        }

        private static void SetGroupChildParent(DeviceParameterGroup group)
        {
            if (group.Children == null)
                return;

            foreach (DeviceParameterGroup childGroup in group.Children)
            {
                childGroup.Parent = group;

                SetGroupChildParent(childGroup);
            }
        }

        private void GetParameters()
        {
            if (_parameters == null || _parameters.Count == 0)
                _parameters = FC302MockParameters.GetParameters(_xmlParser);
        }

        private void PopulateRootGroup()
        {
            // Must come before IterateGroups, which copies _parameters.
            GetParameters();

            _rootGroup = FC302MockGroups.GetRootGroup(_xmlParser);

            IterateGroups(_rootGroup);
        }

        private void PopulateQuickMenuGroup()
        {
            GetParameters();

            _quickGroup = FC302MockQuickMenu.GetQuickMenu(_xmlParser);

            IterateGroups(_quickGroup);
        }

        private void PopulateAlarms()
        {
            _alarms = FC302MockAlarms.GetAlarms(_xmlParser);
        }

        /// <summary>
        /// Each call works on its own copy of the dictionary, so the root and quick trees can hold
        /// the same parameters. Within one tree, top-level groups compete for parameters in list
        /// order, and OfType skips any entries that are not DeviceParameterGroup.
        /// </summary>
        private void IterateGroups(IEnumerable<IDeviceParameterGroup> group)
        {
            Dictionary<string, IDeviceParameter> parameters = new Dictionary<string, IDeviceParameter>(_parameters);

            var deviceParameterGroups = group.OfType<DeviceParameterGroup>();

            foreach (var deviceParameterGroup in deviceParameterGroups)
            {
                // Needed because a foreach iteration variable cannot be passed by ref.
                DeviceParameterGroup deviceParameterGroupCopy = deviceParameterGroup;

                SetParameters(ref deviceParameterGroupCopy, parameters);

                SetGroupChildParent(deviceParameterGroup);
            }
        }
    }
}
