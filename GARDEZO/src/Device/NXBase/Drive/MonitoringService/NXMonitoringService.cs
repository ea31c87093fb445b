/*
 * Wraps a measure object so callers can sample up to eight measurement points by reference and get
 * the values back tagged with those references. DefineMeasurements converts each reference index
 * to a device point number, records the point-to-reference pairing in a dictionary and forwards
 * the request. Raw values arriving from the measure object are mapped back through that dictionary
 * and raised as ValueEvent. ClearAllMeasurements empties the device side and the dictionary; it
 * must run before the same points are defined again, because Dictionary.Add throws on a duplicate
 * key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARDEZO.Core.Common.Monitoring;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Drive.MonitoringService;
using GARDEZO.Device.NXBase.Variable;
using GARDEZO.Device.NXBase.Transport;

namespace GARDEZO.Device.NXBase.Drive.MonitoringService {
    public class NXMonitoringService : IMonitoringService {
        protected IMeasureObject MeasureObject;

        public event MonitoredValuesReceived ValueEvent;

        protected Dictionary<ushort, IReference> MeasurementPointReferencies = new Dictionary<ushort, IReference>();

        public NXMonitoringService(IMeasureObject measureObject) {
            MeasureObject = measureObject;
            MeasureObject.ValueEvent += MeasurementValuesReceived;
        }

        public bool DefineMeasurements(IList<IReference> measurementPoints, IList<ushort> dataTypes, uint timeInterval, byte slot, MeasurementTypes measurementType = MeasurementTypes.AllItemsWithTimeStamp) {
            // A null list passes this limit check but then throws at the Count access below.
            if(measurementPoints != null && measurementPoints.Count > 8)
                throw new NotSupportedException("Measurement is limited to 8 signals.");
            
            var mPoints = new List<ushort>(measurementPoints.Count);

            for(int i = 0; i < measurementPoints.Count; i++) {
                var converted = (ushort) NXReferenceConverter.ConvertReference(measurementPoints[i].Index);
                mPoints.Add(converted);
                // The same converted number is the key used in MeasurementValuesReceived to
                // recover the caller's reference.
                MeasurementPointReferencies.Add(converted, measurementPoints[i]);
            }


            // The interval is divided by ten with integer division, so 250 becomes 25 and any
            // value below 10 becomes 0.
            return MeasureObject.DefineMeasurements(mPoints, dataTypes, (ushort)(timeInterval / 10u), (byte) measurementType, 0, 1);
        }

        public void ClearAllMeasurements() {
            MeasureObject.ClearAllMeasurements(1);
            // The local map is cleared after the device, so the same point numbers can be added
            // again by a later DefineMeasurements.
            MeasurementPointReferencies.Clear();
        }

        protected void MeasurementValuesReceived(byte measurementType, byte measurementSetId, IList<ushort> measurementPoints, IList<double> data, ushort timeStamp) {
            var result = new List<IMeasuredValue>();

            // With no subscriber the incoming values are not converted at all.
            if(ValueEvent != null) {
                for(int i = 0; i < measurementPoints.Count; i++) {
                    // data is read by the same position as measurementPoints; a point number that
                    // was never defined here throws KeyNotFoundException.
                    IMeasuredValue value = new NXMeasuredValue(MeasurementPointReferencies[measurementPoints[i]], data[i], timeStamp);
                    result.Add(value);
                }

                ValueEvent(result);
            }
        }
    }
}
