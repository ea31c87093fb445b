using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Core.Transport.DDCP.Wizard;

namespace GARDEZO.Communication.DDCP.Wizard
{
    /// <summary>
    /// Implementation of the IWizardFile interface.
    /// </summary>
    public class WizardFile : DataPointerBase, IWizardFile
    {
        private IList<ITranslationDictionary> _dictionaries;

        /// <summary>
        /// Create a new instance of a wizard file.
        /// </summary>
        /// <param name="data">Byte array of the portion of the message containing the wizard file data.</param>
        /// <param name="offset">Position in the byte array where the wizard file data begins.</param>
        /// <param name="isLittleEndian">Endianness of the containing byte array.</param>
        public WizardFile(byte[] data = null, int offset = 0, bool isLittleEndian = true)
            : base(data, offset, isLittleEndian) { }


        /// <summary>
        /// The wizard header contains information about the wizard itself, including
        /// where to find the wizard content and dictionaries, and also the version of the
        /// wizard. Also provides access to the general header.
        /// </summary>
        public IWizardFileHeader Header => new WizardFileHeader(ar, Offset, IsLittleEndian);

        /// <summary>
        /// All the translation dictionaries in the wizard file, indexed by language.
        /// </summary>
        public IList<ITranslationDictionary> TranslationDictionaries
        {
            get
            {
                // The list is built once and cached, so later changes to the underlying array are
                // not seen.
                if (_dictionaries != null) return _dictionaries;

                _dictionaries = new List<ITranslationDictionary>();
                // The dictionary offset in the header is relative to the wizard file start, so
                // Offset is added to get a position in the array.
                var offset = Offset + Header.WizardDictionaryOffset;
                // Dictionaries are packed back to back until the end of the array, with no count
                // used; each one's header size steps to the next.
                while (offset < ar.Length)
                {
                    // The dictionary is added before its size is checked, so the last dictionary
                    // in the list may be one whose size does not fit the remaining data.
                    var dictionary = new TranslationDictionary(ar, offset, IsLittleEndian);
                    _dictionaries.Add(dictionary);
                    var size = dictionary.GenericFileHeader.Size;
                    // A zero size would loop forever and an oversize one would step past the
                    // array, so both end the walk.
                    if (size == 0 || size > (uint)(ar.Length - offset))
                    {
                        break;
                    }
                    offset += (int)size;
                }
                return _dictionaries;
            }
        }

        /// <summary>
        /// The dictionary for the default language. This is provided as as
        /// convenience because the default language is sometimes looked up
        /// outside the context of a drive, e.g. if a file is opened independently
        /// of GARDEZO first.
        /// </summary>
        public ITranslationDictionary DefaultTranslationDictionary
        {
            get
            {
                // The first dictionary flagged as default wins; null when none is flagged.
                foreach (var dictionary in TranslationDictionaries)
                {
                    if (dictionary.IsDefault)
                    {
                        return dictionary;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Locate a translation dictionary in this generic wizard file.
        /// </summary>
        /// <param name="languageNumber">The language of the translation dictionary to return.</param>
        /// <returns>The translation dictionary associated with the language supplied. Null if not found.</returns>
        public ITranslationDictionary GetTranslationDictionary(int languageNumber)
        {
            // The first dictionary with a matching language number is returned, so a duplicated
            // language hides later copies.
            foreach (var dictionary in TranslationDictionaries)
            {
                if (dictionary.LanguageNumber == languageNumber)
                {
                    return dictionary;
                }
            }
            return null;
        }
    }
}
