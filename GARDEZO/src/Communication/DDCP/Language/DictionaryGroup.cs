namespace GARDEZO.Communication.DDCP.Language
{
    /// <summary>
    /// Tällä AKN-koodilla seurataan ohjelmalla laskettavia tekstien
    /// ryhmittelyjä. Standarddilla on nyt arvo 0, ja NUM_DICTIONARYGROUPS
    /// määrittää, kuinka paljon ryhmiä on vaikuttavana. Jatkossa
    /// aiotaan ilmeisesti lisätä sanakirjoihin myös uusia ryhmiä.
    /// Nyt massamuistin avain koostuu kielen tiedoston nimestä ex.
    /// "001\Arrows_En_PC104.dccp", jossa siis "001" on kielen numero ja
    /// sen perässä on vakio jolla erotellaan eri fonttikoko eri kielillä.
    /// Tämä on kuitenkin tarkoitus vaihtaa siten että sen sijaan että
    /// arvo olisi merkkijonomuotoinen arvo, se onkin nyt ns. enumerointi
    /// </summary>
    internal enum DictionaryGroup : byte
    {
        /// <summary>
        /// The only group so far and the default value of the enum, since it is zero.
        /// </summary>
        DictionarygroupStandard = 0,
        /// <summary>
        /// This is a count, not a group. It sits after the last real group, so its value equals the
        /// number of groups, 1 now. New groups must be inserted above it, or the count goes wrong.
        /// </summary>
        NumDictionarygroups
    }
}
