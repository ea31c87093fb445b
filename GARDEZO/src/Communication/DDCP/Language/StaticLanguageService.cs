/*
 * Supplies LanguageServiceBase with dictionary bytes read from resources embedded in the assembly
 * that defines WlcpDictionary. It picks German for language 1, Finnish for 20 and English for
 * every other number.
 */
using System.IO;
using System.Reflection;
using GARDEZO.Core.Common.Info;

namespace GARDEZO.Communication.DDCP.Language
{
    public class StaticLanguageService : LanguageServiceBase
    {
        private const string EnglishResourceName = "GARDEZO.Communication.DDCP.Language.dictionary_english.lng";
        private const string GermanResourceName = "GARDEZO.Communication.DDCP.Language.dictionary_german.lng";
        private const string FinnishResourceName = "GARDEZO.Communication.DDCP.Language.dictionary_finnish.lng";

        public StaticLanguageService(ILanguageNumberProvider languageNumberProvider) : base(languageNumberProvider)
        {
        }

        /// <summary>
        /// Relies on the default argument 0, which the switch maps to the English resource.
        /// </summary>
        internal byte[] GetDictionaryFromFile()
        {
            // Load dictionary with fixed ID = EN.
            return LoadDictionaryData();
        }

        protected override byte[] LoadDictionaryData(short languageNumber = 0)
        {
            byte[] data;
            // The whole resource is read into one array, whose length must match the size stored
            // in the file header or GetDictionary rejects it.
            using (var stream = GetEmbeddedDictionaryResource(languageNumber))
            {
                data = new byte[stream.Length];
                stream.Read(data, 0, data.Length);
            }

            return data;
        }

        private Stream GetEmbeddedDictionaryResource(short languageNumber)
        {
            var assembly = typeof (WlcpDictionary).GetTypeInfo().Assembly;
            string resourceName;

            switch (languageNumber)
            {
                case (short) Language.German:
                    resourceName = GermanResourceName;
                    break;
                case (short) Language.Finnish:
                    resourceName = FinnishResourceName;
                    break;
                // Any unlisted number, including 0 and -1, falls back to English.
                default:
                    resourceName = EnglishResourceName;
                    break;
            }

            return assembly.GetManifestResourceStream(resourceName);
        }
    }
}
