/*
 * Token carrying the single character read from a quoted character literal.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    internal class CharToken : TokenBase
    {
        public char Character { get; private set; }

        public CharToken(char character) : base(TokenType.CHAR)
        {
            Character = character;
        }
    }
}
