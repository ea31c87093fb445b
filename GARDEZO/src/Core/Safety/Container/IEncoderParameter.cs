/*
 * Encoder settings: type, supply and reference-signal bytes, a 16-bit resolution, a byte
 * ProxiNoIncrements and a 16-bit smoothing value.
 */
namespace GARDEZO.Core.Safety.Container {
    public interface IEncoderParameter {
        byte UbEncType { get; set; }

        byte EnEncSupply { get; set; }

        byte BoEncRefSignal { get; set; }

        ushort UsEncResolution { get; set; }

        byte ProxiNoIncrements { get; set; }

        ushort UsSmoothing { get; set; }
    }
}
