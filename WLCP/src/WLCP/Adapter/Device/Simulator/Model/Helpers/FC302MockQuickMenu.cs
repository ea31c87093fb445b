/*
 * Builds the quick-menu tree for the simulated device as new group objects on every call. The same
 * parser is handed to each group and to every parameter getter. Top-level entries are keyed Q1,
 * Q2, Q5 and Q6, and each holds either nested groups or a parameter list. Leaf parameters come
 * from the FC302Mock*Parameters getters, so their settings and values are decided there. No state
 * is kept between calls, and each caller gets its own array.
 */
using System.Collections.Generic;
using WLCP.Adapter.Device.Simulator.Model.Helpers.ParametersByGroup;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers
{
    public static class FC302MockQuickMenu
    {
        /// <summary>
        /// The parser is never read here. It is only passed to each DeviceParameterGroup
        /// constructor and to each parameter getter, so those decide what happens with it,
        /// including when it is null.
        /// </summary>
        public static IDeviceParameterGroup[] GetQuickMenu(IXmlParser parser)
        {
            // Array order is the order of the top-level entries: Q1, Q2, Q5, Q6. No Q3 or Q4 entry
            // is defined here.
            return new IDeviceParameterGroup[]
            {
                new DeviceParameterGroup(parser)
                {
                    // Q1 holds seven child groups: 0-01, 0-20 through 0-24, then 15-51. Each child
                    // sets only Identifier and Name, so its Children and Parameters keep whatever
                    // DeviceParameterGroup sets by default.
                    Identifier = "Q1", Name = "2423", Children = new List<IDeviceParameterGroup>
                    {
                        new DeviceParameterGroup(parser)
                        {
                            // Name values throughout are numeric strings that this code stores
                            // without interpreting them.
                            Identifier="0-01", Name="681"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="0-20", Name="3570"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="0-21", Name="3574"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="0-22", Name="3702"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="0-23", Name="3706"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="0-24", Name="3710"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="15-51", Name="1429",
                        }
                      }
                },
                new DeviceParameterGroup(parser)
                {
                    Identifier = "Q2", Name = "2425", Children = new List<IDeviceParameterGroup>
                    {
                        new DeviceParameterGroup(parser)
                        {
                            // Q2's five children follow a fixed list order: 5-12, 4-12, 4-14,
                            // 3-41, 3-42. This is not identifier order.
                            Identifier="5-12", Name="569"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="4-12", Name="1249"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="4-14", Name="1253"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="3-41", Name="913"
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="3-42", Name="917"
                        }
                    }
                },
                new DeviceParameterGroup(parser)
                {
                    Identifier = "Q5", Name = "2459", Children = new List<IDeviceParameterGroup>
                    {
                        new DeviceParameterGroup(parser)
                        {
                          // Q5-1 and Q5-2 fill Parameters instead of Children and make the same
                          // ten getter calls in the same order. Each call is made separately, so
                          // whether the two lists share parameter objects depends on those
                          // getters. Q6 below likewise holds its four parameters directly.
                          Identifier = "Q5-1", Name = "2461",Parameters = new List<IDeviceParameter>
                            {
                                FC302Mock4Parameters.Get430(parser),
                                FC302Mock8Parameters.Get814(parser),
                                FC302Mock5Parameters.Get551(parser),
                                FC302Mock7Parameters.Get731(parser),
                                FC302Mock3Parameters.Get310(parser),
                                FC302Mock4Parameters.Get443(parser),
                                FC302Mock4Parameters.Get450(parser),
                                FC302Mock6Parameters.Get650(parser),
                                FC302Mock7Parameters.Get710(parser),
                                FC302Mock8Parameters.Get816(parser),
                            }
                        },
                        new DeviceParameterGroup(parser)
                        {
                            Identifier="Q5-2",Name="2463", Parameters = new List<IDeviceParameter>
                            {
                                FC302Mock4Parameters.Get430(parser),
                                FC302Mock8Parameters.Get814(parser),
                                FC302Mock5Parameters.Get551(parser),
                                FC302Mock7Parameters.Get731(parser),
                                FC302Mock3Parameters.Get310(parser),
                                FC302Mock4Parameters.Get443(parser),
                                FC302Mock4Parameters.Get450(parser),
                                FC302Mock6Parameters.Get650(parser),
                                FC302Mock7Parameters.Get710(parser),
                                FC302Mock8Parameters.Get816(parser),
                            }
                        },
                    }
                },
                new DeviceParameterGroup(parser)
                {
                    Identifier = "Q6", Name = "2467", Parameters = new List<IDeviceParameter>
                    {
                        FC302Mock16Parameters.Get1602(parser),
                        FC302Mock16Parameters.Get1613(parser),
                        FC302Mock16Parameters.Get1614(parser),
                        FC302Mock16Parameters.Get1617(parser),
                    }
                }

            };
        }
    }
}
