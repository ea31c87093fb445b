using GARDEZO.Core.Datalogger.Trigger;
using System.Collections.Generic;
using GARDEZO.Core.Datalogger;

namespace GARDEZO.Device.Base.Datalogger.Trigger
{
    /// <summary>
    /// Represents a single logical operation without any value interpretation.
    /// The LogicalOperation is the ILogicalOperator type. RelationalOperation describes the logical 
    /// operator, the Constant is the constant for comparision and the Reference is the
    /// IDataloggerSignal of the IDataloggerEventEntry.
    /// A IDataloggerTrigger as used for the DataloggerSettings consists of multiple ILogicalOperation
    /// The interpretation of the IDataloggerTrigger depends on the implementation(wether there are multiple stages or not.)
    /// </summary>
    public class DataloggerLogicalOperation : ILogicalOperation
    {
        /// <summary>
        /// The list is kept by reference, so later changes by the caller show through
        /// RelationalOperations.
        /// </summary>
        public DataloggerLogicalOperation(LogicalOperator logicalOperator, IList<IRelationalOperation> relationOperations)
        {
            LogicalOperation = logicalOperator;
            RelationalOperations = relationOperations;
        }


        /// <summary>
        /// Operator which is used for connecting the logical operation with the rest of the IDataloggerTrigger
        /// </summary>
        public LogicalOperator LogicalOperation { get; private set; }

        /// <summary>
        /// List of relational operations for the connection
        /// </summary>
        public IList<IRelationalOperation> RelationalOperations { get; private set; }
    }
}
