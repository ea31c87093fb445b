// Stand-in for a drive's language file tooling: writes texts in the binary dictionary layout GARDEZO's WlcpDictionary reads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Drive.Stub.Ddcp
{
    /// <summary>
    /// Writes a dictionary of type "Huffman with glyphs" (the only type WlcpDictionary reads) in its
    /// plainest form: a balanced code tree over the characters used, 24-bit text offsets, no substring
    /// entries and no glyphs. Layout: 162-byte header, key mapping (int32 per key), bit-packed texts,
    /// text offsets, code tree (uint16 per node) to the end of the file.
    /// </summary>
    public static class DictionaryWriter
    {
        private const int HeaderSize = 162;
        private const byte FileTypeDictionary = 1;
        private const byte DictionaryTypeHuffmanWithGlyphs = 3;
        private const byte OffsetBits = 24;

        public static byte[] Write(IDictionary<int, string> texts, string languageName, uint languageNumber, bool isDefault)
        {
            var keys = texts.Keys.OrderBy(k => k).ToList();
            var symbols = texts.Values.SelectMany(t => t).Distinct().OrderBy(c => c).ToList();
            if (symbols.Count == 0)
            {
                symbols.Add(' ');
            }

            // Leaves first, then two child entries per inner node; node 0 is the root.
            var leaves = symbols.Count;
            var inner = new List<ushort[]>();
            var codes = new Dictionary<char, List<bool>>();
            if (leaves == 1)
            {
                inner.Add(new ushort[] { 0, 0 });
                codes[symbols[0]] = new List<bool> { false };
            }
            else
            {
                Build(0, leaves, new List<bool>(), symbols, inner, codes);
            }

            var bits = new List<bool>();
            var offsets = new List<int>();
            foreach (var key in keys)
            {
                offsets.Add(bits.Count);
                foreach (var c in texts[key])
                {
                    bits.AddRange(codes[c]);
                }
            }
            offsets.Add(bits.Count);

            var textBytes = new byte[(bits.Count + 7) / 8];
            for (var i = 0; i < bits.Count; i++)
            {
                if (bits[i])
                {
                    textBytes[i / 8] |= (byte)(1 << (i % 8));
                }
            }

            var offsetBytes = new byte[offsets.Count * 3];
            for (var i = 0; i < offsets.Count; i++)
            {
                offsetBytes[i * 3] = (byte)offsets[i];
                offsetBytes[i * 3 + 1] = (byte)(offsets[i] >> 8);
                offsetBytes[i * 3 + 2] = (byte)(offsets[i] >> 16);
            }

            var mappingOffset = (HeaderSize + 3) & ~3;
            var textsOffset = mappingOffset + keys.Count * 4;
            var keyOffsetsOffset = textsOffset + textBytes.Length;
            var treeOffset = (keyOffsetsOffset + offsetBytes.Length + 1) & ~1;
            var size = treeOffset + (leaves + inner.Count * 2) * 2;

            var file = new byte[size];
            file[0] = FileTypeDictionary;
            BitConverter.GetBytes((uint)size).CopyTo(file, 4);
            Encoding.ASCII.GetBytes(languageName).CopyTo(file, 8);
            Encoding.Unicode.GetBytes(languageName.Length > 12 ? languageName.Substring(0, 12) : languageName).CopyTo(file, 32);
            BitConverter.GetBytes(languageNumber).CopyTo(file, 112);
            file[116] = 1;
            BitConverter.GetBytes((uint)keys.Count).CopyTo(file, 125);
            BitConverter.GetBytes((uint)mappingOffset).CopyTo(file, 129);
            BitConverter.GetBytes((uint)keyOffsetsOffset).CopyTo(file, 133);
            BitConverter.GetBytes((uint)textsOffset).CopyTo(file, 137);
            file[147] = (byte)(isDefault ? 1 : 0);
            file[148] = DictionaryTypeHuffmanWithGlyphs;
            file[149] = OffsetBits;
            BitConverter.GetBytes((uint)treeOffset).CopyTo(file, 150);
            BitConverter.GetBytes((ushort)leaves).CopyTo(file, 154);

            for (var i = 0; i < keys.Count; i++)
            {
                BitConverter.GetBytes(keys[i]).CopyTo(file, mappingOffset + i * 4);
            }
            textBytes.CopyTo(file, textsOffset);
            offsetBytes.CopyTo(file, keyOffsetsOffset);
            for (var i = 0; i < leaves; i++)
            {
                BitConverter.GetBytes((ushort)symbols[i]).CopyTo(file, treeOffset + i * 2);
            }
            for (var i = 0; i < inner.Count; i++)
            {
                BitConverter.GetBytes(inner[i][0]).CopyTo(file, treeOffset + (leaves + i * 2) * 2);
                BitConverter.GetBytes(inner[i][1]).CopyTo(file, treeOffset + (leaves + i * 2 + 1) * 2);
            }
            return file;
        }

        /// <summary>
        /// Splits the leaf range in halves; returns the entry a parent stores for this subtree: the leaf
        /// index for one leaf, else the number of leaves plus the inner node index.
        /// </summary>
        private static ushort Build(int low, int high, List<bool> path, List<char> symbols, List<ushort[]> inner, Dictionary<char, List<bool>> codes)
        {
            if (high - low == 1)
            {
                codes[symbols[low]] = new List<bool>(path);
                return (ushort)low;
            }

            var node = inner.Count;
            inner.Add(new ushort[2]);
            var middle = (low + high) / 2;
            inner[node][0] = Build(low, middle, new List<bool>(path) { false }, symbols, inner, codes);
            inner[node][1] = Build(middle, high, new List<bool>(path) { true }, symbols, inner, codes);
            return (ushort)(symbols.Count + node);
        }
    }
}
