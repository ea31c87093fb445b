namespace WLCP.Core.Device.Backup
{
    /// <summary>
    /// A parameter that a restore could not write.
    /// </summary>
    public class ParameterReference
    {
        public string Id { get; set; }

        public string Index { get; set; }

        public string Setup { get; set; }
    }
}
