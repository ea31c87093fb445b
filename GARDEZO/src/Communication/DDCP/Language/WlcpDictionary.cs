/*
 * Loads a language dictionary from a byte image and decodes its strings. The file constructor
 * parses the fixed-position header through CreateDictionaryFileHeader and bounds-checks and reads
 * the key mapping. It then copies the Huffman-compressed texts, the bit-packed entry offsets and
 * the Huffman tree, and it accepts only the Huffman-with-glyphs type. The second constructor takes
 * those parts ready-made. Inflate turns an entry index into text: GetOffsetPairFromIndex and
 * CountOffsetPair give the entry's start and end bit, and a tree walk emits characters, recursing
 * on private-use code points.
 */
using System; 
using System.IO;
using System.Linq;
using System.Text;

namespace GARDEZO.Communication.DDCP.Language {
public class WlcpDictionary {
    /// <summary>
    /// Why these are "hard-wired"? The program must know the type of a character.
    /// Newline or space? End of word! Numbers or letter? Aha!
    /// 
    /// You cannot ask the system do the comparisons. For example word_1 might be
    /// "He blindly hated all capitalized letters" the word_2 might be "However, he
    /// loved 20 of them". Both _1 and _2 start with an upper case H.
    /// Is _1 "greater" than _2? And if yes, how much?
    /// 
    /// Naturally the whole thing is part of AI and if the problem can be solved in the
    /// future, these hardcoded limits could be removed.
    /// 
    /// http://www.utf8-chartable.de/unicode-utf8-table.pl?utf8=dec&unicodeinhtml=hex
    /// </summary>
    private const ulong StartOfUnicodesForPrivateUse = 0xE000;
    /// <summary>
    /// Decoded symbols from U+E000 up to but not including U+F900 fall in the Unicode Private Use
    /// Area of the basic plane. They are never emitted as characters; Inflate treats each one as a
    /// reference to another entry and expands it in place.
    /// </summary>
    private const ulong EndOfUnicodesForPrivateUse = 0xF900;

    private char[] _mTexts;

    // Those are copied directly from the file.
    private readonly byte[] _compressedTexts;

    // Those too.
    private readonly uint[] _offsets;
    
    // Those too.
    private readonly byte[] _compressedOffsets;

    // This too is copied directly from the file.
    private readonly ushort _huffmanLeaves;

    // This too.
    private readonly ushort[] _huffmanTree;

    /// <summary>
    /// Number of keys in the mapping. It bounds GetKeyByIndex and is the base index for entries
    /// reached through private-use symbols, so those entries lie at or beyond this index.
    /// </summary>
    private readonly int _size;

    // The bit size of an offset.
    private readonly byte _offsetSize;

    /// <summary>
    /// Only the array constructor stores its dictGroup argument. Dump stops with an error unless
    /// this equals DictionarygroupStandard.
    /// </summary>
    private readonly DictionaryGroup _dictGroup;

    // file_header is used just with the dump
    private GenericFileHeader _genericFileHeader;
    /// <summary>
    /// The file constructor takes this from the parsed header, while the array constructor builds
    /// one with only LanguageNumber set to 1.
    /// </summary>
    private LanguageHeader _languageHeader;
    /// <summary>
    /// After the file constructor this is the same array object as
    /// _languageHeader.LanguageDisplayName, which Dump checks by reference.
    /// </summary>
    private readonly char[] _name;
    /// <summary>
    /// One 32-bit key per index, read from the key mapping section in machine byte order.
    /// </summary>
    private readonly int[] _mapping;
    /// <summary>
    /// The whole file image, kept so that Dump can re-read header fields and glyph data at fixed
    /// positions.
    /// </summary>
    private readonly byte[] _inputFile;
    private DictionaryFileHeader _dictionaryFileHeader;

    /// <param name="dictGroup">unused?</param>
    internal WlcpDictionary(byte[] input, GenericFileHeader file, DictionaryGroup dictGroup = DictionaryGroup.DictionarygroupStandard) {
        // Both values are kept for Dump, which reads the generic header's size, type and reserved
        // bytes and also the raw image.
        _genericFileHeader = file;
        _inputFile = input;

        // file_header holds information about the file itself. It is 8 bytes long.
        // Why would we need this? We have CRC. Yes, and it is available in the
        // /that/ machine where the newdict.dct was created. Reasonable, but here
        // we do not necessarily have a chance to see was the file compressed and
        // if yes, which compression algorithm is used. So we use this information.
        // Fileheader also tells the file's "fileSize".
        DictionaryFileHeader dictFileHeader = CreateDictionaryFileHeader(input, file);
        _dictionaryFileHeader = dictFileHeader; // Used with dump.

        byte[] tempArray = new byte[8];

        tempArray[0] = (byte) file.Type;
        tempArray[1] = file.Reserved1;
        tempArray[2] = file.Reserved2;
        tempArray[3] = file.Reserved3;
        Array.Copy(BitConverter.GetBytes(file.Size), 0, tempArray, 4, 4);

        // dict_file_header holds information which language this
        // dictionary was made for. atp more information is not needed
        // or how the "local names of the hotkeys" could be received :/
        _languageHeader  = dictFileHeader.LanguageHeader;
        _name = dictFileHeader.LanguageHeader.LanguageDisplayName;

        // dict_file_header also tells how many bytes are in the 
        // source language in the dictionarytable "dictionarykeysinmapping"
        _size = (int) dictFileHeader.DictionaryKeysInMapping;

        // The count is checked against the remaining bytes divided by 4, not multiplied by 4, so a
        // huge count cannot overflow the test. Example: a 1000-byte file with the mapping at 200
        // allows at most 200 keys, and 201 throws.
        if (dictFileHeader.OffsetOfDictionaryKeyMapping > input.Length ||
            dictFileHeader.DictionaryKeysInMapping > (input.Length - dictFileHeader.OffsetOfDictionaryKeyMapping) / 4) {
            throw new InvalidDataException("Dictionary key mapping lies outside the file.");
        }

        // Make array from input[dictFileHeader.offsetOfDictionaryKeyMapping] to end of file
        // "dictfileheader.offsetofdictionarykeymapping" tells
        // where are the starting bytes of a six-letter word.
        byte[] keyMapping = new byte[input.Length - dictFileHeader.OffsetOfDictionaryKeyMapping];
        Array.Copy(input, dictFileHeader.OffsetOfDictionaryKeyMapping, keyMapping, 0,
            input.Length - dictFileHeader.OffsetOfDictionaryKeyMapping);

        // _mapping is what binary seach uses.
        _mapping = new int[dictFileHeader.DictionaryKeysInMapping];
        int k;
        // Key k is read from OffsetOfDictionaryKeyMapping + 4k. The check above keeps every such
        // four-byte read inside the file.
        for (k = 0; k < dictFileHeader.DictionaryKeysInMapping; k++) {
            _mapping[k] = BitConverter.ToInt32(input, (int) (dictFileHeader.OffsetOfDictionaryKeyMapping + (k*4)));
        }

        // Only DictionarytypeHuffmanwithglyphs is decoded. Every other type, including unknown
        // values, throws NotImplementedException.
        switch (dictFileHeader.Type) {
            case DictionaryType.DictionarytypePlain:
                throw new NotImplementedException();

            case DictionaryType.DictionarytypeSubstringhuffman:
                throw new NotImplementedException();

            case DictionaryType.DictionarytypePlainwithglyphs:
                throw new NotImplementedException();

            case DictionaryType.DictionarytypeHuffmanwithglyphs:
                // Each section is copied from its header offset to the end of the file into an
                // array the size of the whole file, and positions past the copied part stay zero.
                // Example: a 1000-byte file with texts at 900 copies 100 bytes.
                _compressedTexts = new byte[input.Length];
                for (int i = 0; i < (input.Length); i++) {
                    if ((dictFileHeader.OffsetOfTexts + i) >= input.Length) {
                        break; // Premature end of file?
                    }
                    _compressedTexts[i] = input[dictFileHeader.OffsetOfTexts + i];
                }
                _compressedOffsets = new byte[input.Length];
                for (int i = 0; i < (input.Length); i++) {
                    if ((dictFileHeader.OffsetOfDictionaryKeyOffsets + i) >= input.Length)
                        break;
                    _compressedOffsets[i] = input[dictFileHeader.OffsetOfDictionaryKeyOffsets + i];
                }
                // Width in bits of each packed offset, as used by GetOffsetPairFromIndex.
                _offsetSize = dictFileHeader.BitSizeOfDictionaryKeyOffsets;
                // Tree entries are 16-bit values read pairwise, and the +1 test stops before an
                // entry that would run past the end. Example: a tree at 990 in a 1000-byte file
                // yields entries 0 to 4, since entry 5 would need bytes 1000 and 1001.
                _huffmanTree = new ushort[input.Length];
                for (int i = 0; i < (input.Length); i++) {
                    if ((dictFileHeader.OffsetOfHuffmanTree + (i*2) + 1) >= input.Length)
                        break;
                    ushort temp = BitConverter.ToUInt16(input, (int) dictFileHeader.OffsetOfHuffmanTree + (i*2));
                    _huffmanTree[i] = temp;
                }
                // Tree indices below this count are leaves holding symbols, and Inflate starts
                // each walk at this index.
                _huffmanLeaves = dictFileHeader.NumberOfHuffmanLeaves;
                break;
            // Those are glyph types, bit-options in type

            default:
                throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Builds a dictionary from parts that are already separated. It leaves the file image and both
    /// file headers unset, and only Dump reads those. mOffsets supplies the plain offset table that
    /// is read when offsetSize is 32.
    /// </summary>
    internal WlcpDictionary(char[] name, int size, byte[] texts, int[] mapping, byte[] offsets, byte offsetSize, 
        ushort[] huffmanTree, ushort huffmanLeaves,DictionaryGroup dictGroup = DictionaryGroup.DictionarygroupStandard, char[] mTexts = null, uint[] mOffsets = null) {
        _mapping = mapping;
        _huffmanTree = huffmanTree;
        _compressedOffsets = offsets;
        _huffmanLeaves = huffmanLeaves;
        _offsetSize = offsetSize;
        _dictGroup = dictGroup;
        _mTexts = mTexts;
        _offsets = mOffsets;
        _size = size;
        _name = name;
        _compressedTexts = texts;
        _languageHeader = new LanguageHeader { LanguageNumber = 1 };
    }

    /// <summary>
    /// Reads the header at fixed positions relative to offset. Text fields start at 8, and the
    /// locale and language numbers lie at 104 to 115. Then come the versions at 116 to 118, counts
    /// and section offsets at 125 to 140, the default-language, type and offset-width bytes at 147
    /// to 149, the tree offset at 150 and the leaf count at 154. Multi-byte numbers follow machine
    /// byte order, and input must hold offset + 156 bytes or a read throws.
    /// </summary>
    internal static DictionaryFileHeader CreateDictionaryFileHeader(byte[] input, GenericFileHeader file, int offset = 0) {
        var dictFileHeader = new DictionaryFileHeader();
        var fileHeader = file;
        dictFileHeader.FileHeader = fileHeader;
            
        // Text fields are decoded from fixed byte counts: 24 bytes each, and 6 for the product
        // name. Unused trailing zero bytes therefore become '\0' characters, which Dump trims.
        // LanguageDisplayName is UTF-16, so its 24 bytes give 12 characters.
        var languageHeader = new LanguageHeader {
            LanguageName = Encoding.UTF8.GetString(input, offset + 8, 24).ToCharArray(), // 8b -> 32b
            LanguageDisplayName = Encoding.Unicode.GetString(input, offset + 32, 24).ToCharArray(), // 32b -> 80b
            CPlusPlusLocaleId = Encoding.UTF8.GetString(input, offset + 80, 24).ToCharArray(), // 80b -> 104b
            WindowsLocaleId = BitConverter.ToUInt32(input, offset + 104), // 104b -> 108b
            UnicodeLanguageId = BitConverter.ToUInt32(input, offset + 108), // 108b -> 112b
            LanguageNumber = BitConverter.ToUInt32(input, offset + 112), // 112b -> 116b
            VersionMajor = input[offset + 116],
            VersionMinor = input[offset + 117],
            TranslationVersion = input[offset + 118],
            ProductName = Encoding.UTF8.GetString(input, offset + 119, 6).ToCharArray()
        };
        dictFileHeader.LanguageHeader = languageHeader;
        dictFileHeader.DictionaryKeysInMapping = BitConverter.ToUInt32(input, offset + 125);
        dictFileHeader.OffsetOfDictionaryKeyMapping = BitConverter.ToUInt32(input, offset + 129);
        dictFileHeader.OffsetOfDictionaryKeyOffsets = BitConverter.ToUInt32(input, offset + 133);
        dictFileHeader.OffsetOfTexts = BitConverter.ToUInt32(input, offset + 137);
        dictFileHeader.H0 = (sbyte) input[offset + 141];
        dictFileHeader.H1 = (sbyte) input[offset + 142];
        dictFileHeader.H2 = (sbyte) input[offset + 143];
        dictFileHeader.H3 = (sbyte) input[offset + 144];
        dictFileHeader.H4 = (sbyte) input[offset + 145];
        dictFileHeader.H5 = (sbyte) input[offset + 146];
        dictFileHeader.IsDefaultLanguage = input[offset + 147];
        // Only the lowest byte of this four-byte read is kept. On a little-endian machine that
        // byte is input[offset + 148], and the read overlaps the offset-width byte at 149.
        dictFileHeader.Type = (DictionaryType) (byte) BitConverter.ToInt32(input, offset + 148);
        dictFileHeader.BitSizeOfDictionaryKeyOffsets = input[offset + 149];
        dictFileHeader.OffsetOfHuffmanTree = BitConverter.ToUInt32(input, offset + 150);
        dictFileHeader.NumberOfHuffmanLeaves = BitConverter.ToUInt16(input, offset + 154);
            
        return dictFileHeader;
    }

    /// <summary>
    /// Writes a readable report of the header, the layout tests and the glyph table. Problems in
    /// the generic header are reported but do not stop the report. A failed consistency check or an
    /// unsupported type writes an ERROR line and returns early.
    /// </summary>
    public void Dump(StreamWriter outStream) {
        if (_genericFileHeader.Size == 0) {
            outStream.WriteLine("ERROR: FileHeader is MISSING");
        }
        if (_genericFileHeader.Type != FileType.FiletypeDictionary) {
            outStream.WriteLine("ERROR: The file is NOT-A-DICTIONARY");
        }
        outStream.WriteLine("=== D I C T I O N A R Y ===");
        outStream.WriteLine("Reserved bytes:" + _genericFileHeader.Reserved1 + "," + _genericFileHeader.Reserved2 + "," + _genericFileHeader.Reserved3);
        outStream.WriteLine("TEST: size divides with 4? " + (_genericFileHeader.Size % 4 == 0 ? "Yep!" : "Nope!"));

        // Copies the parsed header into the glyph variant and adds the 16-bit glyph count at 156
        // and the 32-bit glyph table position at 158, both read straight from the file.
        var dictFileHeader = new DictionaryWithGlyphFileHeader();
        dictFileHeader.FileHeader = _dictionaryFileHeader.FileHeader;
        dictFileHeader.LanguageHeader = _dictionaryFileHeader.LanguageHeader;
        dictFileHeader.DictionaryKeysInMapping = _dictionaryFileHeader.DictionaryKeysInMapping;
        dictFileHeader.OffsetOfDictionaryKeyMapping = _dictionaryFileHeader.OffsetOfDictionaryKeyMapping;
        dictFileHeader.OffsetOfDictionaryKeyOffsets = _dictionaryFileHeader.OffsetOfDictionaryKeyOffsets;
        dictFileHeader.OffsetOfTexts = _dictionaryFileHeader.OffsetOfTexts;
        dictFileHeader.H0 = _dictionaryFileHeader.H0;
        dictFileHeader.H1 = _dictionaryFileHeader.H1;
        dictFileHeader.H2 = _dictionaryFileHeader.H2;
        dictFileHeader.H3 = _dictionaryFileHeader.H3;
        dictFileHeader.H4 = _dictionaryFileHeader.H4;
        dictFileHeader.H5 = _dictionaryFileHeader.H5;
        dictFileHeader.IsDefaultLanguage = _dictionaryFileHeader.IsDefaultLanguage;
        dictFileHeader.Type = _dictionaryFileHeader.Type;
        dictFileHeader.BitSizeOfDictionaryKeyOffsets = _dictionaryFileHeader.BitSizeOfDictionaryKeyOffsets;
        dictFileHeader.OffsetOfHuffmanTree = _dictionaryFileHeader.OffsetOfHuffmanTree;
        dictFileHeader.NumberOfHuffmanLeaves = _dictionaryFileHeader.NumberOfHuffmanLeaves;
        dictFileHeader.NumberOfGlyphs = BitConverter.ToUInt16(_inputFile, 156);
        dictFileHeader.OffsetOfGlyphs = BitConverter.ToUInt32(_inputFile, 158);
        switch (dictFileHeader.Type) {
            case DictionaryType.DictionarytypeHuffmanwithglyphs:
                outStream.WriteLine("Huffman-encoded with glyphs.");
                break;
            case DictionaryType.DictionarytypeSubstringhuffman:
                outStream.WriteLine("Huffman-encoded without glyphs.");
                break;
            default:
                outStream.WriteLine("ERROR: This tool does not support dictionary files of type " + (int) dictFileHeader.Type);
                return;
        }
        if (!_languageHeader.Equals(dictFileHeader.LanguageHeader)) {
            outStream.WriteLine("ERROR: Programming bug with m_languageHeader!");
            return;
        }
        // Array != compares references, so this check passes only when _name is the very array
        // that the header holds, as the file constructor sets it.
        if (_name != _languageHeader.LanguageDisplayName) {
            outStream.WriteLine("ERROR: Programming bug with m_name!");
            return;
        }
        {
            // Find first \0
            var nameEnd = Array.IndexOf(_languageHeader.LanguageDisplayName, (char)0);
            // With no NUL character, the whole field counts as the name.
            if (nameEnd < 0) nameEnd = _languageHeader.LanguageDisplayName.Length;

            // Find the first non-\0 after it
            var garbageStart = Array.FindIndex(_languageHeader.LanguageDisplayName, nameEnd, x => x != '\0');

            // Prints the name up to the first NUL. Any non-NUL character after that NUL writes the
            // warning in place of the newline. Example: A, b, NUL, NUL prints "Ab", while A, b,
            // NUL, x also warns.
            outStream.Write("Name: ");
            outStream.Write(_name, 0, nameEnd);
            outStream.Write(garbageStart != -1 ? " WARNING: trailing space contains garbage" : "\n");
        }
        {
            // Find (first \0) or (first non-\0)
            var nameEnd = Array.IndexOf(_languageHeader.LanguageName, (char)0);
            if (nameEnd < 0) nameEnd = _languageHeader.LanguageName.Length;
            var garbageStart = Array.FindIndex(_languageHeader.LanguageName, nameEnd, x => x != '\0');

            outStream.Write("ASCII name:");
            outStream.Write(_languageHeader.LanguageName, 0, nameEnd);
            outStream.Write(garbageStart != -1 ? " WARNING: trailing space contains garbage" : "\n");
        }
        {
            // Find (first \0) or (first non-\0)
            var nameEnd = Array.IndexOf(_languageHeader.CPlusPlusLocaleId, (char)0);
            if (nameEnd < 0) nameEnd = _languageHeader.CPlusPlusLocaleId.Length;
            var garbageStart = Array.FindIndex(_languageHeader.CPlusPlusLocaleId, nameEnd, x => x != '\0');

            outStream.Write("C++ locale:");
            outStream.Write(_languageHeader.CPlusPlusLocaleId, 0, nameEnd);
            outStream.Write(garbageStart != -1 ? " WARNING: trailing space contains garbage" : "\n");
        }
        outStream.WriteLine("Cls ID:" + _languageHeader.WindowsLocaleId);
        outStream.WriteLine("Unicode ID:" + _languageHeader.UnicodeLanguageId);
        outStream.WriteLine("Language #:" + _languageHeader.LanguageNumber);
        outStream.WriteLine("Version:" + _languageHeader.VersionMajor + "." + _languageHeader.VersionMinor);
        outStream.WriteLine("Translation version:" + _languageHeader.TranslationVersion);
        {
            // ProductName holds at most 6 characters from its 6 bytes. Copying it into 7 slots and
            // writing Length - 1 always writes 6 slots, with '\0' in any slot the decode left
            // empty.
            char[] Product_Name = new char[7];
            Array.Copy(_languageHeader.ProductName, Product_Name, _languageHeader.ProductName.Length);
            outStream.Write("Product name:");
            outStream.WriteLine(Product_Name, 0, Product_Name.Length - 1);
        }
        if (_size != dictFileHeader.DictionaryKeysInMapping) {
            outStream.WriteLine("ERROR: Programming bug with m_size!");
            return;
        }
        outStream.WriteLine(_size + " string mappings.");
        outStream.WriteLine("h0:" + dictFileHeader.H0);
        outStream.WriteLine("h1:" + dictFileHeader.H1);
        outStream.WriteLine("h2:" + dictFileHeader.H2);
        outStream.WriteLine("h3:" + dictFileHeader.H3);
        outStream.WriteLine("h4:" + dictFileHeader.H4);
        outStream.WriteLine("h5:" + dictFileHeader.H5);
        outStream.WriteLine("isDefaultLanguage:" + dictFileHeader.IsDefaultLanguage);
        // Spot-checks the first element of each copied section against the file at that section's
        // header offset, and checks that the scalar settings match.
        if (_compressedTexts[0] != _inputFile[dictFileHeader.OffsetOfTexts] ||
            _compressedOffsets[0] != _inputFile[dictFileHeader.OffsetOfDictionaryKeyOffsets] ||
            _offsetSize != dictFileHeader.BitSizeOfDictionaryKeyOffsets ||
            _huffmanTree[0] != BitConverter.ToUInt16(_inputFile, (int) dictFileHeader.OffsetOfHuffmanTree) ||
            _huffmanLeaves != dictFileHeader.NumberOfHuffmanLeaves ||
            _mapping[0] != BitConverter.ToInt32(_inputFile, (int) dictFileHeader.OffsetOfDictionaryKeyMapping)) {
            outStream.WriteLine("ERROR: Programming bug with Huffman compression!");
            return;
        }
        outStream.WriteLine("TEST: Dictionary Key Mapping has alignment 4? " +
                            (dictFileHeader.OffsetOfDictionaryKeyMapping % 4 == 0 ? "Yep!" : "Nope!"));
        switch (dictFileHeader.Type) {
            case DictionaryType.DictionarytypeHuffmanwithglyphs:
                // With glyphs, the header grows by 6 bytes for the glyph count and glyph offset,
                // so the mapping should start within 4 bytes after position 162. Example: a
                // mapping at 164 gives 164 - 156 - 6 = 2, which passes.
                outStream.WriteLine("TEST: Dictionary Key Mapping is located right after file header? " +
                                    ((dictFileHeader.OffsetOfDictionaryKeyMapping - 156) - 6 < 4 ? "Yep!" : "Nope!"));
                break;
            case DictionaryType.DictionarytypeSubstringhuffman:
                // Without glyphs, the mapping should start within 4 bytes after the 156-byte
                // header.
                outStream.WriteLine("TEST: Dictionary Key Mapping is located right after file header? " +
                                    ((dictFileHeader.OffsetOfDictionaryKeyMapping - 156) < 4 ? "Yep!" : "Nope!"));
                break;
            default:
                outStream.WriteLine("ERROR: programming bug with dictFileHeader->offsetOfDictionaryKeyMapping");
                return;
        }
        // Each key takes 4 bytes, so texts placed directly after the mapping start at mapping + 4
        // × _size. Example: a mapping at 164 with 100 keys expects texts at 564.
        outStream.WriteLine("TEST: Texts are located right after Dictionary Key Mapping? " + (
            (dictFileHeader.OffsetOfTexts == dictFileHeader.OffsetOfDictionaryKeyMapping + 4 * _size) ? "Yep!" : "Nope!"));
        outStream.WriteLine("Offset Of Texts:" + dictFileHeader.OffsetOfTexts);
        outStream.WriteLine("TEST: Dictionary Key Offsets are located after Texts? " +
                            ((dictFileHeader.OffsetOfTexts < dictFileHeader.OffsetOfDictionaryKeyOffsets) ? "Yep!" : "Nope!"));
        outStream.WriteLine(_offsetSize + " bits per offset.");
        outStream.WriteLine("TEST: Huffman Tree has alignment 2? " + 
                            ((dictFileHeader.OffsetOfHuffmanTree % 2 == 0) ? "Yep!" : "Nope!"));
        outStream.WriteLine("TEST: Huffman Tree is located after Dictionary Key Offsets? " + 
                            ((dictFileHeader.OffsetOfDictionaryKeyOffsets < dictFileHeader.OffsetOfHuffmanTree) ? "Yep!" : "Nope!"));
        if (_dictGroup != DictionaryGroup.DictionarygroupStandard) {
            outStream.WriteLine("ERROR: Dictionary Group is not DICTIONARYGROUP_STANDARD! (whatever it means)");
            return;
        }
        if (dictFileHeader.Type == DictionaryType.DictionarytypeHuffmanwithglyphs) {
            outStream.WriteLine("There are " + dictFileHeader.NumberOfGlyphs + " glyphs.");
            outStream.WriteLine("TEST: Glyphs have alignment 4? " + (dictFileHeader.OffsetOfGlyphs % 4 == 0 ? "Yep!" : "Nope!"));
            outStream.WriteLine("TEST: Glyphs are located after Huffman Tree? " + 
                (dictFileHeader.OffsetOfHuffmanTree < dictFileHeader.OffsetOfGlyphs ? "Yep!" : "Nope!"));
            outStream.WriteLine("======= G L Y P H S =======");
            // The glyph table holds 8-byte entries, each a 32-bit character followed by the 32-bit
            // file position of its data.
            var nodes = new DictionaryGlyphNode[dictFileHeader.NumberOfGlyphs];
            for (int i = 0; i < dictFileHeader.NumberOfGlyphs; i++) {
                nodes[i] = new DictionaryGlyphNode
                {
                    character = BitConverter.ToUInt32(_inputFile, (int) dictFileHeader.OffsetOfGlyphs + i * 8),
                    bytesOffset = BitConverter.ToUInt32(_inputFile, (int) dictFileHeader.OffsetOfGlyphs + i * 8 + 4)
                };
            }
            {
                // Adds 8 bytes for each table entry plus each glyph's data length, giving the
                // total printed at the end.
                int bytesCounted = 0;
                for (int i = 0; i < dictFileHeader.NumberOfGlyphs; i++) {
                    outStream.Write((char) nodes[i].character);
                    outStream.WriteLine("' (" + nodes[i].character + ") ");
                    bytesCounted += 8;
                    // Two bytes must exist at the data position, because the length formula reads
                    // the first two.
                    if ((long) nodes[i].bytesOffset + 2 > _inputFile.Length) {
                        outStream.WriteLine("ERROR: Glyph data lies outside the file.");
                        return;
                    }
                    byte[] tempBuffer = new byte[_inputFile.Length - nodes[i].bytesOffset];
                    Array.Copy(_inputFile, (int) nodes[i].bytesOffset, tempBuffer, 0,
                        _inputFile.Length - nodes[i].bytesOffset);
                    // The data length is 3 bytes plus the second byte's value, which is doubled
                    // when the first byte is above 8. Example: bytes 10 and 4 give 3 + 2 × 4 = 11,
                    // and bytes 8 and 4 give 7.
                    int nBytes = 3 + (tempBuffer[0] > 8 ? 2 : 1)*tempBuffer[1];
                    outStream.Write(nBytes);
                    outStream.WriteLine(" bytes: ");
                    for (int j = 0; j < nBytes; j++) {
                        outStream.WriteLine(tempBuffer[j]);
                        if (j < nBytes - 1)
                            outStream.Write(", ");
                    }
                    outStream.WriteLine("");
                    bytesCounted += nBytes;
                }
                outStream.WriteLine("Glyphs take " + bytesCounted + " bytes.");
            }
        }
    }

    /// <summary>
    /// Mirrors one 8-byte glyph table entry as Dump reads it.
    /// </summary>
    private struct DictionaryGlyphNode {
        public UInt32 character;
        public UInt32 bytesOffset;
    }
        
    /// <summary>
    /// Returns in v1 and v2 the start and end bit positions of entry m in the compressed texts,
    /// where the end is the next entry's start. With a width of 32 both come from the plain
    /// _offsets table. Otherwise they are consecutive packed fields, masked to the width. Example:
    /// width 20 and m = 3 read fields at bits 60 and 80, each masked with 0xFFFFF.
    /// </summary>
    private void GetOffsetPairFromIndex(int m, ref uint v1, ref uint v2) {
        if (_offsetSize == 32) {
            v1 = _offsets[m];
            v2 = _offsets[m + 1];
        } else {
            v1 = (uint) ((CountOffsetPair(_offsetSize*m) & ((1 << _offsetSize) - 1)));
            v2 = (uint) ((CountOffsetPair(_offsetSize*(m + 1))) & ((1 << _offsetSize) - 1));
        }
    }

    /// <summary>
    /// Reads a 32-bit little-endian window of the packed bytes and shifts it so that bit position
    /// bits lands at bit 0. Bytes past the array end count as zero, but the first byte must exist.
    /// For bit offsets above 1, a fifth byte refills the top bits that the shift emptied. Example:
    /// bits = 60 reads bytes 7 to 10, shifts right by 4 and ORs in byte 11 shifted left by 28.
    /// </summary>
    private uint CountOffsetPair(int bits) {
        int inTByteOffset = (bits)/8;
        int bitOffset = bits & 7;

        byte[] b = _compressedOffsets;
        uint v = (uint) ((b[inTByteOffset]) +
                         ((inTByteOffset + 1 < b.Length) ? b[inTByteOffset + 1] << 8 : 0) +
                         ((inTByteOffset + 2 < b.Length) ? b[inTByteOffset + 2] << 16 : 0) +
                         ((inTByteOffset + 3 < b.Length) ? b[inTByteOffset + 3] << 24 : 0));
        v >>= bitOffset;
        if (bitOffset > 1) {
            v |= (uint) ((inTByteOffset + 4 < b.Length) ? b[inTByteOffset + 4] << (32 - bitOffset) : 0);
        }
        return v;
    }

    public int Size() {
        return _size;
    }

    /// <summary>
    /// Returns -1 for an index at or past _size. A negative index throws from the array access.
    /// </summary>
    public int GetKeyByIndex(int index) {
        if (index < _size)
            return _mapping[index];
        return -1;
    }

    /// <summary>
    /// Appends the characters of entry index to text and returns how many it appended, including
    /// those from nested expansions. A null text starts as empty. limit caps that count and is
    /// checked before each symbol, so decoding can stop partway through an entry. Bits are consumed
    /// from the lowest bit of each byte upward.
    /// </summary>
    public int Inflate(ref string text, int index, int limit = 1 << 20) {
        if (text == null)
            text = string.Empty;
        int ctr = 0;
        uint offset1 = 0;
        uint offset2 = 0;

        GetOffsetPairFromIndex(index, ref offset1, ref offset2);
        uint sourceOffset = offset1/8;
        int i = 1;
        // Loads the byte that holds the entry's first bit, shifted so that bit sits at position 0.
        // Example: offset1 = 13 reads byte 1 shifted right by 5.
        byte pack = Convert.ToByte(_compressedTexts[sourceOffset] >> (int) (offset1 & 7));

        while (offset1 < offset2 && ctr < limit) {
            int j = _huffmanLeaves;


            do {
                // Node j at or above _huffmanLeaves keeps its children at slot _huffmanLeaves +
                // 2(j - _huffmanLeaves) and the next slot, and a 0 bit picks the first. Example:
                // with 50 leaves, node 52 reads slots 54 and 55. A child below _huffmanLeaves ends
                // the walk.
                int bitIndex = _huffmanLeaves + (2*(j - _huffmanLeaves));
                if (Convert.ToBoolean(pack & 1))
                    j = _huffmanTree[bitIndex + 1];
                else
                    j = _huffmanTree[bitIndex];
                pack /= 2;

                offset1++;
                // On crossing a byte boundary the next byte is loaded, and i counts the bytes
                // after the first one.
                if ((offset1 & 7) == 0) {
                    pack = _compressedTexts[sourceOffset + i];
                    i++;
                }
            } while (j >= _huffmanLeaves);

            // A leaf's symbol is stored at slot j of the same array.
            ushort b = _huffmanTree[j];

            // A private-use symbol expands into entry b - 0xE000 + _size, using the remaining
            // budget. Example: b = 0xE002 with _size = 100 inserts entry 102.
            if (b >= StartOfUnicodesForPrivateUse && b < EndOfUnicodesForPrivateUse) {
                int added = Inflate(ref text, b - (int) StartOfUnicodesForPrivateUse + _size, limit - ctr);
                ctr += added;
            } else {
                text += (char) b;
                ctr++;
            }
        }

        return ctr;
    }
}}
