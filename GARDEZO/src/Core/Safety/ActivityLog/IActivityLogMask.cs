namespace GARDEZO.Core.Safety.ActivityLog {
    /// <summary>
    /// Same flag layout as a log item, used here as an enable filter. Values is the binary form
    /// that is written back to the board.
    /// </summary>
    public interface IActivityLogMask : IActivityLogData {

        /// <summary>
        /// State of all drive objects.
        /// </summary>
        bool DomStateLogging { get; set; }

        /// <summary>
        /// Turns logging of error entries on or off.
        /// </summary>
        bool ErrorLogging { get; set; }

        /// <summary>
        /// Turns logging of warning entries on or off.
        /// </summary>
        bool WarningLogging { get; set; }

        /// <summary>
        /// Raw mask bytes; they must match the flags above when the mask is written back.
        /// </summary>
        byte[] Values { get; }
    }
}
