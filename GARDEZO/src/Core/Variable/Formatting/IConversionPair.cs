/*
 * A named int value with a flag that says whether it is shown.
 */
namespace GARDEZO.Core.Variable.Formatting
{
    public interface IConversionPair
    {
        string Name { get; }
        int Value { get; }
        bool IsVisible { get; }
    }
}
