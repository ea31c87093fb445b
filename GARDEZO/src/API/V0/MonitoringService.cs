/*
 * Relays a drive's measurement stream: measurements are defined and cleared on the wrapped
 * IMonitoringService, and each batch it reports is raised again through this class's own
 * ValueEvent.
 */
using GARDEZO.API.Common.Mapping;
using GARDEZO.Core.Drive.MonitoringService;
using GARDEZO.Core.Transport.HMI.Object;
using System.Collections.Generic;
using GARDEZO.Core.Common.Monitoring;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.API.V0
{
    public class MonitoringService : MappableBase<IMonitoringService>
    {
        public MonitoringService(IMonitoringService original) : base(original)
        {
            // Each wrapper instance adds its own handler to the core event here, which is why
            // Device keeps a single instance.
            OriginalObject.ValueEvent += MeasurementValuesReceived;
        }

        /// <summary>
        ///     Represents a method through which device measurements are received.
        /// </summary>
        public event MonitoredValuesReceived ValueEvent;

        /// <summary>
        /// The measurement type is fixed to AllItemsWithTimeStamp; callers of this wrapper cannot
        /// choose another.
        /// </summary>
        public bool DefineMeasurements(IList<IReference> measurementPoints, IList<ushort> dataTypes, uint timeInterval, byte slot)
            => OriginalObject.DefineMeasurements(measurementPoints, dataTypes, timeInterval, slot, MeasurementTypes.AllItemsWithTimeStamp);

        public void ClearAllMeasurements() => OriginalObject.ClearAllMeasurements();

        /// <summary>
        /// With no subscribers, a received batch is dropped.
        /// </summary>
        protected void MeasurementValuesReceived(IList<IMeasuredValue> data) => ValueEvent?.Invoke(data);
    }
}
