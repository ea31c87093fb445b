/*
 * A pair of byte values A and B, used for the test-pulse width.
 */
namespace GARDEZO.Core.Safety.Container {
    public interface IUBAB {
        byte A { get; set; }

        byte B { get; set; }
    }
}
