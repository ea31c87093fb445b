using System;
using System.ComponentModel.Design.Serialization;

namespace GARDEZO.Communication.DDCP.Language
{
    /// <summary>
    /// Tiedoston tunniste rakenne. Sisätää yleisen tiedoston
    /// tunnisteen sekä klen tiedostoon liittyvät lisätiedot.
    /// </summary>
    internal struct DictionaryWithGlyphFileHeader
    {
        /// <summary>
        /// Yleinen tiedosto tunniste
        /// </summary>
        public GenericFileHeader FileHeader;  
        /// <summary>
        /// Kielen tiedosto tunniste
        /// </summary>
        public LanguageHeader LanguageHeader;                          
        /// <summary>
        /// Lasketaan vain ne tavut, jotka sisältävät viitteen
        /// sanakirjan sisältöön
        /// </summary>
        public uint DictionaryKeysInMapping;  
        /// <summary>
        /// Missä {sanakirjan alkutavunumero+tekstiviitteen alkuosoite}
        /// sisältävä taulukko alkaa.
        /// </summary>
        public uint OffsetOfDictionaryKeyMapping;
        /// <summary>
        /// Ja tästä alkavat tekstiviitteet ko. sanakirjan jokaiselle
        /// avain tavulle, jossa vakio specialDictionaryValues merkitsee
        /// erityistä tekstiä, kuten esim. ei tekstiä.
        /// </summary>
        public uint OffsetOfDictionaryKeyOffsets;
        /// <summary>
        /// tästä alkaa tietue kuvien viittauksia.
        /// </summary>
        public uint OffsetOfTexts; 
        /// <summary>
        /// sisältää merkkijonon siitä miten kieli saadaan
        /// rakennettua perustavuista.
        /// </summary>
        public sbyte H0;
        /// <summary>
        /// Sisältää tuloksen kun H0+H2... merkkejä on käsitelty.
        /// </summary>
        public sbyte H1;               
        /// <summary>
        /// H2 to H5 continue the H0/H1 series as single signed bytes. The summaries on H0 and H1
        /// say H1 holds the result once H0 and H2 onwards are processed.
        /// </summary>
        public sbyte H2;
        public sbyte H3;
        public sbyte H4;
        public sbyte H5;
        /// <summary>
        /// onko tämä oletuskieli eli Eng_StdFonts.dcp;
        /// </summary>
        public byte IsDefaultLanguage;
        /// <summary>
        /// Sanakirjan tyyppi
        /// </summary>
        public DictionaryType Type;      
        /// <summary>
        /// jos suora tavutus niin 8 bittiä, muuten se on Huffman.
        /// </summary>
        public byte BitSizeOfDictionaryKeyOffsets;   
        /// <summary>
        /// Korrektisanakirjojen dictionarybinary on binäärinä Huffmanin puu
        /// </summary>
        public uint OffsetOfHuffmanTree;
        /// <summary>
        /// Huffman puun arvoina olevien avainten pituus
        /// </summary>
        public ushort NumberOfHuffmanLeaves;        
        /// <summary>
        /// Glyfien lukumäärä
        /// </summary>
        public ushort NumberOfGlyphs;
        /// <summary>
        /// Siirto Glyfiin alkuun päin tiedoston 0 kohtaa;
        /// </summary>
        public uint OffsetOfGlyphs;
    }
}
