/*
 * One selectable language: its number, its text and that text's length as a byte.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface ILanguageSelectionDescription
{
    byte LanguageNumber { get; }
    byte LengthOfText { get; }
    string LanguageText { get; }
}
