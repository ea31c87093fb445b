namespace GARDEZO.Core.Safety.Error {
    /// <summary>
    /// Numeric values are fixed wire codes, so severity does not follow the numeric order; 3B is 3
    /// and 3A is 4.
    /// </summary>
    public enum ErrorClass {
        /// <summary>
        /// No fault
        /// </summary>
        NoError = 0,
        
        /// <summary>
        /// Limit violation, warning/information (does not belong to F-parameter or Install_3)
        /// </summary>
        LimitViolation = 1,

        /// <summary>
        /// Removable error of class 2 (Install_3)
        /// </summary>
        RemovableErrorC2 = 2,

        /// <summary>
        /// fatal error of class 3B
        /// </summary>
        FatalErrorClass3B = 3,

        /// <summary>
        /// fatal error of class 3A (Install_3*, Install_4, Q parameter)
        /// </summary>
        FatalErrorClass3A = 4,

        /// <summary>
        /// Warning class 0 (not implemented)
        /// </summary>
        WarningClass0 = 5
    }
}
