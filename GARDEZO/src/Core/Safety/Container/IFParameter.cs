/*
 * F-parameter values: a 16-bit source address, a 16-bit destination address, a 16-bit WdTime and a
 * byte Sil.
 */
namespace GARDEZO.Core.Safety.Container {
    public interface IFParameter {
        ushort FParSourceAdd { get; set; }

        ushort FParDestAdd { get; set; }

        ushort FParWdTime { get; set; }

        byte FParSil { get; set; }
    }
}
