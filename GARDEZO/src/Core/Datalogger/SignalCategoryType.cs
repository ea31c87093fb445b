namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Values indication that type of variable.
    /// </summary>
    public enum SignalCategoryType : int
    {
        /// <summary>
        /// Type of variable not used.
        /// </summary>
        NotUsed = 0,
        /// <summary>
        /// Type of variable VariableName.
        /// </summary>
        VariableName = 1,
        /// <summary>
        /// Type of variable MTR.
        /// </summary>
        MTR = 2,
        /// <summary>
        /// Type of variable ID.
        /// </summary>
        ID = 3,
        /// <summary>
        /// Type of variable RAM.
        /// </summary>
        RAM = 4,
        /// <summary>
        /// Type of variable Constant.
        /// </summary>
        Constant = 5,
        /// <summary>
        /// Type of variable FaultID.
        /// </summary>
        FaultID = 6,
        /// <summary>
        /// Type of variable a Bitmask.
        /// </summary>
        BitMask = 7,
        /// <summary>
        /// Type of variable FaultCode.
        /// </summary>
        FaultCode = 8,
        /// <summary>
        /// Type of variable IVAR.
        /// </summary>
        IVAR = 9,
        /// <summary>
        /// Type of variable an Index.
        /// </summary>
        Index = 10,
        /// <summary>
        /// Type of variable an Address.
        /// </summary>
        Address = 11,
    }
}
