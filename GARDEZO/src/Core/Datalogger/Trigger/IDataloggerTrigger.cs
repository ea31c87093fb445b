using System.Collections.Generic;

namespace GARDEZO.Core.Datalogger.Trigger
{
    /// <summary>
    /// Holds relevant data for a Datalogger trigger.
    /// </summary>
    public interface IDataloggerTrigger : IDataloggerSignal
    {
        /// <summary>
        /// Logical operations and all its relational operations for this Datalogger trigger.
        /// </summary>
        IList<ILogicalOperation> LogicalOperations { get; }

        /// <summary>
        /// Gets comment for relational operation.
        /// </summary>
        string ToolComment { get; }
    }
}
