namespace GARDEZO.Core.Datalogger.Trigger
{
    /// <summary>
    /// Service providing all DataloggerTrigger-Objects.
    /// </summary>
    public interface IDataloggerTriggerFactory
    {
        /// <summary>
        /// Creates a DataloggerTrigger with custom configuration.
        /// </summary>
        /// <param name="signal">DataloggerSignal for trigger.</param>
        /// <param name="operatorType">Operator.</param>
        /// <param name="referenceValue1">ReferenceValue1.</param>
        /// <param name="isBitmaskOperation">Value indicating if is Bistmaskoperation.</param>
        /// <param name="trigOnFault">Value indicating if trigging on fault is acitve.</param>
        /// <param name="faultSignalId">Faultsignal id.</param>
        /// <param name="referenceValue2">ReferenceValue2 (inner reference value).</param>
        /// <returns>Newly created DataloggerTrigger.</returns>
        IDataloggerTrigger CreateTrigger(IDataloggerSignal signal, OperatorType operatorType, string referenceValue1, bool isBitmaskOperation = false,
                          bool trigOnFault = false, int faultSignalId = 0, string referenceValue2 = "");
    }
}
