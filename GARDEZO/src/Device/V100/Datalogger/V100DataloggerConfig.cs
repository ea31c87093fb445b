/*
 * Holds a V100 datalogger configuration: the base sampling, trigger, overwrite and memory settings
 * plus an optional operator type.
 */
using GARDEZO.Core.Datalogger;
using GARDEZO.Device.Base.Datalogger;

namespace GARDEZO.Device.V100.Datalogger
{
    public class V100DataloggerConfig : DataloggerConfigBase
    {
        private OperatorType? _operatorType;

        public V100DataloggerConfig(ushort sampleRate, byte triggerPosition, TriggerMode mode, OverWriteType overWrite, MemoryType disk) : base(sampleRate, triggerPosition, mode, overWrite, disk)
        { }

        /// <summary>
        /// Copies the five base values from config, then sets the operator type, which the
        /// five-argument constructor leaves null.
        /// </summary>
        public V100DataloggerConfig(DataloggerConfigBase config, OperatorType operatorType) : this(config.SampleRate, config.TriggerPosition, config.Mode, config.OverWrite, config.Disk)
        {
            OperatorType = operatorType;
        }

        public override OperatorType? OperatorType
        {
            get { return _operatorType; }
            set { _operatorType = value; }
        }
    }
}
