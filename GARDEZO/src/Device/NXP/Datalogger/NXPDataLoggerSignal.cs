/*
 * Wraps a datalogger signal for the NXP device. It passes the data type, reference, read-only flag
 * and signal category (Index by default) to the base class, with null and an empty string for its
 * remaining arguments.
 */
using GARDEZO.Core.Datalogger;
using GARDEZO.Device.Base.Datalogger;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Device.NXP.Datalogger
{
    // Immutable
    public class NXPDataLoggerSignal : DataloggerSignalBase
    {
        public NXPDataLoggerSignal(uint dataType, IReference reference, bool isReadOnlyParameter = false, SignalCategoryType signalCategoryType = SignalCategoryType.Index) : base(dataType, null, reference, signalCategoryType, string.Empty, isReadOnlyParameter)
        {

        }
    }
}
