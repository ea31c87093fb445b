/*
 * Carries three byte counters describing a datalogger's saved files: how many are saved, the
 * latest file number and the maximum file amount, all set once by the constructor because the
 * setters are private.
 */
using GARDEZO.Core.Datalogger.Status;

namespace GARDEZO.Device.Base.Datalogger
{
	public class DataloggerDataFileInfo : IDataloggerDataFileInfo
	{
		public DataloggerDataFileInfo(byte savedFilesCounter, byte latestFileNumber, byte maxFileAmount)
		{
			LatestFileNumber = latestFileNumber;
			MaxFileAmount = maxFileAmount;
			SavedFilesCounter = savedFilesCounter;
		}

		public byte SavedFilesCounter { get; private set; }

		public byte LatestFileNumber { get; private set; }

		public byte MaxFileAmount { get; private set; }
	}
}
