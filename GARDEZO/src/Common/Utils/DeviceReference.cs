/*
 * Packs many kinds of device reference into one class. Four int slots are shared by several
 * property views: Module, Index, ParameterOrMenuNumber and PowerUnitNumber all read the first
 * slot, and each getter casts the int to its own width. Every constructor fills only the slots its
 * kind uses and records that kind in ReferenceType, which ToString uses to pick a text form.
 * DeviceReferenceWithName is a separate, simpler module/table/name reference with its own fields.
 */
using System;
using GARDEZO.Core.Common.Reference;

namespace GARDEZO.Common.Utils
{
    public class DeviceReference : IIdOrIndexReference, IMtlReference, IPMVReference, INameReference, IReference, IIdReference, IIndexReference, IMtrReference, IMtReference, IDdcpReference, IFcReference
    {
        /// <summary>
        /// Module -2 together with table 0 marks an ID reference, and the identifier itself is kept
        /// in Row.
        /// </summary>
        private const short IdModule = -2;
        private const short IdTable = 0;
        
        /// <summary>
        /// These slots sit behind all the views, so a value written through one view can be read
        /// back through another. For example, ParameterOrMenuNumber 65535 reads as Module -1 after
        /// the short cast.
        /// </summary>
        private int _first, _second, _third, _fourth;
        private string _name;

        public DeviceReference(ushort parameterOrMenuNumber, byte parameterIndex = 0, byte parameterSetup = 0, byte lastParameterIndex = 0, bool allIndices = false)
        {
            ParameterOrMenuNumber = parameterOrMenuNumber;
            ParameterIndex = parameterIndex;
            ParameterSetup = parameterSetup;
            LastParameterIndex = lastParameterIndex;
            AllIndices = allIndices;
            ReferenceType = typeof(IFcReference);
        }

        public DeviceReference(byte powerUnit, byte module, byte variable)
        {
            PowerUnitNumber = powerUnit;
            PowerUnitModule = module;
            PowerUnitVariable = variable;
            ReferenceType = typeof(IPMVReference);
        }

        public DeviceReference(short index, bool isSystemIndex, byte slot = 0)
        {
            Slot = slot;
            Index = index;
            IsSystemIndex = isSystemIndex;
            ReferenceType = typeof(IIndexReference);
        }

        /// <summary>
        /// Chains to the module/table constructor with -2 and 0, which first sets an MT or MTR
        /// type. This body then overwrites that type with IIdReference.
        /// </summary>
        public DeviceReference(short identifier)
            : this(IdModule, IdTable, identifier)
        {
            ReferenceType = typeof(IIdReference);
        }

        public DeviceReference(short module, short table, short rowOrLanguage=0)
        {
            Module = module;
            Table = table;
            Row = rowOrLanguage;
            // Row 0 means a plain module/table reference: (5,3) gives IMtReference, while (5,3,7)
            // gives IMtrReference.
            ReferenceType = Row != 0 ? typeof(IMtrReference) : typeof(IMtReference);
        }

        public DeviceReference(string name)
        {
            Name = name;
            ReferenceType = typeof(INameReference);
        }

        public short Module
        {
            get { return (short)_first; }
            set { _first = value; }
        }

        public short Table
        {
            get { return (short)_second; }
            private set { _second = value; }
        }

        public short Row
        {
            get { return (short)_third; }
            private set { _third = value; }
        }

        /// <summary>
        /// Alias of Row; setting it does not update ReferenceType.
        /// </summary>
        public short Language
        {
            get { return Row; }
            set { Row = value; }
        }

        /// <summary>
        /// Returns Row only while Module is -2 and Table is 0; otherwise it returns 0.
        /// </summary>
        public short Id
        {
            get { return IsIdOrIndex ? Row : (short)0; }
        }

        public short Index
        {
            get { return (short)_first; }
            set { _first = value; }
        }

        public byte Slot
        {
            get { return (byte)_second; }
            set { _second = value; }
        }

        public bool IsSystemIndex { get; private set; }

        public bool AllIndices { get; set; }
        
        public ushort ParameterOrMenuNumber
        {
            get { return (ushort)_first;  }
            private set { _first = value; }
        }

        public byte ParameterIndex
        {
            get { return (byte)_second;  }
            private set { _second = value; }
        }

        public byte ParameterSetup
        {
            get { return (byte)_third; }
            private set { _third = value; }
        }

        public byte LastParameterIndex
        {
            get { return (byte)_fourth; }
            set { _fourth = value; }
        }

        public byte PowerUnitNumber
        {
            get { return (byte)_first; }
            private set { _first = value; }
        }

        public byte PowerUnitModule
        {
            get { return (byte)_second; }
            private set { _second = value; }
        }

        public byte PowerUnitVariable
        {
            get { return (byte)_third; }
            private set { _third = value; }
        }

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public Type ReferenceType { get; private set; }

        /// <summary>
        /// Also true for an index reference with Index -2 and slot 0, because those views share the
        /// same slots.
        /// </summary>
        private bool IsIdOrIndex { get { return Module == IdModule && Table == IdTable; } }

        public override string ToString()
        {
            // Checked before IsIdOrIndex so that FC and index kinds keep their own text forms,
            // even when their slots read as -2 and 0 (ParameterOrMenuNumber 65534 does).
            if (ReferenceType == typeof(IFcReference))
            {
                // (1234, 0, 2) prints Num:1234Stp:2. A non-zero index adds Inx and LstInx, giving
                // for example Num:1234Inx:3Stp:2LstInx:5.
                if (ParameterIndex == 0)
                {
                    return String.Format("Num:{0}Stp:{1}", ParameterOrMenuNumber, ParameterSetup);
                }
                else
                {
                    return String.Format("Num:{0}Inx:{1}Stp:{2}LstInx:{3}",
                        ParameterOrMenuNumber, ParameterIndex, ParameterSetup, LastParameterIndex);
                }
            }
            if (ReferenceType == typeof(IIndexReference))
            {
                return String.Format("I:{0}S:{1}System:{2}", Index, Slot, IsSystemIndex);
            }
            if (IsIdOrIndex)
            {
                return String.Format("ID:{0}", Id);
            }
            // PMV and name references also end up here: PMV (1,2,3) prints M:1T:2R:3, and a name
            // reference prints M:0T:0R:0.
            return String.Format("M:{0}T:{1}R:{2}", Module, Table, Row);
        }
    }

    /// <summary>
    /// Module/table reference that carries a name, kept in its own properties; both numbers default
    /// to 0.
    /// </summary>
    public class DeviceReferenceWithName : IMtnReference, IMtReference, INameReference
    {
        public DeviceReferenceWithName(string name, short module = 0, short table = 0)
        {
            Module = module;
            Table = table;
            Name = name;
        }

        public short Module { get; set; }

        public short Table { get; private set; }

        public string Name { get; private set; }

        public override string ToString()
        {
            return string.Format("M:{0}T:{1}N:{2}", Module, Table, Name);
        }
    }
}
