using System;
using System.Collections.Generic;
using GARDEZO.Common.Utils;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Common.Return;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Core.Platform.Data.Collection;
using GARDEZO.Core.Platform.Data.DataTable;
using GARDEZO.Core.Variable;
using GARDEZO.Device.Base.Datalogger;
using GARDEZO.Device.V100.Datalogger.Trigger;

namespace GARDEZO.Device.V100.Datalogger
{
    /// <summary>
    /// Datalogger settings to serialize and deserialize a <see cref="V100DataloggerSettings"/>.
    /// The values can differ since the firmware
    /// reports other values, the device HMI has different naming scheme and a HMI reference.
    /// </summary>
    public class V100DataloggerSettings : DataloggerSettingsBase
    {
        // Services
        private readonly IV100LogicalOperationFactory _logicalOperationFactory;
        private readonly IReferenceFactory _referenceFactory;
        private readonly ICachedVariableValueService _cachedVariableValueService;

        // This item is defined in the Configuration table or datalogger file instead of a value in the header.
        protected const string ConfigTableDefineOperator = "Operator";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isLittleEndian">Set to true only if little endianness is used.</param>
        /// <param name="logicalOperationFactory">Create the logical operation(s) of the datalogger trigger.</param>
        /// <param name="referenceFactory">Create references according to different schemes (HMI or firmware).</param>
        /// <param name="logger"></param>
        public V100DataloggerSettings(bool isLittleEndian, IV100LogicalOperationFactory logicalOperationFactory,
            IReferenceFactory referenceFactory, ICachedVariableValueService cachedVariableValueService, ILogger logger) 
            : base(isLittleEndian, logger)
        {
            _logicalOperationFactory = logicalOperationFactory;
            _referenceFactory = referenceFactory;
            _cachedVariableValueService = cachedVariableValueService;
        }

        /// <inheritdoc/>
        protected override IDataloggerConfig ParseConfig(IDataTable f)
        {
            return ParseV100DataloggerConfig(f);
        }

        /// <summary>
        /// Parsing V100 config as currently it also contains the operator and some other additional.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        protected V100DataloggerConfig ParseV100DataloggerConfig(IDataTable t)
        {
            // The base fields are parsed first; only the operator row is read here, and the last
            // matching row wins if the table repeats it.
            var baseConfig = ParseBaseDataloggerConfig(t);
            // Stays Unkown when the table has no operator row.
            OperatorType op = OperatorType.Unkown;

            foreach (var row in t.Rows)
            {
                var define = row[ConfigTableDefineColumnName].ToString();
                switch (define)
                {
                    case ConfigTableDefineOperator:
                        op = OperatorStringToEnum(row[ConfigTableValueColumName].ToString());
                        break;
                }
            }

            return new V100DataloggerConfig(baseConfig, op);

        }

        /// <inheritdoc/>
        protected override IDataloggerSignal CreateSignal(uint type, string name, SignalCategoryType category,
            string comment)
        {
            // An unrecognised category leaves the reference null, which GetType would dereference
            // if the type is also 0.
            IReference reference = null;
            switch (category)
            {
                case SignalCategoryType.VariableName:
                    reference = _referenceFactory.CreateHmiNameReference(name);
                    break;
                case SignalCategoryType.MTR:
                    reference = StringToMtrReference(name);
                    break;
                case SignalCategoryType.ID:
                    // short.Parse throws on a non-numeric or out-of-range identifier, unlike the
                    // MTR path which returns null.
                    reference = _referenceFactory.CreateHmiIdentifierReference(short.Parse(name));
                    break;
            }

            // A type of 0 means the row gave no data type, so it is looked up from the cached
            // variable values.
            if (type == 0) //Check if type needs to be determined
            {
                type = GetType(reference);
                if (type == 0) throw new Exception("Failed to fetch singal data type");
            }

            return new DataloggerSignalBase(type, name, reference, category, comment);
        }

        /// <summary>
        /// Returns 0 on every failure so the caller can treat 0 as "type unknown"; name references
        /// are first resolved to a device reference through the cache.
        /// </summary>
        private uint GetType(IReference reference)
        {
            IServiceReturn<IVariableValue> returnValue = null;
            IReference readyRef = null;

            if (reference.ReferenceType == typeof(INameReference))
            {
                var refReturn = _cachedVariableValueService.FindVariableReference(new DeviceReferenceWithName(reference.Name));
                if (!refReturn.Ok) return 0;

                readyRef = refReturn.Value;
            }
            else if(reference.ReferenceType == typeof(IMtrReference) || reference.ReferenceType == typeof(IIdReference))
                readyRef = reference;

            // Reached for reference types other than name, MTR or ID, or a name that could not be
            // resolved.
            if (readyRef == null) return 0;

            returnValue = _cachedVariableValueService.GetCachedVariableValue(readyRef);
            if (!returnValue.Ok) return 0;

            return returnValue.Value.DataType;
        }

        /// <summary>
        /// Expects "module:table:row" with three short values, for example "2:15:7"; any other
        /// shape returns null rather than throwing.
        /// </summary>
        private IReference StringToMtrReference(string value)
        {
            string[] split = value.Split(new[]{':'});

            if (split.Length != 3) return null;

            if (!short.TryParse(split[0], out short module)
                || !short.TryParse(split[1], out short table)
                || !short.TryParse(split[2], out short row))
            {
                return null;
            }

            return _referenceFactory.CreateHmiMtrReference(module, table, row);
        }

        /// <summary>
        /// Inverse of the parsing in CreateSignal: MTR becomes "module:table:row", ID its number,
        /// and anything else falls back to the name.
        /// </summary>
        private string ReferenceToString(IReference reference)
        {
            if (reference.ReferenceType == typeof(IMtrReference))
            {
                return reference.Module + ":" + reference.Table + ":" + reference.Row;
            }
            
            if (reference.ReferenceType == typeof(IIdReference))
            {
                return reference.Id.ToString();
            }
            
            return reference.Name;
        }

        /// <summary>
        /// These two range operators are handled here before the base mapping; the strings must
        /// match OperatorEnumToString so a round trip keeps the value.
        /// </summary>
        protected override OperatorType OperatorStringToEnum(string str)
        {
            switch (str)
            {
                case ">x>":
                    return OperatorType.LessThanOneAndGreaterThanTwo;
                case "<x<":
                    return OperatorType.GreaterThanOneOrLessThanTwo;
            }
            return base.OperatorStringToEnum(str);
        }

        protected override string OperatorEnumToString(OperatorType enumerator)
        {
            switch (enumerator)
            {
                case OperatorType.LessThanOneAndGreaterThanTwo:
                    return ">x>";
                case OperatorType.GreaterThanOneOrLessThanTwo:
                    return "<x<";
            }
            return base.OperatorEnumToString(enumerator);
        }

        /// <summary>
        /// The device-specific rows are appended only when the base rows were produced; on failure
        /// the out values come from the base call unchanged.
        /// </summary>
        protected override bool GetConfigTableColumnsAndRows(
            out IEnumerable<string> columns,
            out IList<IList<string>> columnValues)
        {
            if (GetBaseDataloggerConfigRowsAndColumns(out columns, out columnValues))
            {
                // The operator is taken from the trigger rather than from Config, so the written
                // table follows the current trigger.
                columnValues.Add(new List<string>() { ConfigTableDefineOperator, OperatorEnumToString(GetOperatorType()) });
                columnValues.Add(new List<string>() { ConfigTableDefineTriggerPosition, Config.TriggerPosition.ToString() });
                columnValues.Add(new List<string>() { ConfigTableDefineMode, DataloggerSettingsBase.ModeEnumToString(Config.Mode) });
                columnValues.Add(new List<string>() { ConfigTableDefineOverWrite, DataloggerSettingsBase.OverWriteEnumToString(Config.OverWrite) });
                columnValues.Add(new List<string>() { ConfigTableDefineDisk, DiskEnumToString(Config.Disk) });

                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the operator type from the relational operations of the trigger's first logical operation.
        /// </summary>
        /// <returns>The first operator that is neither off nor unknown, otherwise the last operator found.</returns>
        private OperatorType GetOperatorType()
        {
            // Guards every index used below, so an empty trigger gives Unkown instead of an
            // exception.
            if (Trigger == null || Trigger.LogicalOperations.Count < 1 ||
                Trigger.LogicalOperations[0].RelationalOperations.Count < 1)
            {
                return OperatorType.Unkown;
            }
            OperatorType op = OperatorType.Unkown;

            foreach (var opr in Trigger.LogicalOperations[0].RelationalOperations)
            {
                op = opr.RelationOperation;
                if (op != OperatorType.Off &&
                    op != OperatorType.Unkown)
                    return op;
            }
            // Only reached when every operator is Off or Unkown, so this is the last of those.
            return op;
        }

        /// <summary>
        /// This triggers columns and rows parser can provide comment value also. Item "Comment" will be
        /// added to the rows if a comment has been provided by the header.
        /// </summary>
        /// <param name="columns"></param>
        /// <param name="columnValues"></param>
        /// <returns></returns>
        protected override bool GetTriggersTableColumnsAndRows(out IEnumerable<string> columns, out IEnumerable<IList<string>> columnValues)
        {
            // The comment column is always added, even when no row carries a comment.
            var cols = GetBaseDataloggerTriggerColumns();
            cols.Add(DataloggerSettingsBase.SignalCommentColumnName);

            IList <IList<string>> rowValues = new List<IList<string>>();

            IList<string> faultIndication = null;  //Special formatting (in old format) for fault indication

            if (Trigger != null)
            {
                if (Trigger.Reference != null)
                {
                    //row 1 on trigger CSV file is the main trigger signal
                    rowValues.Add(new List<string>
                    {
                        ReferenceToString(Trigger.Reference),
                        Convert.ToUInt32(Trigger.Category).ToString(),
                        Trigger.DataType > 0 ? Trigger.DataType.ToString() : "",
                        Trigger.Comment
                    });
                }

                // Row order matters: the main signal first, then constants, then the fault
                // indication last, which ParseTrigSignal reads back by category.
                foreach (var row in Trigger.LogicalOperations[0].RelationalOperations)
                {
                    if (row.BitmaskOperation)
                    {
                        throw new NotSupportedException("bitmask not implemented");
                    }
                    
                    if (row.RelationOperation == OperatorType.Off && row.OnFaultOperation)
                    {
                        faultIndication = new List<string>
                        {
                            row.UnformattedConstant,
                            Convert.ToUInt32(SignalCategoryType.FaultID).ToString(),
                            "",
                            ""
                        }; //save fault indication row as last item on trigger CSVs
                    }
                    else if (Trigger.Reference != null) //reference must be set for old format datalogger trigger
                    {
                        //this is constant value, extra rows are added if first is main trigger signal
                        rowValues.Add(new List<string>
                        {
                            row.UnformattedConstant,
                            Convert.ToUInt32(SignalCategoryType.Constant).ToString(),
                            "",
                            "Constant"
                        });
                    }
                }

                // Added after the loop so the fault row is always the final row whatever its
                // position among the operations.
                if (faultIndication != null)
                    rowValues.Add(faultIndication);
            }

            columns = cols;
            columnValues = rowValues;

            return true;
        }

        /// <summary>
        /// Create Name or Reference column value
        /// </summary>
        /// <param name="signal">The signal from which the reference and variables are handled.</param>
        /// <returns></returns>
        protected override string GetSignalNameColumnValue(IDataloggerSignal signal)
        {
            if(signal.Reference == null) return signal.Name;

            return ReferenceToString(signal.Reference);
        }

        // For parsing a trigger signal from a datalogger file ------------------------------------------------------

        /// <inheritdoc/>
        protected override IDataloggerTrigger CreateTrigger(IDataTable triggerTable)
        {
            // For a general device, the trigger must be of V100 type
            return ParseTrigSignal(triggerTable, Config.OperatorType.Value);
        }

        /// <summary>
        /// A row whose category is not a constant, bit mask or fault kind becomes the trigger
        /// signal; with several such rows the last one wins.
        /// </summary>
        private IDataloggerTrigger ParseTrigSignal(IDataTable triggerTable, OperatorType operatorType)
        {
            IDataloggerTrigger trigger = null;
            IDataloggerSignal triggerSignal = null;
            IList<string> constantValues = new List<string>();
            var bitMask = string.Empty;
            int? faultNo = null;

            foreach (var row in triggerTable.Rows)
            {
                var categoryEnum = SignalCategoryType.NotUsed;

                //Check if category column exists
                if (row.Contains(SignalCategoryColumnName) && uint.TryParse(row[SignalCategoryColumnName].ToString(), out uint sigType))
                {
                    categoryEnum = (SignalCategoryType)sigType;

                    switch (categoryEnum)
                    {
                        case SignalCategoryType.Constant:
                            constantValues.Add(row[SignalNameColumnName].ToString());
                            break;

                        case SignalCategoryType.BitMask:
                            bitMask = row[SignalNameColumnName].ToString();
                            break;

                        case SignalCategoryType.FaultCode:
                            // Parsed only so a malformed fault code throws; the value itself is
                            // not kept.
                            int.Parse(row[SignalNameColumnName].ToString()); //Needed to validate on fault code (see below)
                            break;

                        case SignalCategoryType.FaultID:
                            faultNo = int.Parse(row[SignalNameColumnName].ToString());
                            break;

                        default:
                            triggerSignal = ParseTrigSignalFromTableRow(row, categoryEnum);
                            break;
                    }
                }
            }

            // Only the first two constants are passed on; further constant rows are ignored.
            if (triggerSignal != null)
            {
                var logicalOperation = _logicalOperationFactory.CreateLogicalOperation(
                    triggerSignal,
                    constantValues.Count < 1 ? null : constantValues[0],
                    constantValues.Count < 2 ? null : constantValues[1],
                    false,
                    operatorType,
                    bitMask,
                    faultNo.HasValue,
                    faultNo.GetValueOrDefault());

                trigger = new V100DataloggerTrigger(triggerSignal, logicalOperation);
            }
            else if (faultNo.HasValue) //If no trigger signal is found and a fault number has been found, this is a fault indication trigger
            {
                var signal = new DataloggerSignalBase("", null, SignalCategoryType.FaultID, "");
                var logicalOp = _logicalOperationFactory.CreateLogicalOperation(
                    signal,
                    string.Empty,
                    null, //Fault code
                    false, //Bit bask
                    OperatorType.Off, //Fault code
                    null, //Bit mask
                    faultNo.HasValue,
                    faultNo.GetValueOrDefault());

                trigger = new V100DataloggerTrigger(signal, logicalOp);
            }

            // Null when the table holds neither a signal row nor a fault number.
            return trigger;
        }

        private IDataloggerSignal ParseTrigSignalFromTableRow(IDataTableRow row, SignalCategoryType category)
        {
            uint sigType = 0;
            var name = row[SignalNameColumnName].ToString();

            // A missing or unparsable type leaves 0, so CreateSignal falls back to looking the
            // type up.
            uint.TryParse(row[SignalTypeColumnName]?.ToString(), out sigType);
            var signal = CreateSignal(sigType, name, category, row[SignalCommentColumnName]?.ToString());
            return signal;
        }
    }
}
