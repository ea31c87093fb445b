using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Communication.DDCP.Language;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP.Wizard
{
    /// <summary>
    /// Implementation of the ITranslationDictionary interface.
    /// </summary>
    public class TranslationDictionary : DataPointerBase, ITranslationDictionary
    {
        private readonly WlcpDictionary _wlcpDictionary;
        private DictionaryFileHeader _header;

        private Dictionary<int, string> _dictionaryMap;

        /// <summary>
        /// Create a new instance of the TranslationDictionary.
        /// </summary>
        /// <param name="data">Byte array of the portion of the message containing the
        /// dictionary data.</param>
        /// <param name="offset">Position in the byte array where the dictionary data begins.</param>
        /// <param name="isLittleEndian">Endianness of the byte array.</param>
        public TranslationDictionary(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian)
        {
            _header = WlcpDictionary.CreateDictionaryFileHeader(
                data,
                new Language.GenericFileHeader
                {
                    Type = (FileType)GenericFileHeader.Type,
                    Size = GenericFileHeader.Size
                }, 
                Offset);

            // All section offsets below are relative to Offset and bounded by the size from the
            // generic header, which counts the header itself.
            var fileSize = (ulong)_header.FileHeader.Size;
            // With an element size of 1 this checks that the whole file, Offset to Offset + size,
            // lies inside the buffer before any section is sliced.
            EnsureWithinData((ulong)Offset, fileSize, 1);
            // Sections must appear in the order texts, key offsets, Huffman tree, end of file;
            // otherwise the subtractions below would wrap to huge unsigned lengths.
            if ((ulong)_header.OffsetOfTexts > (ulong)_header.OffsetOfDictionaryKeyOffsets
                || (ulong)_header.OffsetOfDictionaryKeyOffsets > (ulong)_header.OffsetOfHuffmanTree
                || (ulong)_header.OffsetOfHuffmanTree > fileSize)
            {
                throw new System.ArgumentException("Dictionary section offsets are inconsistent with the dictionary size.", nameof(data));
            }
            // The key mapping is checked separately because its position is not covered by the
            // ordering test above; each entry is a 4 byte integer.
            EnsureWithinData(
                (ulong)Offset + (ulong)_header.OffsetOfDictionaryKeyMapping,
                (ulong)_header.DictionaryKeysInMapping,
                sizeof(uint));

            var dictionaryTextsByteArray = CustomBitConverter.ToByteArray(
                ar, 
                Offset + (int)_header.OffsetOfTexts, 
                (int)(_header.OffsetOfDictionaryKeyOffsets - _header.OffsetOfTexts));

            var dictionaryKeyOffsetsByteArray = CustomBitConverter.ToByteArray(
                ar, 
                (int)(Offset + _header.OffsetOfDictionaryKeyOffsets), 
                (int)(_header.OffsetOfHuffmanTree - _header.OffsetOfDictionaryKeyOffsets));

            // The Huffman tree runs from its offset to the end of the file as 2 byte nodes; an odd
            // remainder byte is dropped, so a 101 byte tree gives 50 nodes.
            var numberOfHuffmanTreeNodes = (int)((_header.FileHeader.Size - _header.OffsetOfHuffmanTree) / sizeof(ushort));
            var huffmanData = new ushort[numberOfHuffmanTreeNodes];
            for (var i = 0; i < huffmanData.Length; i++)
            {
                // The tree is read with the platform BitConverter, so the IsLittleEndian flag has
                // no effect here and the host byte order applies.
                huffmanData[i] = System.BitConverter.ToUInt16(ar, Offset + (int)_header.OffsetOfHuffmanTree + i * sizeof(ushort));
            }

            var dicitonaryKeyMapping = new int[_header.DictionaryKeysInMapping];
            for (ulong i = 0; i < _header.DictionaryKeysInMapping; i++)
            {
                // Mapping entries are also read in host byte order, unlike the fields read through
                // CustomBitConverter.
                dicitonaryKeyMapping[i] = System.BitConverter.ToInt32(ar, Offset + (int)_header.OffsetOfDictionaryKeyMapping + (int)(i * sizeof(uint)));
            }

            _wlcpDictionary = new WlcpDictionary(
                _header.LanguageHeader.LanguageDisplayName,
                (int)_header.DictionaryKeysInMapping,
                dictionaryTextsByteArray,
                dicitonaryKeyMapping,
                dictionaryKeyOffsetsByteArray,
                _header.BitSizeOfDictionaryKeyOffsets,
                huffmanData,
                _header.NumberOfHuffmanLeaves
            );
        }

        /// <summary>
        /// The count is compared against the remaining bytes divided by the element size instead of
        /// multiplying count by size, so a large count cannot overflow the check.
        /// </summary>
        private void EnsureWithinData(ulong start, ulong count, ulong elementSize)
        {
            var available = (ulong)ar.Length;
            if (start > available || count > (available - start) / elementSize)
            {
                throw new System.ArgumentException("Dictionary data extends beyond the end of the buffer.");
            }
        }

        /// <summary>
        /// The general header record for this dictionary.
        /// </summary>
        public IGenericFileHeader GenericFileHeader => new GenericFileHeader(ar, Offset, IsLittleEndian);

        /// <summary>
        /// The display name for the language to which this dictionary applies.
        /// </summary>
        public string LanguageDisplayName => new string(_header.LanguageHeader.LanguageDisplayName).TrimEnd('\0');

        /// <summary>
        /// Numeric identifier of the language to which this dictionary applies.
        /// </summary>
        public int LanguageNumber => (int)_header.LanguageHeader.LanguageNumber;

        /// <summary>
        /// Quick indicator of whether this dictionary is the default language or not.
        /// </summary>
        public bool IsDefault => _header.IsDefaultLanguage > 0;

        /// <summary>
        /// Indexing operator to collect a translation from this dictionary based on the textId.
        /// </summary>
        /// <param name="key">The textId to locate in the dictionary.</param>
        /// <returns>The translation in the dictionary corresponding to the textId supplied.</returns>
        public string this[int key]
        {
            // The first lookup decodes every entry; a missing key returns null rather than
            // throwing.
            get => GetTranslationDictionaryMap().ContainsKey(key) ? GetTranslationDictionaryMap()[key] : null;
        }

        private Dictionary<int, string> GetTranslationDictionaryMap()
        {
            if (_dictionaryMap != null)
            {
                return _dictionaryMap;
            }

            string text = null;

            _dictionaryMap = new Dictionary<int, string>();
            // Entries are decoded once in index order and cached; a repeated key would make Add
            // throw and leave a partly filled map cached.
            for (var r = 0; r < _wlcpDictionary.Size(); r++)
            {
                _wlcpDictionary.Inflate(ref text, r);

                // Avoid using the indexing operator because it results in translations
                // not being correctly parsed.
                _dictionaryMap.Add(_wlcpDictionary.GetKeyByIndex(r), text);

                // The buffer is reset between entries so one entry's text does not carry into the
                // next call to Inflate.
                text = string.Empty;
            }

            return _dictionaryMap;
        }

        /// <summary>
        /// Data member to provide the number of translations in this dictionary.
        /// </summary>
        public int Count => GetTranslationDictionaryMap().Count;
    }
}
