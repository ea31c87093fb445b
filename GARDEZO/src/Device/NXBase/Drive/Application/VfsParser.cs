/*
 * Turns a drive resource script into statement objects. Parse reads the text line by line as
 * Windows-1252 and strips comments and blanks outside quotes. Block-comment lines are dropped,
 * lines ending in ';' that contain '=' update the variable table, #include lines parse the named
 * archive entry recursively, and all other lines go to CreateStatement, which may pull further
 * lines until a brace block closes. Arguments are split on commas and turned into string,
 * character or evaluated expressions, and the lower-cased name picks the command class. The
 * variable table, statement list and block-comment flag live on the instance and are shared by
 * includes and repeated Parse calls.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using GARDEZO.Common.Utils.Stream;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Drive.Application;
using GARDEZO.Device.NXBase.Drive.Application.Expression;
using GARDEZO.Device.NXBase.Drive.Application.Statement;
using GARDEZO.Device.NXBase.Drive.Application.Statement.Base;
using GARDEZO.Device.NXBase.Drive.Application.Token;

namespace GARDEZO.Device.NXBase.Drive.Application
{
    /// <summary>
    /// VFS parser. Reads the drive resources from a file and converts them to valid VFS structs.
    /// </summary>
    public class VfsParser : IVfsParser
    {
        /// <summary>
        /// Values are stored by variable name as assignment lines are read. A variable is therefore
        /// available to every line after its assignment, including lines in later includes.
        /// </summary>
        private readonly Dictionary<string, long> _variableDictionary = new Dictionary<string, long>();
        /// <summary>
        /// This list is never cleared. Parse returns this same list, and recursive include calls
        /// append to it in place, so their statements sit where the include appeared.
        /// </summary>
        private readonly IList<IVfsStatement> _statements = new List<IVfsStatement>();

        /// <summary>
        /// Used to read the script, to turn lines back into bytes for the token reader, and as the
        /// encoding passed to every statement.
        /// </summary>
        private static readonly Encoding Win1252Encoder = CodePagesEncodingProvider.Instance.GetEncoding("windows-1252");
        private const string LineCommentStart = "//";
        private const string LongCommentStart = "/*";
        private const string LongCommentEnd = "*/";
        private const string SemiColon = ";";
        /// <summary>
        /// The include check is case-insensitive, but only these two exact spellings are cut from
        /// the line when the file name is extracted.
        /// </summary>
        private const string Include1 = "#include";
        private const string Include2 = "#INCLUDE";
        private const string BaudRate = "baudrate";

        private bool _inCommentField;

        private readonly ILogger _logger;

        public VfsParser(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Parses the specified file provider.
        /// </summary>
        /// <param name="fileProvider">file provider</param>
        /// <param name="stream">stream</param>
        /// <returns>VFS statements</returns>
        public IList<IVfsStatement> Parse(IVfsFileProvider fileProvider, Stream stream)
        {
            using (var streamReader = new PeekableStreamReader(new StreamReader(stream, Win1252Encoder)))
            {
                // PeekLine tests for more input without consuming it, and ReadLine then takes the
                // same line.
                while (streamReader.PeekLine() != null)
                {
                    var line = streamReader.ReadLine();
                    var logLine = line;

                    line = RemoveCommentsAndWhiteSpace(line);

                    if (line.Length == 0)
                    {
                        _logger.DebugWithFormat("Skipping: {0}", logLine);
                        continue;
                    }

                    if (_inCommentField)
                    {
                        _logger.DebugWithFormat("Skipping: {0}", logLine);
                        if (line.Contains(LongCommentEnd))
                        {
                            _inCommentField = false;
                        }
                    }
                    else
                    {
                        if (line.Contains(LongCommentStart))
                        {
                            _logger.DebugWithFormat("Skipping: {0}", logLine);
                            _inCommentField = true;
                        }
                        else
                        {
                            // Single-line forms: 'count=5;' is an assignment, while 'reset;' or
                            // 'baudRate9600;' is a complete statement.
                            if (line.EndsWith(SemiColon))
                            {
                                if (line.Contains("="))
                                {
                                    ParseVariableOperation(line);
                                }
                                else
                                {
                                    _statements.Add(CreateStatement(line, streamReader));
                                }
                            }
                            else
                            {
                                // A line without ';' is either an include or the first line of a
                                // brace block such as 'dir{'.
                                if (line.ToLower().StartsWith(Include1))
                                {
                                    // The file name is what remains after removing the directive
                                    // and all double quotes. Spaces inside the quotes survived
                                    // RemoveWhiteSpace, so '#include "a b.vfs"' gives 'a b.vfs'.
                                    var fileName = line.Replace(Include1, "")
                                                       .Replace(Include2, "")
                                                       .Replace("\"", "");

                                    _logger.DebugWithFormat("Including file: {0}", fileName);
                                    var included = fileProvider.GetEntry(fileName);

                                    // The return value is not needed, because the recursive call
                                    // appends to the shared list.
                                    Parse(fileProvider, new MemoryStream(included));
                                }
                                else
                                {
                                    _statements.Add(CreateStatement(line, streamReader));
                                }
                            }
                        }
                    }
                }
            }

            // May contain null entries for statements that CreateStatement did not recognise.
            return _statements;
        }

        /// <summary>
        /// Removes whitespaces.
        /// </summary>
        /// <param name="line">line</param>
        /// <returns>line with removed whitespaces</returns>
        private string RemoveWhiteSpace(string line)
        {
            if (!(line.Contains(" ") || line.Contains("\t")))
            {
                return line;
            }

            // The quote and apostrophe counts track whether the scan is inside a literal. A quote
            // counts only outside apostrophes and vice versa, and an odd count means inside, so
            // 'name = "a b"' becomes 'name="a b"'.
            int quotesCount = 0;
            int apostrophesCount = 0;
            var buffer = new StringBuilder();

            for (int i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (c == '"')
                {
                    if (apostrophesCount == 0 || apostrophesCount % 2 == 0)
                    {
                        quotesCount++;
                    }
                }
                if (c == '\'')
                {
                    if (quotesCount == 0 || quotesCount % 2 == 0)
                    {
                        apostrophesCount++;
                    }
                }

                // Because && binds tighter than ||, a character is kept if it is not a blank or if
                // a quote or apostrophe literal is open.
                if ((c != ' ') && (c != '\t') || 
                    (quotesCount != 0 && quotesCount % 2 != 0) || 
                    (apostrophesCount != 0 && apostrophesCount % 2 != 0))
                {
                    buffer.Append(c);
                }
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Removes the single line comments.
        /// </summary>
        /// <param name="line">line</param>
        /// <returns>line without comments</returns>
        private string RemoveSingleLineComments(string line)
        {
            if (line.Contains(LongCommentStart) && line.Contains(LongCommentEnd))
            {
                var txtBeforeComment = line.Substring(0, line.IndexOf(LongCommentStart, StringComparison.Ordinal));

                var endOfCommentIndex = line.IndexOf(LongCommentEnd, StringComparison.Ordinal) + LongCommentEnd.Length;
                var txtAfterComment = line.Substring(endOfCommentIndex, line.Length - endOfCommentIndex);

                line = txtBeforeComment + txtAfterComment;
            }

            if (line.Contains(LineCommentStart))
            {
                line = line.Substring(0, line.IndexOf(LineCommentStart, StringComparison.Ordinal));
            }

            return line;
        }

        /// <summary>
        /// Removes the comments and whitespaces.
        /// </summary>
        /// <param name="line">line</param>
        /// <returns>line without comments and whitespace</returns>
        internal string RemoveCommentsAndWhiteSpace(string line)
        {
            // Comments are removed first so that quotes or apostrophes in comment text, as in '//
            // don't', cannot upset the literal tracking in RemoveWhiteSpace.
            var noCommentsLine = RemoveSingleLineComments(line);

            return RemoveWhiteSpace(noCommentsLine);
        }

        /// <summary>
        /// Gets the token stream reader.
        /// </summary>
        /// <param name="line">line</param>
        /// <returns>token stream reader</returns>
        private TokenStreamReader GetTokenStreamReader(string line)
        {
            return new TokenStreamReader(new StreamReader(new MemoryStream(Win1252Encoder.GetBytes(line))), line);
        }

        /// <summary>
        /// Parses the variable operation.
        /// </summary>
        /// <param name="line">line</param>
        private void ParseVariableOperation(string line)
        {
            // For 'a=b+1' the first expression supplies the target name. GetNext then advances one
            // token, and the second expression supplies the value.
            var tokenStream = new TokenStream(GetTokenStreamReader(line), _logger);

            var expression =
                ExpressionFactory.Create(tokenStream, _variableDictionary);

            tokenStream.GetNext();

            var subExpression =
                ExpressionFactory.Create(tokenStream, _variableDictionary);

            // The right side is evaluated now and stored as a number, overwriting any earlier
            // value of the same variable.
            _variableDictionary[expression.Name] = subExpression.Value;

            var value = expression.Value;
            _logger.DebugWithFormat("Operation: {0} output: {1}", line, value);
        }

        /// <summary>
        /// Gets the value of the variable.
        /// </summary>
        /// <param name="input">input</param>
        /// <returns>value</returns>
        private IExpression GetVariableValue(string input)
        {
            // Each unquoted argument, such as 'base+2', is parsed against the current variable
            // table. The expression itself is returned, and its Value is read here only for
            // logging.
            var tokenStream = new TokenStream(GetTokenStreamReader(input), _logger);
            var expression = ExpressionFactory.Create(tokenStream, _variableDictionary);

            var value = expression.Value;
            _logger.DebugWithFormat("Variable: {0} value: {1}", input, value);

            return expression;
        }

        /// <summary>
        /// Creates the statement.
        /// </summary>
        /// <param name="firstLine">first line</param>
        /// <param name="streamReader">stream reader</param>
        /// <returns>Vfs statement command</returns>
        private CommandBase CreateStatement(string firstLine, PeekableStreamReader streamReader)
        {
            // Single-line form: every ';' is removed. 'baudRate9600' becomes the name 'baudrate'
            // with one argument group ["9600"]. Any other text, such as 'reset', becomes the name
            // itself with no argument groups.
            if (firstLine.Contains(SemiColon))
            {
                var statement = firstLine.Replace(SemiColon, "");
                if (statement.ToLower().StartsWith(BaudRate))
                {
                    return CreateStatement(BaudRate, new List<string[]>() { new[] { statement.ToLower().Replace(BaudRate, "") } });
                }
                else
                {
                    return CreateStatement(statement, (IList<string[]>)null);
                }
            }
            else
            {
                // Block form: the text is scanned character by character, and more lines are
                // appended while the block is still open. Text before the first '{' is the name,
                // and characters are collected only at depth 2 or more. Each '}' that leaves the
                // depth above 0 emits the collected group split on commas, so
                // 'dir{{0,1},{"sys",2,3,1.2.3}}' gives the name 'dir' and the groups [0,1] and
                // ["sys",2,3,1.2.3].
                var wholeStatement = firstLine;
                string statementName = null;
                var bracesCount = 0;

                var statementLines = new List<string[]>();
                var statementLine = string.Empty;
                for (int i = 0; i < wholeStatement.Length; i++)
                {
                    if (wholeStatement[i].Equals('{'))
                    {
                        if (statementName == null)
                        {
                            statementName = wholeStatement.Substring(0, i);
                        }
                        bracesCount++;
                        // Each opening brace starts a fresh group, so the commas between groups at
                        // depth 1 are never collected.
                        statementLine = string.Empty;
                    }
                    else if (wholeStatement[i].Equals('}'))
                    {
                        bracesCount--;
                        if (bracesCount != 0)
                        {
                            statementLines.Add(SplitStatementLines(statementLine));
                        }
                    }
                    else
                    {
                        if (bracesCount > 1)
                        {
                            statementLine += wholeStatement[i].ToString();
                        }
                    }

                    // The name check keeps the scan from stopping at depth 0 before the first '{'
                    // has been seen.
                    if (statementName != null && bracesCount == 0)
                    {
                        break;
                    }

                    // On the last character gathered so far, the next line with content is
                    // appended, which extends the loop's bound. Lines that are empty after
                    // stripping are logged and skipped. If input runs out, ?? appends nothing and
                    // the loop ends with whatever groups were closed.
                    if (i == wholeStatement.Length - 1)
                    {
                        // read next lines if brace is missing
                        if (streamReader.PeekLine() != null)
                        {
                            // skip empty lines / removed comments
                            while (streamReader.PeekLine() != null && RemoveCommentsAndWhiteSpace(streamReader.PeekLine()).Length == 0)
                            {
                                _logger.DebugWithFormat("Skipping: {0}", streamReader.ReadLine());
                            }

                            wholeStatement += RemoveCommentsAndWhiteSpace(streamReader.ReadLine() ?? string.Empty);
                        }
                    }
                }

                _logger.DebugWithFormat("Statement {0} created from {1}.", statementName, wholeStatement);

                // If no '{' was found, statementName is null, and the call below logs it as
                // unknown and returns null.
                return CreateStatement(statementName, statementLines);
            }
        }

        /// <summary>
        /// Splits the statement lines.
        /// </summary>
        /// <param name="statementLine">statement line</param>
        /// <returns>statement lines array</returns>
        private string[] SplitStatementLines(string statementLine)
        {
            // Splits on commas outside quotes and apostrophes and keeps the quote characters so
            // CreateStatement can classify each word; '"a,b",'x',5' gives three words. Empty input
            // yields one empty word, because the last buffer is always added.
            int quotesCount = 0;
            int apostrophesCount = 0;
            var buffer = new StringBuilder();
            List<string> lines = new List<string>();

            for (int i = 0; i < statementLine.Length; i++)
            {
                var c = statementLine[i];
                if (c == '"')
                {
                    if (apostrophesCount == 0 || apostrophesCount % 2 == 0)
                    {
                        quotesCount++;
                    }
                }
                if (c == '\'')
                {
                    if (quotesCount == 0 || quotesCount % 2 == 0)
                    {
                        apostrophesCount++;
                    }
                }
                if (c == ',')
                {
                    if ((quotesCount == 0 || quotesCount % 2 == 0) && 
                        (apostrophesCount == 0 || apostrophesCount % 2 == 0))
                    {
                        lines.Add(buffer.ToString());
                        buffer = new StringBuilder();
                        continue;
                    }
                }

                buffer.Append(c);
            }
            lines.Add(buffer.ToString());

            return lines.ToArray();
        }

        /// <summary>
        /// Creates the statement.
        /// </summary>
        /// <param name="name">name</param>
        /// <param name="lines">line</param>
        /// <returns>Vfs statement command</returns>
        private CommandBase CreateStatement(string name, IList<string[]> lines)
        {
            IList<IExpression[]> expressions = null;
            if (lines != null)
            {
                expressions = new List<IExpression[]>();
                foreach (var line in lines)
                {
                    var words = new IExpression[line.Length];
                    for (int i = 0; i < words.Length; i++)
                    {
                        // Words are classified as follows: a leading double quote makes a string
                        // with every double quote removed, and a leading apostrophe makes a
                        // character expression. Exactly two dots, as in 1.2.3, keeps the text as a
                        // string. Anything else is evaluated as an expression.
                        if (line[i].StartsWith("\""))
                        {
                            words[i] = new StringExpression(line[i].Replace("\"", ""));
                        }
                        else if (line[i].StartsWith("'"))
                        {
                            words[i] = new CharExpression(line[i].Replace("'", ""));
                        }
                        else if (line[i].Split(new[] { '.' }).Length == 3)
                        {
                            words[i] = new StringExpression(line[i]);
                        }
                        else
                        {
                            words[i] = GetVariableValue(line[i]);    
                        }
                    }
                    expressions.Add(words);
                }
            }

            // The lower-cased name selects the class and is stored lower-cased, so the script's
            // casing does not matter. A null name matches no case and, like any unknown name, is
            // logged and returned as null.
            switch (name?.ToLower())
            {
                case "dir":
                    return new DirStatement(expressions, name.ToLower(), Win1252Encoder);
                case "file":
                    return new FileStatement(expressions, name.ToLower(), Win1252Encoder);
                case "pool":
                    return new PoolStatement(expressions, name.ToLower(), Win1252Encoder);
                case "poolerase":
                    return new PoolEraseStatement(expressions, name.ToLower(), Win1252Encoder);
                case "record":
                    return new RecordStatement(expressions, name.ToLower(), Win1252Encoder);
                case "recorddata":
                    return new RecordDataStatement(expressions, name.ToLower(), Win1252Encoder, false);
                case "reset":
                    return new ResetStatement(expressions, name.ToLower(), Win1252Encoder);
                default:
                    _logger.WarningWithFormat("Skipping unknown statement {0}.", name);
                    return null;
            }
        }
    }
}
