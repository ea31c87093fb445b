/*
 * SSR settings: input and ramp selectors, the T1, Td1 and Td2 values, and unsigned 32-bit maximum
 * and minimum limits.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISSR {
        byte InputSelect { get; set; }

        byte RampSelect { get; set; }

        uint T1 { get; set; }

        ushort Td1 { get; set; }

        ushort Td2 { get; set; }

        uint MaxLimit { get; set; }

        uint MinLimit { get; set; }
    }
}
