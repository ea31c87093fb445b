/*
 * SAR settings: a byte input selector and unsigned 32-bit acceleration and deceleration values.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISAR {
        byte InputSelect { get; set; }

        uint Acceleration { get; set; }

        uint Deceleration { get; set; }
    }
}
