/*
 * Wraps a one-character string. Value stays 0 and Size is 1, so only the text is meant to be used.
 */
using System;

namespace GARDEZO.Device.NXBase.Drive.Application.Expression
{
    public class CharExpression : IExpression
    {
        public CharExpression(string character)
        {
            // Only strings longer than one character are rejected. A null argument throws here on
            // Length instead.
            if (character.Length > 1)
                throw new InvalidOperationException(string.Format("Char expression character string should only contain 1 character {0}", character));
            ValueAsString = character;
        }

        public long Value { get; private set; }
        public string ValueAsString { get; private set; }
        public int Size => 1;
        public string Name { get; private set; }
    }
}
