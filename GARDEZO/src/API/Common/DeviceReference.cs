using System;
using GARDEZO.Common.Utils;

namespace GARDEZO.API.Common
{
    /// <summary>
    ///     Class allows to create device specific reference ... used for all communication (MDP, FC, HMI, Debug, ...) with
    ///     device.
    /// </summary>
    /// <example>
    ///     DeviceReference("PU1.Mod02.Var04") OR
    ///     DeviceReference("ParameterNumber.ActiveSetupIndex")
    /// </example>
    [Obsolete("DeviceReference is obsolete. Use IDrive.Reference services factory methods instead!")]
    public class DeviceReference : GARDEZO.Common.Utils.DeviceReference
    {
        /// <summary>
        ///     Creates HMI/RS232 reference based on Power unit.
        /// </summary>
        [Obsolete("DeviceReference is obsolete. Use IDrive.Reference.CreateHmiPowerUnitReference factory method instead!")]
        public DeviceReference(byte powerUnit, byte module, byte variable)
            : base(powerUnit, module, variable)
        {
        }

        /// <summary>
        ///     Creates Frequency converter (DPD/DPI) reference.
        /// </summary>
        [Obsolete("DeviceReference is obsolete. Use IDrive.Reference.CreateFcReference factory method instead!")]
        public DeviceReference(ushort parameterOrMenuNumber, byte parameterIndex = 0, byte parameterSetup = 0,
            byte lastParameterIndex = 0, bool allIndices = false)
            : base(parameterOrMenuNumber, parameterIndex, parameterSetup, lastParameterIndex, allIndices)
        {
        }

        /// <summary>
        ///     Creates HMI/RS232 reference based on "Index".
        /// </summary>
        [Obsolete("DeviceReference is obsolete. Use IDrive.Reference.CreateHmiIndexReference factory method instead!")]
        public DeviceReference(short index, bool isSystemIndex, byte slot = 0) : base(index, isSystemIndex, slot)
        {
        }

        /// <summary>
        ///     Creates HMI/RS232 per "Identifier".
        /// </summary>
        [Obsolete("DeviceReference is obsolete. Use IDrive.Reference.CreateHmiIdentifierReference factory method instead!")]
        public DeviceReference(short identifier) : base(identifier)
        {
        }

        /// <summary>
        ///     Creates HMI/RS232 reference MTR only.
        /// </summary>
        [Obsolete("DeviceReference is obsolete. Use IDrive.Reference.CreateHmiMtrReference factory method instead!")]
        public DeviceReference(short module, short table, short rowOrLanguage = 0) : base(module, table, rowOrLanguage)
        {
        }
    }
}
