/*
 * Reads a firmware version from the two bytes at the offset, major then minor. With no data, it
 * uses four zero bytes, giving version 0.0.
 */
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Safety;
using System;

namespace GARDEZO.Safety
{
    public class VersionInfo : DataPointerBase, IVersionInfo
    {
        private const int Size = 4;

        internal VersionInfo(byte[] data = null, int offset = 0, bool isLittleEndian = false) 
            : base(data ?? new byte[Size], data == null ? 0 : offset, isLittleEndian)
        {
            // Computed once here, so later changes to Data do not update VseFwVersion.
            VseFwVersion = new Version(Convert.ToInt32(Major), Convert.ToInt32(Minor));
        }

        private byte Major => CustomBitConverter.ToByte(Data, Offset, IsLittleEndian);

        private byte Minor => CustomBitConverter.ToByte(Data, Offset + 1, IsLittleEndian);

        public Version VseFwVersion { get; private set; }

        public byte[] Data => this.ar;
    }
}
