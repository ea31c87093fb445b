/*
 * Turns a numeric text id into a string, optionally from the basic text set.
 */
namespace GARDEZO.Core.Transport.DDCP.Language;

public interface ILanguageService
{
    string GetText(int id, bool useBasic = false);
}
