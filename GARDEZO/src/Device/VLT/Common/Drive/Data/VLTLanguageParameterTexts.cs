/*
 * Maps integer language codes to display names.
 */
using System.Collections.Generic;


namespace GARDEZO.Device.VLT.Common.Drive.Data
{
    public static class VLTLanguageParameterTexts
    {
        /// <summary>
        /// The keys have gaps, so codes such as 8, 9 or 11 to 19 have no entry. The indexer throws
        /// KeyNotFoundException for them, so callers that need a fallback should use TryGetValue or
        /// ContainsKey.
        /// </summary>
        public static readonly Dictionary<int, string> Texts = new Dictionary<int, string>() 
        {
            { 0, "English" },
            { 1, "Deutsch" },
            { 2, "Francais" },
            { 3, "Dansk" },
            { 4, "Spanish" },
            { 5, "Italiano" },
            { 6, "Svenska" },
            { 7, "Nederlands" },
            { 10, "Chinese" },
            { 20, "Suomi" },
            { 22, "English US" },
            { 27, "Greek" },
            { 28, "Bras.port" },
            { 36, "Slovenian" },
            { 39, "Korean" },
            { 40, "Japanese" },
            { 41, "Turkish" },
            { 42, "Trad.Chinese" },
            { 43, "Bulgarian" },
            { 44, "Srpski" },
            { 45, "Romanian" },
            { 46, "Magyar" },
            { 47, "Czech" },
            { 48, "Polski" },
            { 49, "Russian" },
            { 50, "Thai" },
            { 51, "Bahasa Indonesia" },
            { 52, "Hrvatski" }
        };
    }
}
