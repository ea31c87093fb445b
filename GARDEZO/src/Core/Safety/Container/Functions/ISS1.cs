/*
 * SS1 settings: input, ramp and monitoring selectors, plus T1, Td1 and Td2. The member set is the
 * same as in ISS2.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISS1 {
        byte InputSelect { get; set; }

        byte RampSelect { get; set; }

        byte Monitoring { get; set; }

        uint T1 { get; set; }

        ushort Td1 { get; set; }

        ushort Td2 { get; set; }
    }
}
