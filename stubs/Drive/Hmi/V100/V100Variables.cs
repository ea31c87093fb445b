// Stand-in for a V100 drive's variable memory (a device we lack): variables by module/table/row.
using System.Collections.Generic;
using System.Linq;

namespace Drive.Stub.Hmi.V100
{
    /// <summary>
    /// The variables the data access object reads and writes, by module/table/row; identifier
    /// variables sit at module -2, table 0, row = identifier.
    /// </summary>
    public class V100Variables
    {
        private const short IdentifierModule = -2;

        private readonly Dictionary<(short, short, short), V100Variable> _variables = new Dictionary<(short, short, short), V100Variable>();

        public V100Variable Add(short module, short table, short row, V100Variable variable)
        {
            _variables[(module, table, row)] = variable;
            return variable;
        }

        public V100Variable AddIdentifier(short identifier, V100Variable variable)
        {
            return Add(IdentifierModule, 0, identifier, variable);
        }

        public V100Variable Find(short module, short table, short row)
        {
            return _variables.TryGetValue((module, table, row), out var variable) ? variable : null;
        }

        /// <summary>
        /// Module/table/row of the variable with this name, or null.
        /// </summary>
        public (short, short, short)? FindName(string name)
        {
            foreach (var pair in _variables.Where(pair => pair.Value.Name == name))
            {
                return pair.Key;
            }
            return null;
        }
    }
}
