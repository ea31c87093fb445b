/*
 * Token carrying the text found between double quotes, without the quotes.
 */
namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    internal class StringToken : TokenBase
    {
        public string String { get; private set; }
        public StringToken(string str) : base(TokenType.STRING)
        {
            String = str;
        }
    }
}
