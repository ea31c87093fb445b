namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    /// <summary>
    /// Base class for tokens.
    /// </summary>
    public abstract class TokenBase
    {
        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>token type</value>
        public TokenType Type { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TokenBase" /> class.
        /// </summary>
        /// <param name="type">Type</param>
        protected TokenBase(TokenType type)
        {
            Type = type;
        }
    }
}
