using System.Collections.Generic;

namespace GARDEZO.Core.Datalogger.Trigger
{
    /// <summary>
    /// Holds logical operation of a Datalogger trigger.
    /// </summary>
    public interface ILogicalOperation
    {
        /// <summary>
        /// Gets logical operator for combining relational operations.
        /// </summary>
        LogicalOperator LogicalOperation { get; }

        /// <summary>
        /// Gets relational operations.
        /// </summary>
        IList<IRelationalOperation> RelationalOperations { get; }
    }
}
