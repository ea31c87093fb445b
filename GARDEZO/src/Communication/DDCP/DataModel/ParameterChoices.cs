/*
 * Holds a list of ParameterChoice entries and forwards each visibility query to the entry chosen
 * by arrayIndex.
 */
using System.Collections.Generic;
using GARDEZO.Core.Transport.DDCP.DataModel;

namespace GARDEZO.Communication.DDCP.DataModel
{
    public class ParameterChoices : IParameterChoices
    {
        private readonly IList<ParameterChoice> _choices;

        public ParameterChoices(IList<ParameterChoice> choices)
        {
            _choices = choices;
        }

        /// <summary>
        /// The first entry is used by default, and an index outside the list throws.
        /// </summary>
        public bool GetIsVisible(ushort choiceNumber, int arrayIndex = 0)
        {
            return _choices[arrayIndex].GetIsVisible(choiceNumber);
        }
    }
}
