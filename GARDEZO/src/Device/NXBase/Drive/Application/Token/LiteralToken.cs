namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    internal class LiteralToken : TokenBase
    {
        /// <summary>
        /// The value of a numeric or character literal.
        /// </summary>
        public int Value { get; private set; }

        /// <summary>
        /// Gets the size of the value in bytes.
        /// </summary>
        /// <value>size in bytes</value>
        public int Size { get; private set; }

        public LiteralToken(int value, int size) : base(TokenType.LITERAL)
        {
            Value = value;
            Size = size;
        }
    }
}
