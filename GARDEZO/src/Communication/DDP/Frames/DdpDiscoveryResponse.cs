/*
 * Parses a discovery reply in place as a chain of fields after the 8-byte header. Each field is a
 * type byte, a size byte and then size bytes of value, in this order: version, Guid, info, Tsc,
 * Na1, MAC, IP, subnet mask, gateway, device name, Dhcp and DNS. Each field's start is worked out
 * from the previous field's start and size, again on every read, and the type byte is never read
 * here. Address fields are rendered as dotted-decimal or colon-separated hex strings.
 */
namespace GARDEZO.Communication.DDP.Frames
{
    using Core;
    using Common.Utils.Conversion;
    using System;
    using System.Text;

    public class DdpDiscoveryResponse : DdpFrameBase
    {
        private const int PayloadFieldInfoSize = 2;

        //Set offset to 0 if instating the frames from data received over a socket
        public DdpDiscoveryResponse(byte[] data, int offset = 0, bool isLittleEndian = false) : base(DdpFrameType.DiscoveryResp, data, offset, isLittleEndian)
        {
        }

        /// <summary>
        /// With a version size of 2 the GUID field starts at Offset + 8 + 2 + 2 = Offset + 12, and
        /// a 16-byte GUID puts the info field at Offset + 12 + 16 + 2 = Offset + 30.
        /// </summary>
        private int GuidDynamicOffset => Offset + FrameHeaderSize + FrameVersionFieldSize + PayloadFieldInfoSize;
        private int InfoDynamicOffset =>  GuidDynamicOffset + GuidFieldSize + PayloadFieldInfoSize;
        private int TscDynamicOffset => InfoDynamicOffset + InfoFieldSize + PayloadFieldInfoSize;
        private int Na1DynamicOffset => TscDynamicOffset + TscFieldSize + PayloadFieldInfoSize;
        private int MacDynamicOffset => Na1DynamicOffset + Na1FieldSize + PayloadFieldInfoSize;
        private int IpDynamicOffset => MacDynamicOffset + MacFieldSize + PayloadFieldInfoSize;
        private int SubnetMaskDynamicOffset => IpDynamicOffset + IpFieldSize + PayloadFieldInfoSize;
        private int GatewayDynamicOffset => SubnetMaskDynamicOffset + SubnetMaskFieldSize + PayloadFieldInfoSize;
        private int DeviceNameDynamicOffset => GatewayDynamicOffset + GatewayFieldSize + PayloadFieldInfoSize;
        private int DhcpDynamicOffset => DeviceNameDynamicOffset + DeviceNameFieldSize + PayloadFieldInfoSize;
        private int DnsDynamicOffset => DhcpDynamicOffset + DhcpFieldSize + PayloadFieldInfoSize;

        /// <summary>
        /// The version size byte sits at Offset + 9. Direct indexing throws
        /// IndexOutOfRangeException when the data is too short, as do the other size-byte reads.
        /// </summary>
        private byte FrameVersionFieldSize => ar[Offset + FrameHeaderSize + 1];

        internal override ushort FrameVersion
        {
            get
            {
                // Always little-endian, whatever IsLittleEndian says.
                return CustomBitConverter.ToUInt16(ar, Offset + FrameHeaderSize + 2, true);
            }

            set
            {
                CustomBitConverter.SetBytes(ar, Offset + FrameHeaderSize + 2, value, true);
            }
        }

        private byte GuidFieldSize => ar[GuidDynamicOffset + 1];

        internal override Guid Guid
        {
            get
            {
                // new Guid(byte[]) throws unless the reply's GUID size byte is exactly 16.
                return new Guid(CustomBitConverter.ToByteArray(ar, GuidDynamicOffset + 2, GuidFieldSize));
            }

            set { CustomBitConverter.SetBytes(ar, GuidDynamicOffset + 2, value.ToByteArray(), 0, GuidFieldSize); }
        }

        private byte InfoFieldSize => ar[InfoDynamicOffset + 1];

        internal byte[] Infofield => CustomBitConverter.ToByteArray(ar, InfoDynamicOffset + 2, InfoFieldSize);

        private byte TscFieldSize => ar[TscDynamicOffset + 1];

        internal byte[] Tsc => CustomBitConverter.ToByteArray(ar, TscDynamicOffset + 2, TscFieldSize);

        /// <summary>
        /// Only Na1's size is read, to step past its value to the MAC field.
        /// </summary>
        private byte Na1FieldSize => ar[Na1DynamicOffset + 1];

        private byte MacFieldSize => ar[MacDynamicOffset + 1];
        private byte[] MacAddressBytes => CustomBitConverter.ToByteArray(ar, MacDynamicOffset + 2, MacFieldSize);
        internal string MacAddress => GetMacFromBytes(MacAddressBytes);

        private byte IpFieldSize => ar[IpDynamicOffset + 1];
        private byte[] IpAddressBytes => CustomBitConverter.ToByteArray(ar, IpDynamicOffset + 2, IpFieldSize);
        internal string IpAddress => GetIpFromBytes(IpAddressBytes);

        private byte SubnetMaskFieldSize => ar[SubnetMaskDynamicOffset + 1];
        private byte[] SubnetMaskBytes => CustomBitConverter.ToByteArray(ar, SubnetMaskDynamicOffset + 2, SubnetMaskFieldSize);
        internal string SubnetMask => GetIpFromBytes(SubnetMaskBytes);

        private byte GatewayFieldSize => ar[GatewayDynamicOffset + 1];
        private byte[] GatewayBytes => CustomBitConverter.ToByteArray(ar, GatewayDynamicOffset + 2, GatewayFieldSize);
        internal string Gateway => GetIpFromBytes(GatewayBytes);

        private byte DeviceNameFieldSize => ar[DeviceNameDynamicOffset + 1];
        /// <summary>
        /// The name's length is the field's own size byte.
        /// </summary>
        internal string DeviceName => CustomBitConverter.ToString(ar, DeviceNameDynamicOffset + 2, DeviceNameFieldSize);

        private byte DhcpFieldSize => ar[DhcpDynamicOffset + 1];
        /// <summary>
        /// Reads one byte at the value start regardless of DhcpFieldSize; that size still steps the
        /// chain to the DNS field.
        /// </summary>
        internal byte Dhcp => CustomBitConverter.ToByte(ar, DhcpDynamicOffset + 2, IsLittleEndian);

        private byte DnsFieldSize => ar[DnsDynamicOffset + 1];
        private byte[] DnsBytes => CustomBitConverter.ToByteArray(ar, DnsDynamicOffset + 2, DnsFieldSize);
        internal string Dns => GetIpFromBytes(DnsBytes);

        private string GetIpFromBytes(byte[] data)
        {
            var ip = new StringBuilder();
            foreach (var b in data)
            {
                ip.Append($"{b}.");
            }

            return ip.ToString().Trim('.');
        }

        /// <summary>
        /// Two uppercase hex digits per byte, joined with colons, e.g. {0x0A, 0x0B, 0x0C, 0x0D,
        /// 0x0E, 0x0F} gives "0A:0B:0C:0D:0E:0F".
        /// </summary>
        private string GetMacFromBytes(byte[] data)
        {
            var mac = new StringBuilder();
            foreach (var b in data)
            {
                mac.Append($"{b:X2}:");
            }

            return mac.ToString().Trim(':');
        }
    }
}
