/*
 * Tells whether a choice is visible; the array index defaults to 0.
 */
namespace GARDEZO.Core.Transport.DDCP.DataModel;

public interface IParameterChoices
{
    bool GetIsVisible(ushort choiceNumber, int arrayIndex = 0);
}
