/*
 * Represents a datalogger trigger that is itself a signal: it copies type, name, reference,
 * category and comment from a source signal and adds the logical operations that decide when it
 * fires. Reading ToolComment always throws.
 */
using System;
using System.Collections.Generic;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Device.Base.Datalogger;

namespace GARDEZO.Device.V100.Datalogger.Trigger
{
    public class V100DataloggerTrigger : DataloggerSignalBase, IDataloggerTrigger
    {
        /// <summary>
        /// A null signal is accepted here and gives data type 0 and category NotUsed; the single
        /// operation is wrapped in a new one-item list.
        /// </summary>
        public V100DataloggerTrigger(IDataloggerSignal s, ILogicalOperation operation) : 
            base(s?.DataType ?? 0, s?.Name, s?.Reference, s?.Category ?? SignalCategoryType.NotUsed, s?.Comment)
        {
            // Always one operation for the V100 datalogger
            LogicalOperations = new List<ILogicalOperation> { operation };
        }

        /// <summary>
        /// This overload reads s without a null check and keeps the caller's list itself rather
        /// than a copy.
        /// </summary>
        protected V100DataloggerTrigger(IDataloggerSignal s, IList<ILogicalOperation> operations) :
            base(s.DataType, s.Name, s.Reference, s.Category, s.Comment)
        {
            LogicalOperations = operations;
        }

        // Implementation of IDataloggerTrigger --------------------------------------------------------------------------------------
        
        public IList<ILogicalOperation> LogicalOperations { get; private set; }

        /// <summary>
        /// Datalogger trigger does never have a tool tip for V100 devices.
        /// </summary>
        public virtual string ToolComment => throw new NotSupportedException("V100 does not support");
    }
}
