/*
 * Builds a fixed two-level tree of device parameter groups from hard-coded data, with no input
 * read except the parser that is handed on. A single method returns sixteen top-level groups in
 * ascending numeric order of their identifier prefixes, from "0-" to "30-". Each top-level group
 * has its own list of child groups. Every group, parent or child, is built with the same parser
 * instance passed by the caller. No state is kept between calls, so each call returns a new tree
 * and callers need no setup or call order.
 */
using System.Collections.Generic;
using WLCP.Core.Device;
using WLCP.Core.XmlParser;

namespace WLCP.Adapter.Device.Simulator.Model.Helpers
{
    /// <summary>
    /// The class is static and has no fields, so it cannot be instantiated and holds nothing
    /// between calls. Its one method can be called from any number of places without those callers
    /// sharing any objects. Any change to the tree's layout has to be made here in the literals,
    /// because nothing is loaded or computed at run time.
    /// </summary>
    public static class FC302MockGroups
    {
        /// <summary>
        /// The parser is not read, checked or stored by this method itself. It is only passed to
        /// each DeviceParameterGroup constructor, so what a null parser does depends entirely on
        /// that constructor. Each call builds the whole tree again, so a caller that adds to or
        /// removes from a Children list changes only its own copy. For example, two calls give two
        /// arrays whose "0-" groups are different objects with different child lists. The return
        /// type is the interface array, so callers see the groups only through
        /// IDeviceParameterGroup.
        /// </summary>
        public static IDeviceParameterGroup[] GetRootGroup(IXmlParser parser)
        {
            // The array literal has exactly sixteen elements, and their order here is the order
            // callers get. The order runs 0 through 8, then 13 through 18, then 30. Anything that
            // walks the result by index or shows it in sequence depends on this order being kept
            // when groups are added or moved. The array has a fixed length, so adding a group
            // means adding an element here rather than appending at run time.
            return new IDeviceParameterGroup[]
            {
                 new DeviceParameterGroup(parser)
                 {
                     // In each object initializer, the constructor runs first with the parser, and
                     // only then are Identifier, Name and Children assigned. As a result, nothing
                     // the constructor does can see these values. Every top-level Identifier is a
                     // number followed by a dash. Every child Identifier is its parent's prefix
                     // followed by one digit: for the "0-" group, the children run from "0-0" to
                     // "0-6". Name is always a string of digits, and it is stored here exactly as
                     // written, without being parsed or looked up. The child groups are given no
                     // Children of their own, so the tree built here stops at two levels.
                     Identifier = "0-",
                     Name = "2239",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "0-0", Name = "2241"},
                         new DeviceParameterGroup(parser){Identifier = "0-1", Name = "2243"},
                         new DeviceParameterGroup(parser){Identifier = "0-2", Name = "8410"},
                         new DeviceParameterGroup(parser){Identifier = "0-3", Name = "2245"},
                         new DeviceParameterGroup(parser){Identifier = "0-4", Name = "2247"},
                         new DeviceParameterGroup(parser){Identifier = "0-5", Name = "2249"},
                         new DeviceParameterGroup(parser){Identifier = "0-6", Name = "2251"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "1-",
                     Name = "2253",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "1-0", Name = "2255"},
                         new DeviceParameterGroup(parser){Identifier = "1-1", Name = "8414"},
                         new DeviceParameterGroup(parser){Identifier = "1-2", Name = "2257"},
                         new DeviceParameterGroup(parser){Identifier = "1-3", Name = "2259"},
                         new DeviceParameterGroup(parser){Identifier = "1-5", Name = "2263"},
                         new DeviceParameterGroup(parser){Identifier = "1-6", Name = "2265"},
                         new DeviceParameterGroup(parser){Identifier = "1-7", Name = "2267"},
                         new DeviceParameterGroup(parser){Identifier = "1-8", Name = "2269"},
                         new DeviceParameterGroup(parser){Identifier = "1-9", Name = "2271"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "2-",
                     Name = "2273",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "2-0", Name = "2275"},
                         new DeviceParameterGroup(parser){Identifier = "2-1", Name = "2277"},
                         new DeviceParameterGroup(parser){Identifier = "2-2", Name = "8418"},
                         new DeviceParameterGroup(parser){Identifier = "2-3", Name = "18411"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "3-",
                     Name = "2279",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "3-0", Name = "2281"},
                         new DeviceParameterGroup(parser){Identifier = "3-1", Name = "2283"},
                         new DeviceParameterGroup(parser){Identifier = "3-4", Name = "2285"},
                         new DeviceParameterGroup(parser){Identifier = "3-5", Name = "2287"},
                         new DeviceParameterGroup(parser){Identifier = "3-6", Name = "8422"},
                         new DeviceParameterGroup(parser){Identifier = "3-7", Name = "8424"},
                         new DeviceParameterGroup(parser){Identifier = "3-8", Name = "2289"},
                         new DeviceParameterGroup(parser){Identifier = "3-9", Name = "8426"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "4-",
                     Name = "2291",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "4-1", Name = "2293"},
                         new DeviceParameterGroup(parser){Identifier = "4-2", Name = "9424"},
                         new DeviceParameterGroup(parser){Identifier = "4-3", Name = "11586"},
                         new DeviceParameterGroup(parser){Identifier = "4-4", Name = "20162"},
                         new DeviceParameterGroup(parser){Identifier = "4-5", Name = "2295"},
                         new DeviceParameterGroup(parser){Identifier = "4-6", Name = "2297"},
                         new DeviceParameterGroup(parser){Identifier = "4-7", Name = "22441"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "5-",
                     Name = "2299",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "5-0", Name = "2301"},
                         new DeviceParameterGroup(parser){Identifier = "5-1", Name = "2303"},
                         new DeviceParameterGroup(parser){Identifier = "5-3", Name = "8430"},
                         new DeviceParameterGroup(parser){Identifier = "5-4", Name = "2305"},
                         new DeviceParameterGroup(parser){Identifier = "5-5", Name = "8432"},
                         new DeviceParameterGroup(parser){Identifier = "5-6", Name = "8434"},
                         new DeviceParameterGroup(parser){Identifier = "5-7", Name = "8436"},
                         new DeviceParameterGroup(parser){Identifier = "5-8", Name = "8675"},
                         new DeviceParameterGroup(parser){Identifier = "5-9", Name = "2307"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "6-",
                     Name = "2309",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "6-0", Name = "2311"},
                         new DeviceParameterGroup(parser){Identifier = "6-1", Name = "11588"},
                         new DeviceParameterGroup(parser){Identifier = "6-2", Name = "11590"},
                         new DeviceParameterGroup(parser){Identifier = "6-5", Name = "11592"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "7-",
                     Name = "8446",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "7-0", Name = "8448"},
                         new DeviceParameterGroup(parser){Identifier = "7-1", Name = "11604"},
                         new DeviceParameterGroup(parser){Identifier = "7-2", Name = "11606"},
                         new DeviceParameterGroup(parser){Identifier = "7-3", Name = "11608"},
                         new DeviceParameterGroup(parser){Identifier = "7-9", Name = "22444"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "8-",
                     Name = "2321",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "8-0", Name = "2323"},
                         new DeviceParameterGroup(parser){Identifier = "8-1", Name = "11614"},
                         new DeviceParameterGroup(parser){Identifier = "8-3", Name = "2325"},
                         new DeviceParameterGroup(parser){Identifier = "8-4", Name = "2327"},
                         new DeviceParameterGroup(parser){Identifier = "8-5", Name = "2329"},
                         new DeviceParameterGroup(parser){Identifier = "8-8", Name = "2333"},
                         new DeviceParameterGroup(parser){Identifier = "8-9", Name = "11616"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "13-",
                     Name = "2337",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "13-0", Name = "2339"},
                         new DeviceParameterGroup(parser){Identifier = "13-1", Name = "2341"},
                         new DeviceParameterGroup(parser){Identifier = "13-1", Name = "11626"},
                         new DeviceParameterGroup(parser){Identifier = "13-2", Name = "2343"},
                         new DeviceParameterGroup(parser){Identifier = "13-4", Name = "2345"},
                         new DeviceParameterGroup(parser){Identifier = "13-5", Name = "2347"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "14-",
                     Name = "2349",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "14-0", Name = "2351"},
                         new DeviceParameterGroup(parser){Identifier = "14-1", Name = "2353"},
                         new DeviceParameterGroup(parser){Identifier = "14-2", Name = "11628"},
                         new DeviceParameterGroup(parser){Identifier = "14-3", Name = "8494"},
                         new DeviceParameterGroup(parser){Identifier = "14-4", Name = "2357"},
                         new DeviceParameterGroup(parser){Identifier = "14-5", Name = "2359"},
                         new DeviceParameterGroup(parser){Identifier = "14-7", Name = "11630"},
                         new DeviceParameterGroup(parser){Identifier = "14-8", Name = "8496"},
                         new DeviceParameterGroup(parser){Identifier = "14-9", Name = "9428"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "15-",
                     Name = "2363",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "15-0", Name = "2365"},
                         new DeviceParameterGroup(parser){Identifier = "15-1", Name = "8498"},
                         new DeviceParameterGroup(parser){Identifier = "15-2", Name = "8500"},
                         new DeviceParameterGroup(parser){Identifier = "15-3", Name = "11632"},
                         new DeviceParameterGroup(parser){Identifier = "15-4", Name = "2369"},
                         new DeviceParameterGroup(parser){Identifier = "15-6", Name = "8502"},
                         new DeviceParameterGroup(parser){Identifier = "15-8", Name = "17358"},
                         new DeviceParameterGroup(parser){Identifier = "15-9", Name = "2371"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "16-",
                     Name = "2373",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "16-0", Name = "2375"},
                         new DeviceParameterGroup(parser){Identifier = "16-1", Name = "2377"},
                         new DeviceParameterGroup(parser){Identifier = "16-3", Name = "2379"},
                         new DeviceParameterGroup(parser){Identifier = "16-5", Name = "2381"},
                         new DeviceParameterGroup(parser){Identifier = "16-6", Name = "2383"},
                         new DeviceParameterGroup(parser){Identifier = "16-8", Name = "2385"},
                         new DeviceParameterGroup(parser){Identifier = "16-9", Name = "2387"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "17-",
                     Name = "8504",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "17-7", Name = "20069"},
                         new DeviceParameterGroup(parser){Identifier = "17-8", Name = "22141"},
                         new DeviceParameterGroup(parser){Identifier = "17-9", Name = "22144"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "18-",
                     Name = "11634",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "18-5", Name = "20016"},
                         new DeviceParameterGroup(parser){Identifier = "18-6", Name = "11638"}
                     }
                 },
                 new DeviceParameterGroup(parser)
                 {
                     Identifier = "30-",
                     Name = "8608",
                     Children = new List<IDeviceParameterGroup>
                     {
                         new DeviceParameterGroup(parser){Identifier = "30-2", Name = "11646"},
                         new DeviceParameterGroup(parser){Identifier = "30-8", Name = "8610"},
                         new DeviceParameterGroup(parser){Identifier = "30-9", Name = "22148"}
                     }
                 }
            };
        }
    }
}
