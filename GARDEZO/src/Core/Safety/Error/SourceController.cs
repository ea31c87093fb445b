namespace GARDEZO.Core.Safety.Error {
    /// <summary>
    /// Error source controller.
    /// </summary>
    public enum SourceController {
        /// <summary>
        /// Tells which of the two controllers reported the error; BothUc, value 3, means both
        /// reported it.
        /// </summary>
        NoUc = 0,
        Uc1 = 1,
        Uc2 = 2,
        BothUc = 3
    }
}
