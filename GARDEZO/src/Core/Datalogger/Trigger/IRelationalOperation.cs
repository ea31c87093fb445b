namespace GARDEZO.Core.Datalogger.Trigger
{
    /// <summary>
    /// Holds relational operation of a Datalogger trigger.
    /// </summary>
    public interface IRelationalOperation
    {
        /// <summary>
        /// Gets reference value to perform relational operation (should be a constant or a variable).
        /// </summary>
        string Constant { get; }

        /// <summary>
        /// Gets unformatted constant.
        /// </summary>
        string UnformattedConstant { get; }

        /// <summary>
        /// Gets operator for relational operation.
        /// </summary>
        OperatorType RelationOperation { get; }
        
        /// <summary>
        /// Gets value indicating if is Bitmask-Operation.
        /// </summary>
        bool BitmaskOperation { get; }
        
        /// <summary>
        ///  Gets value indicating if on Fault operation.
        /// </summary>
        bool OnFaultOperation { get; }
    }
}
