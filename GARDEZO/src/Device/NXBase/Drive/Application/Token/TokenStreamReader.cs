using System.Collections.Generic;
using System.IO;

namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    public class TokenStreamReader
    {
        /// <summary>
        /// Put-back characters are read first, last in first out, before any new character from the
        /// stream.
        /// </summary>
        private readonly Stack<char> _putBacks = new Stack<char>();

        public TokenStreamReader(StreamReader streamReader, string name)
        {
            _streamReader = streamReader;
            Name = name;
        }

        public string Name { get; private set; }

        private readonly StreamReader _streamReader;

        /// <summary>
        /// Extracts the next character from the stream.
        /// </summary>
        /// <param name="c">character</param>
        /// <returns>false, if no more character exists</returns>
        public bool Get(out char c)
        {
            if (_putBacks.Count > 0)
            {
                c = _putBacks.Pop();
                return true;
            }

            // Peek keeps the end check from reading; -1 marks end of stream.
            if (_streamReader.Peek() > -1)
            {
                c = (char) _streamReader.Read();
                return true;
            }

            // '\0' at end of input lets callers that ignore the result stop on a character that
            // matches nothing.
            c = '\0';
            return false;
        }

        /// <summary>
        /// Puts the character back into the stream.
        /// </summary>
        /// <param name="c">character</param>
        public void PutBack(char c)
        {
            _putBacks.Push(c);
        }
    }
}
