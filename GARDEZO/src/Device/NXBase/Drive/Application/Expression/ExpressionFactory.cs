/*
 * Parses a TokenStream into an IExpression tree by recursive descent, reading the current token
 * and advancing with GetNext. Create handles at most one comparison between two SimpleExpressions.
 * SimpleExpression handles an optional leading minus and chains of plus and minus. Term chains
 * multiplication, and Factor reads literals, identifiers, strings and parenthesised
 * sub-expressions. Any parse failure returns null, and tokens already consumed stay consumed. The
 * variables dictionary is passed through to every VariableExpression, which reads it only when its
 * Value is first used.
 */
using System.Collections.Generic;
using GARDEZO.Device.NXBase.Drive.Application.Token;

namespace GARDEZO.Device.NXBase.Drive.Application.Expression
{
    public static class ExpressionFactory
    {
        /// <summary>
        /// Comparisons give 1 for true and 0 for false, so they can be combined arithmetically or
        /// written out as numbers.
        /// </summary>
        private static readonly Dictionary<FunctionName, Function> Functions = new Dictionary<FunctionName, Function>
        {
            [FunctionName.Equal] = (a, b) => BoolToLong(a == b),
            [FunctionName.NotEqual] = (a, b) => BoolToLong(a != b),
            [FunctionName.Less] = (a, b) => BoolToLong(a < b),
            [FunctionName.LessEqual] = (a, b) => BoolToLong(a <= b),
            [FunctionName.Greater] = (a, b) => BoolToLong(a > b),
            [FunctionName.GreaterEqual] = (a, b) => BoolToLong(a >= b),
            [FunctionName.Add] = (a, b) => a + b,
            [FunctionName.Sub] = (a, b) => a - b,
            [FunctionName.Multi] = (a, b) => a * b,
        };

        private static long BoolToLong(bool value)
        {
            return value ? 1 : 0;
        }

        public static IExpression Create(TokenStream tokens, Dictionary<string, long> variables)
        {
            // Only relational tokens are mapped here, so a token outside this map ends the
            // expression after the first operand.
            var tokens2Functions = new Dictionary<TokenType, Function>
            {
                [TokenType.EQUAL] = Functions[FunctionName.Equal],
                [TokenType.NOT_EQUAL] = Functions[FunctionName.NotEqual],
                [TokenType.LESS] = Functions[FunctionName.Less],
                [TokenType.LESS_EQUAL] = Functions[FunctionName.LessEqual],
                [TokenType.GREATER] = Functions[FunctionName.Greater],
                [TokenType.GREATER_EQUAL] = Functions[FunctionName.GreaterEqual],
            };

            var simpleExpression = SimpleExpression(tokens, variables);
            if (simpleExpression == null)
                return null;

            // Comparisons do not chain. With a < b < c, parsing stops after b and leaves the
            // second '<' as the current token for the caller.
            var currentTokenKey = tokens.CurrentToken.Type;
            if (!tokens2Functions.ContainsKey(currentTokenKey))
                return simpleExpression;

            // Consumes the comparison operator before parsing the right operand.
            tokens.GetNext();

            var simpleExpression2 = SimpleExpression(tokens, variables);
            if (simpleExpression2 == null)
                return null;

            return new BinExpression(simpleExpression, simpleExpression2, tokens2Functions[currentTokenKey]);
        }

        private static IExpression SimpleExpression(TokenStream tokens, Dictionary<string, long> variables)
        {
            var negative = false;
            if (tokens.CurrentToken.Type == TokenType.MINUS)
            {
                negative = true;
                tokens.GetNext();
            }

            var term = Term(tokens, variables);
            if (term == null)
                return null;

            // Negation becomes 0 minus the term and applies only to the first term, which is
            // already fully parsed. For example, -2*3 gives 0-(2*3) = -6, and -1+2 gives (0-1)+2 =
            // 1.
            if (negative)
                term = new BinExpression(new LiteralExpression(0,1), term, Functions[FunctionName.Sub]);

            // Builds the tree left-associatively. For example, 1-2-3 becomes (1-2)-3 = -4.
            while (tokens.CurrentToken.Type == TokenType.PLUS || tokens.CurrentToken.Type == TokenType.MINUS)
            {
                Function function;
                if (tokens.CurrentToken.Type == TokenType.PLUS)
                    function = Functions[FunctionName.Add];
                else
                    function = Functions[FunctionName.Sub];

                tokens.GetNext();

                var term2 = Term(tokens, variables);
                if (term2 == null)
                    return null;
                term = new BinExpression(term, term2, function);
            }

            return term;
        }

        private static IExpression Term(TokenStream tokens, Dictionary<string, long> variables)
        {
            var factor = Factor(tokens, variables);
            if (factor == null)
                return null;

            // Multiplication binds tighter than plus and minus because Term is called for each
            // additive operand. For example, 1+2*3 gives 7.
            while (tokens.CurrentToken.Type == TokenType.TIMES)
            {
                tokens.GetNext();

                var factor2 = Factor(tokens, variables);
                if (factor2 == null)
                    return null;

                factor = new BinExpression(factor, factor2, Functions[FunctionName.Multi]);
            }
            return factor;
        }

        private static IExpression Factor(TokenStream tokens, Dictionary<string, long> variables)
        {
            // Each branch calls GetNext only after the token has been turned into an expression,
            // so a failed cast returns null with the token still current.
            switch (tokens.CurrentToken.Type)
            {
                case TokenType.LITERAL:
                    var liToken = tokens.CurrentToken as LiteralToken;
                    if (liToken == null)
                        return null;

                    var literalExpressionResult = new LiteralExpression(liToken.Value, liToken.Size);
                    tokens.GetNext();
                    return literalExpressionResult;
                case TokenType.IDENTIFIER:
                    var iToken = tokens.CurrentToken as IdentifierToken;
                    if (iToken == null)
                        return null;
                    tokens.GetNext();
                    return new VariableExpression(iToken.Str, variables);
                case TokenType.STRING:
                    var sToken = tokens.CurrentToken as StringToken;
                    if (sToken == null)
                        return null;

                    var stringExpressionResult = new StringExpression(sToken.String);
                    tokens.GetNext();
                    return stringExpressionResult;
                case TokenType.LEFT_PAREN:
                    tokens.GetNext();
                    // The parenthesised part goes back through Create, so a comparison is allowed
                    // inside parentheses. For example, (a = 1) + 2 gives 3 when a is 1.
                    var expression = Create(tokens, variables);
                    if (expression == null)
                        return null;
                    // A missing right parenthesis fails the whole parse.
                    if (tokens.CurrentToken.Type != TokenType.RIGHT_PAREN)
                        return null;
                    tokens.GetNext();
                    return expression;
                default:
                    return null;
            }
        }
    }
}
