namespace GARDEZO.Core.Datalogger
{
    /// <summary>
    /// Defines values indication if all configured settings should be stored or dont.
    /// </summary>
    public enum SettingsStored : int
    {
        /// <summary>
        /// All configured settings should be stored.
        /// </summary>
        Stored = 0,
        /// <summary>
        /// All configured settings shouldnt be stored.
        /// </summary>
        NotStored = 1,
    }
}
