namespace GARDEZO.Communication.DDCP.Language
{
    /// <summary>
    /// Kielen tiedoston tunnistetiedot rakenne. Sisältää tiedon
    /// tiedostossa käytettyjen tekstien kielestä.
    /// </summary>
    internal struct LanguageHeader
    {
        /// <summary>
        /// ID rakenteen pituus
        /// </summary>
        public const int IdSize= 24;
        /// <summary>
        /// Kielen nimi, suoraan tiedostosta.
        /// </summary>
        public char[] LanguageName;
        /// <summary>
        /// Tämä näytetään käyttäjälle.
        /// </summary>
        public char[] LanguageDisplayName;        
        /// <summary>
        /// Locale id as a character array with no declared length. Like the other arrays here, it
        /// stays null in a default struct until assigned.
        /// </summary>
        public char[] CPlusPlusLocaleId;
        /// <summary>
        /// Numeric locale id, kept apart from the character-based one above.
        /// </summary>
        public uint WindowsLocaleId;
        /// <summary>
        /// Kielen uniikki id. tästä voi lukea kielen
        /// </summary>
        public uint UnicodeLanguageId;            
        /// <summary>
        /// Tässä on kielen tunniste coodattuna numeroina
        /// </summary>
        public uint LanguageNumber;
        /// <summary>
        /// Tiedostossa olevien sanakirjojen pääversionumero,
        /// esim.tässä 3., ja pienversion. eli V3.11:stä löytyy 3 ja 11.
        /// </summary>
        public byte VersionMajor;
        /// <summary>
        /// Minor part of the dictionary version. For V3.11, VersionMajor is 3 and this is 11.
        /// </summary>
        public byte VersionMinor;            
        /// <summary>
        /// Käännösversio.
        /// </summary>
        public byte TranslationVersion;
        /// <summary>
        /// Tuotteen nimi.
        /// VACP,VACV. QR,P,NX,HVX
        /// </summary>
        public char[] ProductName;           
        /// <summary>
        /// Tuotteen nimen stringin pituus
        /// </summary>
        public const int ProductNameSize = 6;
    }
}
