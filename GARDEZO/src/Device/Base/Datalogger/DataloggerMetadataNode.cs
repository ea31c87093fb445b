/*
 * Holds one metadata row as a name/value string pair, set once by the constructor and read-only
 * afterwards.
 */
using GARDEZO.Core.Datalogger.Metadata;

namespace GARDEZO.Device.Base.Datalogger
{
	public class DataloggerMetadataNode : IDataloggerMetaDataNode
	{
		public DataloggerMetadataNode(string dataName, string datavalue)
		{
			DataName = dataName;
			Datavalue = datavalue;
		}

		public string DataName { get; private set; }

		public string Datavalue { get; private set; }
	}
}
