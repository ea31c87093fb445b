/*
 * SBC settings: byte order and output selectors, a 16-bit speed and a 32-bit T1.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISBC {
        byte Order { get; set; }

        byte OutputSelect { get; set; }

        ushort Speed { get; set; }

        uint T1 { get; set; }
    }
}
