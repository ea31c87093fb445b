/*
 * Root object that the permanent service cache writes to and reads from its XML file, holding the
 * serialized variables and tables.
 */
using System.Collections.Generic;

namespace GARDEZO.Platform.dotNet.SerializableCache.DAO
{
    public class CacheItems
    {
        public List<VariableItem> Variables { get; set; }
        public List<TableItem> Tables { get; set; }
    }
}
