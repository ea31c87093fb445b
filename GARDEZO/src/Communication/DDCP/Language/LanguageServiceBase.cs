/*
 * Resolves numeric text ids to strings from binary dictionaries that a subclass supplies through
 * LoadDictionaryData. GetDictionary checks each file's header, and LoadDictionary inflates every
 * entry into an id-to-string map. GetText builds the English map (number 0) once as a fallback. It
 * loads the map for the provider's system language on demand and reloads it whenever that language
 * changes.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Common.Info;
using GARDEZO.Core.Transport.DDCP.Language;

namespace GARDEZO.Communication.DDCP.Language
{
    public abstract class LanguageServiceBase : ILanguageService
    {
        protected enum Language
        {
            Id = -1,
            English = 0,
            German = 1,
            Finnish = 20
        }


        private readonly ILanguageNumberProvider _languageNumberProvider;

        private int _currentLanguage;

        private Dictionary<int, string> _basicDictionaryStrings;
        private Dictionary<int, string> _dictionaryStrings;

        protected abstract byte[] LoadDictionaryData(short languageNumber = 0);

        protected LanguageServiceBase(ILanguageNumberProvider languageNumberProvider)
        {
            _languageNumberProvider = languageNumberProvider;
        }

        private WlcpDictionary GetDictionary(short languageNumber)
        {
            var data = LoadDictionaryData(languageNumber);
            // Byte 0 gives the file type and bytes 4 to 7 the total file size, which BitConverter
            // reads in the system's byte order; that size must equal the loaded length exactly.
            var header = new GenericFileHeader()
            {
                Type = (FileType) data[0],
                Size = BitConverter.ToUInt32(data, 4)
            };

            if (data.Length != header.Size)
            {
                throw new Exception("Invalid file: expected " + header.Size + " bytes, got " +
                                      data.Length + " bytes.");
            }

            if (header.Type != FileType.FiletypeDictionary)
            {
                throw new Exception("Expected 'FILETYPE_DICTIONARY' (" + FileType.FiletypeDictionary + "), got " + header.Type);
            }

            return new WlcpDictionary(data, header, 0);
        }

        private Dictionary<int, string> LoadDictionary(short languageNumber)
        {
            var dictionary = GetDictionary(languageNumber);
            var str = (string) null;
            var dict = new Dictionary<int, string>();
            for (var i = 0; i < dictionary.Size(); i++)
            {
                // str is passed by ref and emptied after each entry; Add throws if two indices
                // share a key.
                dictionary.Inflate(ref str, i, 1024 * 1024 * 1);
                dict.Add(dictionary.GetKeyByIndex(i), str);
                str = string.Empty;
            }
            
            return dict;
        }

        public string GetText(int id, bool useBasic = false)
        {
            // Example: when the provider reports -1 and useBasic is false, GetText(42) returns
            // "42" and GetText(0) returns null, and no dictionary is loaded.
            if (!useBasic && _languageNumberProvider.GetSystemLanguage() == (short) Language.Id)
            {
                return id == 0 ? null : id.ToString();
            }

            if (_basicDictionaryStrings == null)
            {
                _basicDictionaryStrings = LoadDictionary(0); // Forced English
            }

            string result = null;

            if (!useBasic)
            {
                // The null check covers the first call, when _currentLanguage still holds 0 even
                // though nothing is loaded.
                if ((_dictionaryStrings == null ||
                     _currentLanguage != _languageNumberProvider.GetSystemLanguage()))
                {
                    var language = _languageNumberProvider.GetSystemLanguage();
                    _dictionaryStrings = LoadDictionary(language);
                    _currentLanguage = language;
                }

                result = _dictionaryStrings != null && _dictionaryStrings.ContainsKey(id) ? _dictionaryStrings[id] : null;
            }

            // An id missing from the current map, or any id when useBasic is set, is looked up in
            // English; an id missing from both yields null.
            if (result == null)
            {
                if (_basicDictionaryStrings == null || !_basicDictionaryStrings.ContainsKey(id))
                {
                    return null;
                }
                return _basicDictionaryStrings[id];
            }

            return result;
        }
    }
}
