using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP.Wizard
{
    /// <summary>
    /// Implementation of the IWizardFileHeader interface.
    /// </summary>
    public class WizardFileHeader : DataPointerBase, IWizardFileHeader
    {
        /// <summary>
        /// Create a new instance of the WizardFileHeader.
        /// </summary>
        /// <param name="data">Byte array of the portion of the message containing the WizardFileHeader.</param>
        /// <param name="offset">Position in the byte array where the WizardFileHeader begins.</param>
        public WizardFileHeader(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) { }

        /// <summary>
        /// The general header record for this wizard file.
        /// </summary>
        public IGenericFileHeader GenericFileHeader => new GenericFileHeader(ar, Offset, IsLittleEndian);

        /// <summary>
        /// Checksum value for the entire file except for the checksum
        /// field itself.
        /// </summary>
        public ushort Crc16 => CustomBitConverter.ToUInt16(ar, Offset + 8, IsLittleEndian);

        /// <summary>
        /// Value in bytes of the header size.
        /// </summary>
        public ushort SizeOfHeader => CustomBitConverter.ToUInt16(ar, Offset + 10, IsLittleEndian);
        /// <summary>
        /// Version of the file format used for this file.
        /// </summary>
        public ushort FileFormatVersionMajor => CustomBitConverter.ToUInt16(ar, Offset + 12, IsLittleEndian);
        /// <summary>
        /// Minor part of the file format version, read just after the major part.
        /// </summary>
        public ushort FileFormatVersionMinor => CustomBitConverter.ToUInt16(ar, Offset + 14, IsLittleEndian);

        /// <summary>
        /// Version of the wizard in this file.
        /// </summary>
        public ushort FileVersionMajor => CustomBitConverter.ToUInt16(ar, Offset + 16, IsLittleEndian);
        /// <summary>
        /// Minor part of the wizard version, read just after the major part.
        /// </summary>
        public ushort FileVersionMinor => CustomBitConverter.ToUInt16(ar, Offset + 18, IsLittleEndian);
        /// <summary>
        /// Indicates whether the wizard is a main or mini wizard. 0x00 = main wizard. 0x01 = mini wizard.
        /// </summary>
        public byte WizardRunMode => CustomBitConverter.ToByte(ar, Offset + 20, IsLittleEndian);
        /// <summary>
        /// Which product specifier this wizard can run on.
        /// </summary>
        public ushort ProductType => CustomBitConverter.ToUInt16(ar, Offset + 21, IsLittleEndian);
        /// <summary>
        /// Minimum version of the drive database that can run this wizard.
        /// </summary>
        public ushort DatabaseVersionMajor => CustomBitConverter.ToUInt16(ar, Offset + 23, IsLittleEndian);
        /// <summary>
        /// Minor part of the minimum database version, read just after the major part.
        /// </summary>
        public ushort DatabaseVersionMinor => CustomBitConverter.ToUInt16(ar, Offset + 25, IsLittleEndian);

        /// <summary>
        /// Number of bytes in the display name of the wizard.
        /// </summary>
        public ushort WizardFilenameLength => CustomBitConverter.ToUInt16(ar, Offset + 27, IsLittleEndian);
        /// <summary>
        /// Offset of the wizard file name relative to the start of the header.
        /// </summary>
        public ushort WizardFilenameOffset => CustomBitConverter.ToUInt16(ar, Offset + 29, IsLittleEndian);
        /// <summary>
        /// Null terminated ASCII string containing the name of the wizard.
        /// </summary>
        public string WizardFilename => CustomBitConverter.ToString(ar, Offset + WizardFilenameOffset, WizardFilenameLength);

        /// <summary>
        /// Length in bytes of the WLCP stream. Does not include WLCP stream
        /// padding or control words.
        /// </summary>
        public ushort WizardDataLength => CustomBitConverter.ToUInt16(ar, Offset + 31, IsLittleEndian);
        /// <summary>
        /// Offset relative to the start of the header.
        /// </summary>
        public ushort WizardDataOffset => CustomBitConverter.ToUInt16(ar, Offset + 33, IsLittleEndian);
        
        /// <summary>
        /// Number of translation keys in the Wizard.
        /// </summary>
        public ushort WizardDictionaryKeyRecCount => CustomBitConverter.ToUInt16(ar, Offset + 35, IsLittleEndian);
        /// <summary>
        /// Length in bytes of the translation key record in the Wizard.
        /// </summary>
        public ushort WizardDictionaryKeyRecLength => CustomBitConverter.ToUInt16(ar, Offset + 37, IsLittleEndian);
        /// <summary>
        /// Offset relative to the start of the header.
        /// </summary>
        public ushort WizardDictionaryKeyRecOffset => CustomBitConverter.ToUInt16(ar, Offset + 39, IsLittleEndian);

        /// <summary>
        /// Number of languages for which dictionaries are in the file.
        /// </summary>
        public byte WizardDictionaryCount => CustomBitConverter.ToByte(ar, Offset + 41, IsLittleEndian);
        /// <summary>
        /// Total size in bytes of all translation data in the file.
        /// </summary>
        public ushort WizardDictionaryLength => CustomBitConverter.ToUInt16(ar, Offset + 42, IsLittleEndian);
        /// <summary>
        /// Offset relative to the start of the header.
        /// </summary>
        public ushort WizardDictionaryOffset => CustomBitConverter.ToUInt16(ar, Offset + 46, IsLittleEndian);
    }
}
