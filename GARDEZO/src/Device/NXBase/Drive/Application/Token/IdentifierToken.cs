/*
 * Token carrying a word that matched no reserved word, with any leading '#' dropped.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    internal class IdentifierToken : TokenBase
    {
        public string Str { get; private set; }
        public IdentifierToken(string str) : base(TokenType.IDENTIFIER)
        {
            Str = str;
        }
    }
}
