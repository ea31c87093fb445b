/*
 * Holds one extra text string, as used in the index text lists of parameters.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IAdditionalText
{
    string Text { get; }
}
