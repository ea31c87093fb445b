namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Values indication type of memory where settings where stored with triggering.
    /// </summary>
    public enum MemoryType : int
    {
        /// <summary>
        /// Memory is RAM.
        /// </summary>
        RAM = 0,
        /// <summary>
        /// Memory is Flash.
        /// </summary>
        Flash = 1,
        /// <summary>
        /// Memory is USB.
        /// </summary>
        USB = 2,
        /// <summary>
        /// Memory is SD-Card.
        /// </summary>
        SD = 3,
        /// <summary>
        /// Memory type is NAND.
        /// </summary>
        NAND = 4,
        /// <summary>
        /// Memory type is unkown.
        /// </summary>
        Unkown = 5
    }
}
