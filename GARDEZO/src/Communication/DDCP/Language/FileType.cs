namespace GARDEZO.Communication.DDCP.Language
{
    /// <summary>
    /// File tyypin id.
    /// </summary>
    internal enum FileType : byte
    {
        /// <summary>
        /// Muodostumaton tiedoston tyyppi
        /// </summary>
        FiletypeNone = 0,
        /// <summary>
        /// Sanakirja (kielitiedosto)
        /// </summary>
        FiletypeDictionary,
        /// <summary>
        /// Hakemisto
        /// </summary>
        FiletypeDirectory,
        /// <summary>
        /// Muu data (Esim. drivecomposerin porttisetup.dlldata, app- ja partfilet )
        /// </summary>
        FiletypePudata,
        /// <summary>
        /// Piirikohtaisen sovelluksen parametridll
        /// </summary>
        FiletypeParamdll,
        /// <summary>
        /// Applet
        /// </summary>
        FiletypeApplet,
        /// <summary>
        /// Ringbufferi
        /// </summary>
        FiletypeRingbuffer,
        /// <summary>
        /// LZMA (Lempel-Ziv-Markov chain algorithm) pakattu piirikohtaisen sovelluksen parametridll
        /// </summary>
        FiletypeParamdllLzma=7,
        /// <summary>
        /// LAKL Alarm log -tiedosto
        /// </summary>
        FiletypeAlarmlog=8,
        /// <summary>
        /// CRC:nä toimiva 2 tavun checksum-arvo
        /// </summary>
        FiletypeCsiv=9,
        /// <summary>
        /// AK3 -tiedosto AK2
        /// </summary>
        FiletypeAk2File=10,
        /// <summary>
        /// Korreloitu histogrammi -tiedosto
        /// </summary>
        FiletypeCorrelatedHistogram=11,
        /// <summary>
        /// Sensoriton ohjaus -tiedosto
        /// </summary>
        FiletypeSensorless=12,
        /// <summary>
        /// Oliosuunnistelutiedosto
        /// </summary>
        FiletypeObjectConnect=13,
        /// <summary>
        /// Genibus, Toc-tiedosto.
        /// </summary>
        FiletypeGenibusClass10Toc=14,
        /// <summary>
        /// Ohjattu asetus.
        /// </summary>
        FiletypeWizard=15,

    };
}
