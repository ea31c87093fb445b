/*
 * Carries text for the record writer. Value stays 0.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Expression
{
    public class StringExpression : IExpression
    {
        private readonly string _expression;

        public StringExpression(string expression)
        {
            _expression = expression;
        }

        public long Value { get; private set; }

        public string ValueAsString
            => _expression;
        /// <summary>
        /// The size is the character count plus one, matching the zero terminator that
        /// RecordDataStatement appends after the encoded text.
        /// </summary>
        public int Size => _expression.Length + 1;
        public string Name { get; private set; }
    }
}
