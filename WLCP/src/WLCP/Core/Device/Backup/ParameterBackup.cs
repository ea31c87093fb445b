using System.Collections.Generic;

namespace WLCP.Core.Device.Backup
{
    /// <summary>
    /// A parameter backup: its setups and metadata.
    /// </summary>
    public class ParameterBackup
    {
        public List<ParameterBackupSetup> Setups { get; set; }

        public IList<MetaData> Metadata { get; set; }
    }
}
