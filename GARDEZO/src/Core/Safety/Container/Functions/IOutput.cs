/*
 * Declares the output configuration: two byte group selectors, two byte logic selectors and eight
 * 16-bit group values, all readable and writable.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface IOutput {
        byte GroupSelect1 { get; set; }

        byte GroupSelect2 { get; set; }

        byte LogicSelect1 { get; set; }

        byte LogicSelect2 { get; set; }

        ushort Group1 { get; set; }

        ushort Group2 { get; set; }

        ushort Group3 { get; set; }

        ushort Group4 { get; set; }

        ushort Group5 { get; set; }

        ushort Group6 { get; set; }

        ushort Group7 { get; set; }

        ushort Group8 { get; set; }
    }
}
