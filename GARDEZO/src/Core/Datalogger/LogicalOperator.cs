namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values which can be used as logical operator with in Datalogger triggers. 
    /// </summary>
    public enum LogicalOperator : int
    {
        /// <summary>
        /// LogicalOperation OR is set-
        /// </summary>
        Or = 0,
        /// <summary>
        /// LogicalOperation AND is set.
        /// </summary>
        And = 1,
    }
}
