using WLCP.Core.Device.Backup;

namespace WLCP.Common.Source.Helpers.LCPCopyModels.LCPCopyModels
{
    /// <summary>
    /// Backs up one parameter setup (or all of them).
    /// </summary>
    public class LCPBackupOption : ILCPBackupOptions
    {
        public LCPBackupOption(string optionName, ParameterSetup setup)
        {
            OptionName = optionName;
            Setup = setup;
        }

        public string OptionName { get; }

        public bool Selected { get; set; }

        public ParameterSetup Setup { get; }
    }
}
