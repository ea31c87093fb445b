/*
 * Splits script text into tokens on demand, one at a time. Characters come from a
 * TokenStreamReader, whose PutBack lets each scanner read one character ahead and return it when
 * that character ends a token. GetNext skips whitespace and comments, then tries operators,
 * numbers, words, strings and character literals in that order, and stores the result as
 * CurrentToken. The constructor already reads the first token, so callers inspect CurrentToken and
 * call GetNext to advance.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils.Stream;
using GARDEZO.Core.Common.Logger;

namespace GARDEZO.Device.NXBase.Drive.Application.Token
{
    public class TokenStream
    {
        private readonly ILogger _logger;
        private TokenBase _current;
        private readonly TokenStreamReader _streamReader;

        /// <summary>
        /// Lookup uses the default case-sensitive comparer. 'INCLUDE' and 'include' therefore map
        /// to different types, and 'poolErase' matches while 'poolerase' becomes an identifier.
        /// Words arrive here with any leading '#' already dropped, so '#include' resolves to
        /// INCLUDE_PRE.
        /// </summary>
        private readonly Dictionary<string, TokenType> _resWords = new Dictionary<string, TokenType>()
        {
            {"INCLUDE", TokenType.INCLUDE},
            {"include", TokenType.INCLUDE_PRE},
            {"read", TokenType.READ},
            {"print", TokenType.PRINT},
            {"pause", TokenType.PAUSE},
            {"if", TokenType.IF},
            {"else", TokenType.ELSE},
            {"while", TokenType.WHILE},
            {"pool", TokenType.POOL_MSG},
            {"poolErase", TokenType.POOL_ERASE_MSG},
            {"dir", TokenType.DIR_MSG},
            {"file", TokenType.FILE_MSG},
            {"record", TokenType.RECORD_MSG},
            {"recordData", TokenType.RECORD_DATA_MSG},
            {"reset", TokenType.RESET_MSG},
            {"baudRate", TokenType.BAUD_MSG}
        };

        public TokenStream(TokenStreamReader streamReader, ILogger logger)
        {
            _logger = logger;
            _streamReader = streamReader;
            // Priming read, so CurrentToken holds the first token as soon as the stream is built.
            GetNext();
        }

        /// <summary>
        /// The current token.
        /// </summary>
        /// <value>token</value>
        public TokenBase CurrentToken
        {
            get { return _current; }
        }


        /// <summary>
        /// Tries the single character token either if a match is found.
        /// </summary>
        /// <param name="c">character to match</param>
        /// <returns>token or null</returns>
        private TokenBase TrySimpleToken(char c)
        {
            // Returns null for any character without a case here, which sends GetNext on to the
            // number, word and literal scanners.
            switch (c)
            {
                case ',':
                    return new SimpleToken(TokenType.COMMA);
                case '.':
                    return new SimpleToken(TokenType.DOT);
                case ';':
                    return new SimpleToken(TokenType.SEMICOLON);
                case '{':
                    return new SimpleToken(TokenType.LEFT_BRACE);
                case '}':
                    return new SimpleToken(TokenType.RIGHT_BRACE);
                case '(':
                    return new SimpleToken(TokenType.LEFT_PAREN);
                case ')':
                    return new SimpleToken(TokenType.RIGHT_PAREN);
                case '+':
                    return new SimpleToken(TokenType.PLUS);
                case '-':
                    return new SimpleToken(TokenType.MINUS);
                case '*':
                    return new SimpleToken(TokenType.TIMES);

                // Two-character operators read one extra character, and if it is not '=' they put
                // it back so the next token starts with it. '==' gives EQUAL and a lone '=' gives
                // ASSIGNMENT; at end of input the single-character form is returned.
                case '=':
                    if (_streamReader.Get(out c))
                    {
                        if (c == '=')
                        {
                            return new SimpleToken(TokenType.EQUAL);
                        }
                        _streamReader.PutBack(c);
                        return new SimpleToken(TokenType.ASSIGNMENT);
                    }
                    return new SimpleToken(TokenType.ASSIGNMENT);


                case '<':
                    if (_streamReader.Get(out c))
                    {
                        if (c == '=')
                        {
                            return new SimpleToken(TokenType.LESS_EQUAL);
                        }
                        _streamReader.PutBack(c);
                        return new SimpleToken(TokenType.LESS);
                    }
                    return new SimpleToken(TokenType.LESS);

                case '>':
                    if (_streamReader.Get(out c))
                    {
                        if (c == '=')
                        {
                            return new SimpleToken(TokenType.GREATER_EQUAL);
                        }
                        _streamReader.PutBack(c);
                        return new SimpleToken(TokenType.GREATER);
                    }
                    return new SimpleToken(TokenType.GREATER);

                // '!' is meaningful only as '!='; on its own it yields UNKNOWN.
                case '!':
                    if (_streamReader.Get(out c))
                    {
                        if (c == '=')
                        {
                            return new SimpleToken(TokenType.NOT_EQUAL);
                        }
                        _streamReader.PutBack(c);
                        return new SimpleToken(TokenType.UNKNOWN);
                    }
                    return new SimpleToken(TokenType.UNKNOWN);
            }

            return null;
        }

        /// <summary>
        /// Gets the literal either if a match is found.
        /// </summary>
        /// <param name="c">character to match</param>
        /// <returns>token or null</returns>
        private TokenBase GetLiteralToken(char c)
        {
            var size = 1;
            var isExplicitSize = false;
            var integer = 0;

            // hex?
            if (c == '0')
            {
                // A leading 0 switches to base-16 accumulation. An x or X after it is consumed,
                // and any other character is put back and read again as the first digit. Digits
                // after a leading 0 are therefore always read in base 16: 0x1F gives 1*16+15 = 31,
                // and 012 gives 1*16+2 = 18.
                char c1;
                _streamReader.Get(out c1);

                if (Char.ToLower(c1) != 'x')
                {
                    _streamReader.PutBack(c1);
                }
                _streamReader.Get(out c);

                while(true)
                {
                    var ch = Char.ToLower(c);
                    if ((ch >= '0') && (ch <= '9'))
                    {
                        integer *= 16;
                        integer += ch - '0';
                    }
                    else if ((ch >= 'a') && (ch <= 'f'))
                    {
                        integer *= 16;
                        integer += (ch - 'a') + 10;
                    }
                    else break;

                    if (!_streamReader.Get(out c))
                    {
                        break;
                    }
                }
            }
            else
            {
                // Decimal path: for "300" the value goes 3, then 3*10+0 = 30, then 300. The first
                // non-digit ends the loop and is then checked as a size suffix.
                integer = c - '0';
                _streamReader.Get(out c);
                while (Char.IsDigit(c))
                {
                    integer *= 10;
                    integer += c - '0';
                    _streamReader.Get(out c);
                }
            }

            // explicit type?
            switch (Char.ToUpper(c))
            {
                case 'L':
                    size = 4;
                    isExplicitSize = true;
                    break;

                case 'W':
                case 'I':
                    size = 2;
                    isExplicitSize = true;
                    break;

                default:
                    _streamReader.PutBack(c);
                    break;
            }

            // Without a suffix the size is the smallest that holds the value: 200 stays 1 byte,
            // 300 takes 2 and 70000 takes 4.
            if (!isExplicitSize)
            {
                if (integer > ushort.MaxValue)
                    size = 4;
                else if (integer > byte.MaxValue)
                    size = 2;
            }

            return new LiteralToken(integer, size);
        }


        /// <summary>
        /// Gets the string either if a match is found.
        /// </summary>
        /// <param name="c">character to match</param>
        /// <returns>token or null</returns>
        private TokenBase GetStringToken(char c)
        {
            // GetNext has already consumed the opening quote, so the parameter goes unused and
            // reading starts at the first character of the text.
            var str = string.Empty;

            _streamReader.Get(out c);

            // Collects characters up to the closing quote, which is consumed but not stored. There
            // is no escape handling, and without a closing quote the text runs to end of input.
            while (c != '"')
            {
                str += c;
                if (!_streamReader.Get(out c))
                {
                    break;
                }
            }

            return new StringToken(str);
        }

        /// <summary>
        /// Gets the character either if a match is found.
        /// </summary>
        /// <param name="c">character to match</param>
        /// <returns>token or null</returns>
        private TokenBase GetCharToken(char c)
        {
            // c is the opening apostrophe GetNext already read. The next character is taken as-is,
            // and the one after it must be an apostrophe, or null is returned.
            if (c != '\'')
            {
                return null;
            }

            char ch;
            _streamReader.Get(out ch);

            _streamReader.Get(out c);
            if (c != '\'')
            {
                return null;
            }

            return new CharToken(ch);
        }

        /// <summary>
        /// Resolve the word as keyword token or null.
        /// </summary>
        /// <param name="word">word</param>
        /// <returns>token or null</returns>
        private TokenBase ResWordToken(string word)
        {
            // Returns null for anything that is not a keyword, so the caller falls back to
            // IdentifierToken through ??.
            if (!_resWords.ContainsKey(word))
            {
                return null;
            }

            return new SimpleToken(_resWords[word]);
        }

        /// <summary>
        /// Gets the keyword or id token either if a match is found.
        /// </summary>
        /// <param name="c">character to match</param>
        /// <returns>token or null</returns>
        private TokenBase GetResWordOrIdToken(char c)
        {
            var str = string.Empty;
            
            // Dropping '#' lets directives resolve through the same keyword table: '#include'
            // looks up 'include'.
            if (c != '#')
            {
                str += c;
            }

            _streamReader.Get(out c);
            // Letters, digits and underscores continue the word; the first other character ends it
            // and is put back.
            while (Char.IsDigit(c) || Char.IsLetter(c) || c == '_')
            {
                str += c;
                _streamReader.Get(out c);
            }

            _streamReader.PutBack(c);

            return ResWordToken(str) ?? new IdentifierToken(str);
        }

        /// <summary>
        /// Skips the characters until specified string.
        /// </summary>
        /// <param name="until">until string</param>
        private void SkipCharsUntil(string until)
        {
            // Stops right after the terminator, which is consumed, or at end of input. The skipped
            // text is logged at debug level.
            var resultString = string.Empty;
            char c;
            while (_streamReader.Get(out c))
            {
                resultString += c;
                if (resultString.EndsWith(until))
                {
                    break;
                }
            }

            _logger.DebugWithFormat("Skipped: {0}", resultString);
        }

        /// <summary>
        /// Gets the next token.
        /// </summary>
        public void GetNext()
        {
            // Cleared first, so a path below that assigns nothing leaves CurrentToken null rather
            // than holding the previous token.
            _current = null;
            char c;
            do
            {
                // At end of input Get yields '\0'. That character is not whitespace and matches no
                // scanner, so it ends up as UNKNOWN; there is no separate end token.
                _streamReader.Get(out c);

                // Only '/' needs a second character, which decides between a line comment, a block
                // comment or neither.
                if (c != '/') continue;
                
                _streamReader.Get(out var c2);

                // skip single line comment
                if (c2 == '/')
                {
                    // After a comment, c is set to a space so the loop keeps skipping whitespace
                    // and any further comments. A '/' not followed by '/' or '*' leaves c as '/',
                    // which becomes UNKNOWN because TrySimpleToken has no case for it.
                    SkipCharsUntil("\n");
                    c = ' ';
                }

                // skip multiline comment
                else if (c2 == '*')
                {
                    SkipCharsUntil("*/");
                    c = ' ';
                }

            } while (char.IsWhiteSpace(c));

            _current = TrySimpleToken(c);

            if (_current != null)
            {
                return;
            }

            if (Char.IsDigit(c))
            {
                _current = GetLiteralToken(c);
                return;
            }

            if (Char.IsLetter(c) || c == '_' || c == '#')
            {
                _current = GetResWordOrIdToken(c);
                return;
            }

            if (c == '"')
            {
                _current = GetStringToken(c);
                return;
            }

            if (c == '\'')
            {
                _current = GetCharToken(c);

                // A valid character literal is returned as a one-byte LiteralToken whose value is
                // the character code, so 'A' gives 65. A malformed one leaves CurrentToken null,
                // since no other branch runs.
                if (_current is CharToken t)
                {
                    _current = new LiteralToken(t.Character, 1);
                    return;
                }
            }
            else
            {
                _current = new SimpleToken(TokenType.UNKNOWN);
            }
        }
    }
}
