/*
 * Declares one factory method that builds an ILogicalOperation for a datalogger trigger from a
 * signal, two string values, an operator, a bitmask and fault-trigger settings.
 */
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Trigger;

namespace GARDEZO.Device.V100.Datalogger.Trigger
{
    /// <summary>
    /// Factory for ILogicalOperation classes
    /// </summary>
    public interface IV100LogicalOperationFactory
    {
        /// <summary>
        /// faultSignal is optional and is 0 when a caller leaves it out.
        /// </summary>
        ILogicalOperation CreateLogicalOperation(IDataloggerSignal signal,
                                                    string value1,
                                                    string value2,
                                                    bool valuesInVisualFormat,
                                                    OperatorType operatorType,
                                                    string bitmask,
                                                    bool trigOnFault,
                                                    int faultSignal=0);
    }
}
