namespace WLCP.Core.Device.Backup
{
    /// <summary>
    /// One (array) cell of a backed-up parameter.
    /// </summary>
    public class ParameterCell
    {
        public enum Types : ushort
        {
            Default = 0
        }

        public byte[] Value { get; set; }

        public byte Number { get; set; }

        public string FormattedValue { get; set; }
    }
}
