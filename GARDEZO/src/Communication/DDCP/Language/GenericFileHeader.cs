using System;

namespace GARDEZO.Communication.DDCP.Language
{
    /// <summary>
    /// Yleinen tiedosto tunniste rakenne. Kaikki tiedostojen rakenteet sisältävät
    /// tämän tiedoston alussa.
    /// </summary>
    internal struct GenericFileHeader
    {
        /// <summary>
        /// Tiedoston tyyppin tunniste.
        /// </summary>
        public FileType Type;
        /// <summary>
        /// Varaus tuleville muutoksille, 0 nykyään.
        /// </summary>
        public byte Reserved1;
        /// <summary>
        /// Varaus tuleville muutoksille, 0 nykyään
        /// </summary>
        public byte Reserved2;
        /// <summary>
        /// Varaus tuleville muutoksille, 0 nykyään
        /// </summary>
        public byte Reserved3;
        /// <summary>
        /// Koko tavuina koko tiedostolle mukaanlukien tämä tiedoston tunniste.
        /// </summary>
        public uint Size;
    }
}
