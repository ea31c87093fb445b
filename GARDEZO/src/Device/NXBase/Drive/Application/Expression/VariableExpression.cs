/*
 * Refers to a named entry in a shared variable dictionary, which is looked up on the first read of
 * Value and cached for the life of this instance.
 */
using System.Collections.Generic;

namespace GARDEZO.Device.NXBase.Drive.Application.Expression
{
    public class VariableExpression : IExpression
    {
        private readonly string _id;
        private long? _value;
        private readonly Dictionary<string, long> _variableDictionary;

        public VariableExpression(string id, Dictionary<string, long> variableDictionary)
        {
            _id = id;
            _variableDictionary = variableDictionary;
        }

        public long Value
        {
            get
            {
                // The lookup happens only once. Later changes to the dictionary are not seen, and
                // a name that is missing throws KeyNotFoundException from the Dictionary indexer.
                if (!_value.HasValue)
                    _value = _variableDictionary[_id];
                return _value.Value;
            }
        }

        public string ValueAsString 
            => null;
        public int Size => 1;
        public string Name
            => _id;
    }
}
