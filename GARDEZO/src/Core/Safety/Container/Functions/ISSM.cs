/*
 * SSM settings: input and output selectors, Td2, and unsigned 32-bit maximum and minimum limits,
 * matching the above-max and below-min status flags.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISSM {
        byte InputSelect { get; set; }

        byte OutputSelect { get; set; }

        ushort Td2 { get; set; }

        uint MaxLimit { get; set; }

        uint MinLimit { get; set; }
    }
}
