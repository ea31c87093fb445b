/*
 * SDI settings: separate byte selectors for the plus and minus inputs, plus Td2, T1, a deadband
 * and a floating-point revolution limit.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISDI {
        byte InputPlusSelect { get; set; }

        byte InputMinusSelect { get; set; }

        ushort Td2 { get; set; }

        uint T1 { get; set; }

        uint Deadband { get; set; }

        float RevolutionLimit { get; set; }
    }
}
