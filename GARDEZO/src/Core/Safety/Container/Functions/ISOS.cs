/*
 * SOS settings hold only a floating-point revolution limit and have no input selector.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISOS {
        float RevolutionLimit { get; set; }
    }
}
