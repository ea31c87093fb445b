/*
 * Creates device references for the one protocol chosen at construction. Each factory method first
 * checks that protocol and throws NotSupportedException on a mismatch. So a DDCP factory makes
 * only DDCP references, an FC factory only FC ones, and an HMI factory only the five HMI kinds.
 * Every method returns a DeviceReference, and the argument types decide which of its constructor
 * overloads is used.
 */
using GARDEZO.Core.Common.Reference;
using GARDEZO.Common.Utils;

namespace GARDEZO.Device.Base.Reference
{
    public class ReferenceFactory : IReferenceFactory
    {
        public enum Protocol { DDCP, FC, HMI }

        /// <summary>
        /// Set once in the constructor; a factory for another protocol needs a new instance.
        /// </summary>
        private readonly Protocol _protocol;

        public ReferenceFactory(Protocol protocol)
        {
            _protocol = protocol;
        }

        #region IReferenceFactory

        public IReference CreateDdcpReference(ushort parameterOrMenuNumber, byte parameterIndex = 0, byte parameterSetup = 0, byte lastParameterIndex = 0, bool allIndices = false)
        {
            if (_protocol != Protocol.DDCP)
                throw new System.NotSupportedException("CreateDdcpReference factory method can be used only when using DDCP protocol.");

            // Only the DDCP method lets callers set allIndices.
            return new DeviceReference(parameterOrMenuNumber, parameterIndex, parameterSetup, lastParameterIndex, allIndices);
        }

        public IReference CreateFcReference(ushort parameterOrMenuNumber, byte parameterIndex = 0, byte parameterSetup = 0, byte lastParameterIndex = 0)
        {
            if (_protocol != Protocol.FC)
                throw new System.NotSupportedException("CreateFcReference factory method can be used only when using FC protocol.");

            // Uses the same overload as DDCP, with allIndices always false.
            return new DeviceReference(parameterOrMenuNumber, parameterIndex, parameterSetup, lastParameterIndex, false);
        }

        public IReference CreateHmiPowerUnitReference(byte powerUnit, byte module, byte variable)
        {
            if (_protocol != Protocol.HMI)
                throw new System.NotSupportedException("CreateHmiPowerUnitReference factory method can be used only when using HMI protocol.");

            // Three byte arguments select the power-unit overload.
            return new DeviceReference(powerUnit, module, variable);
        }

        public IReference CreateHmiIndexReference(short index, bool isSystemIndex = false, byte slot = 0)
        {
            if (_protocol != Protocol.HMI)
                throw new System.NotSupportedException("CreateHmiIndexReference factory method can be used only when using HMI protocol.");

            // short, bool and byte select the index overload; isSystemIndex and slot default to
            // false and 0.
            return new DeviceReference(index, isSystemIndex, slot);
        }

        public IReference CreateHmiIdentifierReference(short identifier)
        {
            if (_protocol != Protocol.HMI)
                throw new System.NotSupportedException("CreateHmiIdentifierReference factory method can be used only when using HMI protocol.");

            // A single short selects the identifier overload.
            return new DeviceReference(identifier);
        }

        public IReference CreateHmiMtrReference(short module, short table, short row = 0)
        {
            if (_protocol != Protocol.HMI)
                throw new System.NotSupportedException("CreateHmiMtrReference factory method can be used only when using HMI protocol.");

            // Three shorts select an overload separate from the three bytes used for power units,
            // so the argument types decide which reference is built.
            return new DeviceReference(module, table, row);
        }

        public IReference CreateHmiNameReference(string name)
        {
            if (_protocol != Protocol.HMI)
                throw new System.NotSupportedException("CreateHmiNameReference factory method can be used only when using HMI protocol.");

            // A string argument selects the name overload.
            return new DeviceReference(name);
        }
        #endregion
    }
}
