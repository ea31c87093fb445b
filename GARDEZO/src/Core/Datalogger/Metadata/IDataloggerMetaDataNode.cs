namespace GARDEZO.Core.Datalogger.Metadata
{
    /// <summary>
    /// Single Datalogger Metadata node.
    /// </summary>
    public interface IDataloggerMetaDataNode
    {
        /// <summary>
        /// Name of the data.
        /// </summary>
        string DataName { get; }

        /// <summary>
        /// Value of the data.
        /// </summary>
        string Datavalue { get; }
    }
}
