using System.Collections.Generic;
using GARDEZO.Common.Utils.Base;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Core.Datalogger;
using GARDEZO.Core.Datalogger.Trigger;
using GARDEZO.Device.Base.Datalogger.Trigger;
using GARDEZO.Device.NXBase.Transport;

namespace GARDEZO.Device.NXP.Datalogger.Transport
{
    /// <summary>
    /// Reads the trigger fields in place from a datalogger settings header, starting at Offset; the
    /// offsets are those NXPDataloggerSettings.InNativeFormat writes.
    /// </summary>
    public class NXPDataLoggerTrigger : DataPointerBase, IDataloggerTrigger
    {
        private const int ReferenceOffset = 0x2C;
        private const int LevelOffset = 0x30;
        private const int OperationOffset = 0x38;
        private const int DataTypeOffset = 0x3C;
        private const int AttributesOffset = 0x3D;
        private const int StatusOffset = 0x3E;

        private const byte IndexAttribute = 0x01;
        private const byte ReadOnlyAttribute = 0x80;
        private const ushort FaultOperationStatus = 0x04;

        private readonly IReferenceFactory _referenceFactory;

        public NXPDataLoggerTrigger(IReferenceFactory referenceFactory, byte[] data, int offset = 0, bool isLittleEndian = false)
            : base(data, offset, isLittleEndian)
        {
            _referenceFactory = referenceFactory;
        }

        public string Name => null;

        public string Comment => string.Empty;

        /// <summary>
        /// Null when no trigger signal is set (reference 0).
        /// </summary>
        public IReference Reference
        {
            get
            {
                var refIndex = CustomBitConverter.ToUInt32(ar, Offset + ReferenceOffset, IsLittleEndian);
                return refIndex == 0 ? null : _referenceFactory.CreateHmiIndexReference(NXReferenceConverter.ConvertReference(refIndex));
            }
        }

        public uint DataType => CustomBitConverter.ToByte(ar, Offset + DataTypeOffset, IsLittleEndian);

        /// <summary>
        /// Operation 7 triggers on a fault; otherwise attribute bit 0 tells an index from a
        /// parameter id.
        /// </summary>
        public SignalCategoryType Category
        {
            get
            {
                if (Operation == 0x07)
                    return SignalCategoryType.FaultID;
                return (Attributes & IndexAttribute) != 0 ? SignalCategoryType.Index : SignalCategoryType.ID;
            }
        }

        public bool IsReadOnlyParameter => (Attributes & ReadOnlyAttribute) != 0;

        /// <summary>
        /// One operation comparing the trigger signal with the level: operations 1 and 2 are rising
        /// and falling edges, 5 and 6 the same on a bitmask, 4 equal and 0 off. Status bit 2 adds
        /// triggering on a fault.
        /// </summary>
        public IList<ILogicalOperation> LogicalOperations
        {
            get
            {
                OperatorType operatorType;
                var bitmask = false;
                switch (Operation)
                {
                    case 0x00:
                        operatorType = OperatorType.Off;
                        break;
                    case 0x01:
                        operatorType = OperatorType.Rising;
                        break;
                    case 0x02:
                        operatorType = OperatorType.Falling;
                        break;
                    case 0x04:
                        operatorType = OperatorType.Equal;
                        break;
                    case 0x05:
                        operatorType = OperatorType.Rising;
                        bitmask = true;
                        break;
                    case 0x06:
                        operatorType = OperatorType.Falling;
                        bitmask = true;
                        break;
                    default:
                        operatorType = OperatorType.Unkown;
                        break;
                }

                var level = CustomBitConverter.ToInt32(ar, Offset + LevelOffset, IsLittleEndian);
                var onFault = (CustomBitConverter.ToUInt16(ar, Offset + StatusOffset, IsLittleEndian) & FaultOperationStatus) != 0;
                var operation = new DataloggerRelationalOperation(level.ToString(), true, DataType, operatorType, bitmask, onFault);
                return new List<ILogicalOperation>
                {
                    new DataloggerLogicalOperation(LogicalOperator.Or, new List<IRelationalOperation> { operation })
                };
            }
        }

        /// <summary>
        /// NX triggers carry no tool comment.
        /// </summary>
        public string ToolComment => string.Empty;

        private short Operation => CustomBitConverter.ToInt16(ar, Offset + OperationOffset, IsLittleEndian);

        private byte Attributes => CustomBitConverter.ToByte(ar, Offset + AttributesOffset, IsLittleEndian);
    }
}
