/*
 * Describes a device variable by name, data type, index and instance, on top of a DeviceReference
 * built from the index.
 */
using GARDEZO.Common.Utils;
using GARDEZO.Core.Variable;
using GARDEZO.Core.Transport.HMI.Object;
using GARDEZO.Core.Transport.HMI;
using System.Xml.Serialization;
using GARDEZO.Core.Common.Monitoring;
using GARDEZO.Core.Device;
using GARDEZO.Core.Common.Cache;
using GARDEZO.Core.Common.Variable;
using GARDEZO.Core.Variable.Formatting;
using GARDEZO.Core.Common.Reference;
using GARDEZO.Device.Base.Variable;
using GARDEZO.Common.Utils.Conversion;
using GARDEZO.Core.Common.Return;

namespace GARDEZO.Device.NXBase.Variable
{
    public class NXVariable : DeviceReference, IVariable
    {
        public NXVariable(string name, ushort dataType, short index, string instance)
            : base(index, false, 0x00)
        {
            Name = name;
            DataType = dataType;
            Instance = instance;
        }
        /// <summary>
        /// Joins name and instance with a dot; name "Speed" and instance "2" give "Speed.2".
        /// </summary>
        public string FullName
        {
            get { return $"{Name}.{Instance}"; }
        }
        public string Name { get; }
        public ushort DataType { get; }
        /// <summary>
        /// Address and ReadOnly have no setter and are not assigned in the constructor, so they
        /// keep their defaults of 0 and false.
        /// </summary>
        public uint Address { get; }
        public bool ReadOnly { get; }
        public string Instance { get; }
    }

}
