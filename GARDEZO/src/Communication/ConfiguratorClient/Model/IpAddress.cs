namespace GARDEZO.Communication.ConfiguratorClient.Model
{
    /// <summary>
    /// IPv4 address as the four octets carried in configurator packets; Byte1 is the first octet of the dotted form.
    /// </summary>
    public class IpAddress
    {
        public IpAddress()
        {
        }

        /// <summary>
        /// Parses a dotted address such as "192.168.0.10".
        /// </summary>
        public IpAddress(string address)
        {
            var octets = address.Split('.');
            Byte1 = byte.Parse(octets[0]);
            Byte2 = byte.Parse(octets[1]);
            Byte3 = byte.Parse(octets[2]);
            Byte4 = byte.Parse(octets[3]);
        }

        public byte Byte1 { get; set; }

        public byte Byte2 { get; set; }

        public byte Byte3 { get; set; }

        public byte Byte4 { get; set; }

        /// <summary>
        /// The dotted form of the address.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}", Byte1, Byte2, Byte3, Byte4);
        }
    }
}
