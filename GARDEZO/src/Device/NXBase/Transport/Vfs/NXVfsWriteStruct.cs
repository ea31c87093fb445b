/*
 * Builds a virtual file system write frame: the embedded write record's frame comes first,
 * followed by 28 bytes of file information. That block holds the name encoded with the given
 * encoding in 16 bytes, 2-byte attributes at offset 16 and the load date in 10 bytes at offset 18
 * (16 + 2 + 10 = 28).
 */
using System.Text;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Transport.HMI.Object;

namespace GARDEZO.Device.NXBase.Transport.Vfs {
    public class NXVfsWriteStruct : DataPointerBase, IVfsWriteStruct {
        
        private readonly Encoding _encoding;
        private const int NameLength = 16;
        private const int DateLength = 10;

        /// <summary>
        /// Both this object and the record it creates use the default byte-order flag false.
        /// </summary>
        public NXVfsWriteStruct(Encoding encoding) : base(null, 0,false) {
            _encoding = encoding;
            EditableRecordStruct = new NXVfsWriteRecord();
        }
        
        /// <summary>
        /// RecordStruct exposes this same instance through the interface, so edits made through
        /// EditableRecordStruct show up in the combined frame.
        /// </summary>
        public NXVfsWriteRecord EditableRecordStruct { get; private set; }
        public IVfsWriteRecord RecordStruct => EditableRecordStruct;
        public string Name { get; internal set; }
        public ushort Attributes { get; internal set; }
        public string LoadDate { get; internal set; }

        public new byte[] Data {
            get {
                var information = new byte[28];
                // Name must be set before Data is read; Encoding.GetBytes throws
                // ArgumentNullException for a null string.
                byte[] tFileName = _encoding.GetBytes(Name);
                CustomBitConverter.SetBytes(information, 0, tFileName, 0, NameLength);
                CustomBitConverter.SetBytes(information, NameLength, Attributes, IsLittleEndian);
                CustomBitConverter.SetBytes(information, NameLength+2, LoadDate, DateLength,false);
                // The record frame is passed first and the 28-byte information block second, which
                // gives the order of the two parts in the result.
                information = CustomBitConverter.Combine(RecordStruct.Data, information);

                return information;
            }
        }
        
        public override string ToString() {
            return string.Format("Name={0}, Attribs={1}, Date={2}, Record={3}",
                Name, Attributes, LoadDate, RecordStruct);
        }
    }
}
