/*
 * Holds datalogger settings as a mutable property bag behind IDataloggerConfig. The constructor
 * fills sample rate, trigger position, mode, overwrite policy and memory type. LogLength,
 * TriggingCondition and SettingsStored keep their type defaults until a caller or subclass sets
 * them.
 */
using GARDEZO.Core.Datalogger;

namespace GARDEZO.Device.Base.Datalogger
{
	public class DataloggerConfigBase : IDataloggerConfig
	{
		private ushort _sampleRate;

		private byte _triggerPosition;
		private TriggerMode _mode;
		private OverWriteType _overWrite;
		private MemoryType _disk;

		public DataloggerConfigBase(ushort sampleRate, byte triggerPosition, TriggerMode mode, OverWriteType overWrite, MemoryType disk)
		{
			_sampleRate = sampleRate;
			_triggerPosition = triggerPosition;
			_mode = mode;
			_overWrite = overWrite;
			_disk = disk;
		}

		public ushort SampleRate { get { return _sampleRate; } set { _sampleRate = value; } }
		public byte TriggerPosition { get { return _triggerPosition; } set { _triggerPosition = value; } }

		public byte LogLength { get; set; }

		public TriggerMode Mode { get { return _mode; } set { _mode = value; } }

		public virtual TriggingCondition TriggingCondition { get; set; }

		public virtual SettingsStored SettingsStored { get; set; }

		public OverWriteType OverWrite { get { return _overWrite; } set { _overWrite = value; } }

		/// <summary>
		/// Always reads as null and discards any assigned value; a subclass has to override it for
		/// an operator to be stored.
		/// </summary>
		public virtual OperatorType? OperatorType { get { return null; } set { } }

		public MemoryType Disk { get { return _disk; } set { _disk = value; } }
	}
}
