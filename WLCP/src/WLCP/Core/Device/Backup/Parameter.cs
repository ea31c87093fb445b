using System.Collections.Generic;

namespace WLCP.Core.Device.Backup
{
    /// <summary>
    /// A backed-up parameter with its cells.
    /// </summary>
    public class Parameter
    {
        public string Id { get; set; }

        public uint Options { get; set; }

        public ushort DataType { get; set; }

        public List<ParameterCell> Cells { get; set; }
    }
}
