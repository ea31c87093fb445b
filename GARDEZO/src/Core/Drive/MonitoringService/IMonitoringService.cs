/*
 * Declares measurement setup and delivery: DefineMeasurements takes reference points with data
 * types, a time interval, a slot that defaults to 0 and a measurement type, and results arrive as
 * lists of measured values through ValueEvent.
 */
using GARDEZO.Core.Common.Monitoring;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI.Object;
using System.Collections.Generic;

namespace GARDEZO.Core.Drive.MonitoringService
{
  public delegate void MonitoredValuesReceived(IList<IMeasuredValue> data);

  public interface IMonitoringService
  {
    event MonitoredValuesReceived ValueEvent;

    bool DefineMeasurements(IList<IReference> measurementPoints
                          , IList<ushort> dataTypes
                          , uint timeInterval
                          , byte slot = 0
                          , MeasurementTypes measurementType = MeasurementTypes.AllItemsWithTimeStamp);

    void ClearAllMeasurements();
  }
}
