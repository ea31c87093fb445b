/*
 * System settings: gateway and fieldbus type bytes, and a fieldbus address held as a byte array
 * that can be replaced.
 */
namespace GARDEZO.Core.Safety.Container {
    public interface ISystemConfigurationList {
        byte GatewayUsed { get; set; }

        byte FieldbusType { get; set; }

        byte[] FieldbusAddress { get; set; }
    }
}
