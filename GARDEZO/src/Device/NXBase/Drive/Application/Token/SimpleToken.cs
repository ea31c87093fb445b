/*
 * Token defined by its type alone, used for punctuation, operators and keywords.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    internal class SimpleToken : TokenBase
    {
        public SimpleToken(TokenType type) : base(type)
        {
        }
    }
}
