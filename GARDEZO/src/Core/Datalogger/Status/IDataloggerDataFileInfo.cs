namespace GARDEZO.Core.Datalogger.Status
{
    /// <summary>
    /// Holds Datalogger datafile information. 
    /// </summary>
    public interface IDataloggerDataFileInfo
    {
        /// <summary>
        /// Gets number of saved files.
        /// </summary>
        byte SavedFilesCounter { get; }

        /// <summary>
        /// Gets id of the latest saved file.
        /// </summary>
        byte LatestFileNumber { get; }

        /// <summary>
        /// Gets maximum number of files that can be saved.
        /// </summary>
        byte MaxFileAmount { get; }
    }
}
