/*
 * One language's text table, read by integer key, with its header, language number and default
 * flag.
 */
namespace GARDEZO.Core.Transport.DDCP.Wizard;

public interface ITranslationDictionary
{
    IGenericFileHeader GenericFileHeader { get; }
    string LanguageDisplayName { get; }
    int LanguageNumber { get; }
    bool IsDefault { get; }
    int Count { get; }
    string this[int key] { get; }
}
