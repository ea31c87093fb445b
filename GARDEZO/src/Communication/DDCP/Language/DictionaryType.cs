namespace GARDEZO.Communication.DDCP.Language
{
    /// <summary>
    /// Sanakirjan tyyppi.
    /// </summary>
    internal enum DictionaryType : byte
    {
        /// <summary>
        /// Suora tavujako
        /// </summary>
        DictionarytypePlain = 0,
        /// <summary>
        /// Huffman-algoritmilla pakattu tavujako
        /// </summary>
        DictionarytypeSubstringhuffman,
        /// <summary>
        /// Suora tavujako + glyfit
        /// </summary>
        DictionarytypePlainwithglyphs,
        /// <summary>
        /// Huffman-algoritmilla pakattu tavujako + glyfit
        /// </summary>
        DictionarytypeHuffmanwithglyphs
    }
}
