/*
 * Immutable record of one measurement: the reference it belongs to, a double value and a
 * timestamp, all set by the constructor and exposed only through getters.
 */
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Monitoring;

namespace GARDEZO.Device.NXBase.Variable
{
    public class NXMeasuredValue : IMeasuredValue
    {
        private GARDEZO.Core.Common.Reference.IReference _Id;
        private double _Value;
        /// <summary>
        /// Kept exactly as passed; no unit or epoch is applied here.
        /// </summary>
        private long _TimeStamp;

        public NXMeasuredValue(GARDEZO.Core.Common.Reference.IReference id, double value, long timeStamp)
        {
            _Id = id;
            _Value = value;
            _TimeStamp = timeStamp;
        }

        public GARDEZO.Core.Common.Reference.IReference Id
        {
            get { return _Id; }
        }

        public double Value
        {
            get { return _Value; }
        }

        public long TimeStamp
        {
            get { return _TimeStamp; }
        }
    }

}
