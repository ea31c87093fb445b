/*
 * Declares how measurement sets are defined and cleared, plus an event that delivers each set's
 * points, data and a ushort time stamp.
 */
using System.Collections.Generic;

namespace GARDEZO.Core.Transport.HMI.Object
{
    public delegate void MeasurementValuesReceived(
        byte measurementType, byte measurementSetId, IList<ushort> measurementPoints, IList<double> data,
        ushort timeStamp);

    public interface IMeasureObject
    {
        event MeasurementValuesReceived ValueEvent;
        /// <summary>
        /// measurementType is a byte, so MeasurementTypes values must be cast. The default set 1
        /// matches ClearAllMeasurements' default.
        /// </summary>
        bool DefineMeasurements(IList<ushort> measurementPoints, IList<ushort> dataTypes,
            ushort timeInterval, byte measurementType, byte slot = 0, byte measurementSetId = 1);

        void ClearAllMeasurements(byte measurementSetId = 1);
    }

    public enum MeasurementTypes
    {
        /// <summary>
        /// Each WithTimeStamp member is the plain one plus 10: AllItems 1 becomes
        /// AllItemsWithTimeStamp 11.
        /// </summary>
        AllItems = 1,
        ChangedItems = 2,
        AllItemsWhenOneChanged = 3,
        AllItemsWithTimeStamp = 11,
        ChangedItemsWithTimeStamp = 12,
        AllItemsWhenOneChangedWithTimeStamp = 13
    }
}
