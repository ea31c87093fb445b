/*
 * Records which CAN node ids sit under which handle for one CAN driver id and its wrapper
 * instance. AddCanNode keeps each node id under at most one handle across the whole map.
 * RemoveCanNode drops a handle once its last node goes, so Handles and HandleCount report only
 * handles that still hold nodes. Nothing here is locked.
 */
using System;
using System.Collections.Generic;

namespace GARDEZO.Communication.MonitorBus.Configuration
{
    internal class MonitorBusHandleMap
    {
        internal MonitorBusHandleMap(int canDriverId, MonitorBusWrapper instance)
        {
            CanDriverId = canDriverId;
            MonitorBusInstance = instance;
            HandleCanNodes = new Dictionary<int, List<int>>();
        }

        internal int CanDriverId { get; private set; }

        /// <summary>
        /// Currently used MonitorBusWrapper Instance
        /// </summary>
        internal MonitorBusWrapper MonitorBusInstance { get; private set; }

        /// <summary>
        /// Key is Handle for each MonitorBus instance, List of values are CanIds
        /// </summary>
        private Dictionary<int, List<int>> HandleCanNodes { get; set; }

        /// <summary>
        /// Every handle's list is scanned, so a node that is already present throws even under the
        /// same handle. For example, with node 5 under handle 1, both AddCanNode(2, 5) and
        /// AddCanNode(1, 5) throw. The method returns true whenever it does not throw.
        /// </summary>
        internal bool AddCanNode(int handle, int node)
        {

            foreach (var monHandle in HandleCanNodes.Keys)
            {
                if (HandleCanNodes[monHandle].Contains(node))
                {
                    throw new InvalidOperationException("Adding same CAN node id with different handle not allowed!");
                }
            }
            if (!HandleCanNodes.ContainsKey(handle))
            {
                HandleCanNodes.Add(handle, new List<int>());
            }
            HandleCanNodes[handle].Add(node);
            return true;
        }

        /// <summary>
        /// Returns true only when the node was in that handle's list. An unknown handle or node
        /// gives false and changes nothing.
        /// </summary>
        internal bool RemoveCanNode(int handle, int node)
        {
            var ret = false;
            if (HandleCanNodes.ContainsKey(handle))
            {
                if (HandleCanNodes[handle].Contains(node))
                {
                    HandleCanNodes[handle].Remove(node);
                    ret = true;
                }
                // Removing the emptied handle here keeps the rule that no handle maps to an empty
                // list.
                if (HandleCanNodes[handle].Count == 0)
                {
                    HandleCanNodes.Remove(handle);
                }
            }
            return ret;
        }

        /// <summary>
        /// This is the dictionary's live key view, so adding or removing nodes while enumerating it
        /// invalidates the enumerator.
        /// </summary>
        public Dictionary<int, List<int>>.KeyCollection Handles
        {
            get
            {
                return HandleCanNodes.Keys;
            }
        }

        /// <summary>
        /// An unknown handle throws KeyNotFoundException, so check ContainsHandle first. The live
        /// list is returned, and edits to it change the map directly.
        /// </summary>
        internal List<int> this[int handle]
        {
            get
            {
                return HandleCanNodes[handle];
            }
        }

        internal bool ContainsHandle(int handle)
        {
            return HandleCanNodes.ContainsKey(handle);
        }

        internal int HandleCount
        {
            get
            {
                return HandleCanNodes.Keys.Count;
            }
        }
    }
}
