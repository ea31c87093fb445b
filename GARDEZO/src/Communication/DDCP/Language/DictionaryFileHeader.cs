/*
 * Header record of a dictionary file. It holds the generic and language headers, the key count,
 * and offsets to the key mapping, key offsets, texts and Huffman tree. It also holds the Huffman
 * leaf count, the dictionary type, the key-offset bit size and a default-language byte.
 */
namespace GARDEZO.Communication.DDCP.Language
{
    internal struct DictionaryFileHeader
    {
        public GenericFileHeader FileHeader;
        public LanguageHeader LanguageHeader;
        public uint DictionaryKeysInMapping;
        public uint OffsetOfDictionaryKeyMapping;
        public uint OffsetOfDictionaryKeyOffsets;
        public uint OffsetOfTexts;
        public sbyte H0;
        public sbyte H1;
        public sbyte H2;
        public sbyte H3;
        public sbyte H4;
        public sbyte H5;
        public byte IsDefaultLanguage;
        public DictionaryType Type;
        public byte BitSizeOfDictionaryKeyOffsets;
        public uint OffsetOfHuffmanTree;
        public ushort NumberOfHuffmanLeaves;
    }
}
