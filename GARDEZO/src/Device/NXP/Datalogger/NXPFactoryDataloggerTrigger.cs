using System.Collections.Generic;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Device.Base.Datalogger;
using GARDEZO.Device.Base.Datalogger.Trigger;

namespace GARDEZO.Device.NXP.Datalogger
{
    /// <summary>
    /// Datalogger trigger built by the factory for new settings: one relational operation on the
    /// trigger signal, compared with the integer reference value.
    /// </summary>
    public class NXPFactoryDataloggerTrigger : DataloggerSignalBase, IDataloggerTrigger
    {
        /// <summary>
        /// Like a factory signal, the trigger signal is identified by its index reference.
        /// </summary>
        public NXPFactoryDataloggerTrigger(IReference reference, ushort dataType, bool isReadOnlyParameter, int referenceValue,
            OperatorType operatorType, bool isBitmaskOperation, bool trigOnFault)
            : base(dataType, null, reference, reference == null ? SignalCategoryType.NotUsed : SignalCategoryType.Index, string.Empty, isReadOnlyParameter)
        {
            // The constant is the raw integer the settings carry, so it is kept as given.
            var operation = new DataloggerRelationalOperation(referenceValue.ToString(), true, dataType, operatorType, isBitmaskOperation, trigOnFault);
            LogicalOperations = new List<ILogicalOperation>
            {
                new DataloggerLogicalOperation(LogicalOperator.Or, new List<IRelationalOperation> { operation })
            };
        }

        public IList<ILogicalOperation> LogicalOperations { get; }

        /// <summary>
        /// NX triggers carry no tool comment.
        /// </summary>
        public string ToolComment => string.Empty;
    }
}
