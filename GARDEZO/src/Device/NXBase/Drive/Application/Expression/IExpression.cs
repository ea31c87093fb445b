/*
 * An expression has a long value, its string form, an int size and a name.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Expression
{
    public interface IExpression
    {
        long   Value { get; }
        string ValueAsString { get; }
        int    Size { get; }
        string Name { get; }
    }
}
