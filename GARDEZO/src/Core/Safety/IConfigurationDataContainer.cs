/*
 * Bundles a configuration container: metadata, system settings, parameters, function settings and
 * validation info, a CRC32 as a number and as bytes, the whole container as bytes, and
 * UpdateCrc32.
 */
using GARDEZO.Core.Safety.Container;

namespace GARDEZO.Core.Safety {
    public interface IConfigurationDataContainer {
        IContainerMetaData MetaData { get; }

        ISystemConfigurationList SysConf { get; }

        IConfigurationParameter ConfPar { get; }

        IContainerData Sfunc { get; }

        uint Crc32 { get; }

        byte[] Crc32AsBinary { get; }

        IValidationInformation ValInfo { get; }

        byte[] ContainerAsBinary { get; }

        void UpdateCrc32();
    }
}
