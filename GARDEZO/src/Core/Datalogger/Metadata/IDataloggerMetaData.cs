using System.Collections.Generic;

namespace GARDEZO.Core.Datalogger.Metadata
{
    /// <summary>
    /// The Metadata is generated for the datalogger signals currently configured in datalogger.
    /// It contains more detailed information for the configured datalogger signals. For example the number of the Monitoring parameters that are amplified by sample rate are stored in RAM memory and contain the fast sample rate monitoring data at the time of a datalogger trigger event.
    /// </summary>
    public interface IDataloggerMetaData
    {
        /// <summary>
        /// Gets the Metadata as list of DataloggerMetaDataNodes (DataName, Datavalue).
        /// </summary>
        IList<IDataloggerMetaDataNode> Nodes { get; }

        /// <summary>
        /// Gets Metadata in native device format.
        /// </summary>
        byte[] InNativeFormat { get; }
    }
}
