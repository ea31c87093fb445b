/*
 * SLS settings: two input selectors, a ramp selector, the Td3, T1, Td1 and Td2 values, and three
 * unsigned 32-bit limits, one for each of the SLS1 to SLS3 levels in the status flags.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISLS {
        byte Input1Select { get; set; }

        byte Input2Select { get; set; }

        byte RampSelect { get; set; }

        byte Td3 { get; set; }

        uint T1 { get; set; }

        ushort Td1 { get; set; }

        ushort Td2 { get; set; }

        uint Limit1 { get; set; }

        uint Limit2 { get; set; }

        uint Limit3 { get; set; }
    }
}
