using System.Collections.Generic;

namespace WLCP.Core.Device.Backup
{
    /// <summary>
    /// The backed-up parameters of one setup.
    /// </summary>
    public class ParameterBackupSetup
    {
        public byte Number { get; set; }

        public bool Active { get; set; }

        public List<Parameter> Parameters { get; set; }
    }
}
