using GARDEZO.Common.Utils;

namespace GARDEZO.API.Common
{
    /// <summary>
    ///     Class allows to create device specific reference ... used for all communication (MDP, FC, HMI, Debug, ...) with
    ///     device.
    /// </summary>
    /// <example>
    ///     DeviceReferenceWithName("PU1.Mod02.Var04") OR
    ///     DeviceReference("serialNumber");
    /// </example>
    public class DeviceReferenceWithName : GARDEZO.Common.Utils.DeviceReferenceWithName
    {
        /// <summary>
        /// Module and table default to zero and are passed to the base class unchanged.
        /// </summary>
        public DeviceReferenceWithName(string name, short module = 0, short table = 0) : base(name, module, table)
        {
        }
    }
}
