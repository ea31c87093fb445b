/*
 * A fixed numeric constant with an explicit byte size. ValueAsString is null, so the record writer
 * encodes it as a number.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Expression
{
    public class LiteralExpression : IExpression
    {
        public LiteralExpression(int n, int size)
        {
            // The constructor takes an int, so literals are limited to the 32-bit range even
            // though Value is a long.
            Value = n;
            Size = size;
        }

        public long Value { get; private set; }

        public string ValueAsString
            => null;

        public int Size { get; private set; }

        public string Name { get; private set; }
    }
}
