namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines all values which can be used as operator operation for a datalogger signal. 
    /// </summary>
    public enum OperatorType : int
    {
        /// <summary>
        /// Value operator rising operator is set for logger configuration.
        /// </summary>
        Rising = 0,
        /// <summary>
        /// Value operator falling is set for logger configuration.
        /// </summary>
        Falling = 1,
        /// <summary>
        /// Value operator &gt;= is set for logger configuration.
        /// </summary>
        GreaterOrEqual = 2,
        /// <summary>
        /// Value operator &gt; is set for logger configuration.
        /// </summary>
        GreaterThan = 3,
        /// <summary>
        /// Value operator &lt;= is set for logger configuration.
        /// </summary>
        LessOrEqual = 4,
        /// <summary>
        /// Value operator &lt; is set for logger configuration.
        /// </summary>
        LessThan = 5,
        /// <summary>
        /// Value operator == is set for logger configuration.
        /// </summary>
        Equal = 6,
        /// <summary>
        /// Value operator != is set for logger configuration.
        /// </summary>
        Different = 7,
        /// <summary>
        /// Value operator &lt; 1 and &gt; 2 is set for logger configuration.
        /// </summary>
        LessThanOneAndGreaterThanTwo = 8,
        /// <summary>
        /// Value operator &gt; 1 or &lt; 2 is set for logger configuration.
        /// </summary>
        GreaterThanOneOrLessThanTwo = 9,
        /// <summary>
        /// Value operator unkown is set for logger configuration.
        /// </summary>
        Unkown = 10,
        /// <summary>
        /// No value operator is set for logger configuration.
        /// </summary>
        Off = 11
    }
}
