/*
 * A parsed wizard file: its header and its per-language translation dictionaries, with a default
 * dictionary and a lookup by language number.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface IWizardFile
{
    IWizardFileHeader Header { get; }
    IList<ITranslationDictionary> TranslationDictionaries { get; }
    ITranslationDictionary DefaultTranslationDictionary { get; }
    ITranslationDictionary GetTranslationDictionary(int languageNumber);
}
