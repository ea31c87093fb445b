/*
 * STO settings hold only a byte that selects its input.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISTO {
        byte InputSelect { get; set; }
    }
}
