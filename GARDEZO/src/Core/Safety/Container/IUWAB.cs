/*
 * A pair of 16-bit values A and B, used for the input filter times and the test-pulse period.
 */
namespace GARDEZO.Core.Safety.Container {
    public interface IUWAB {
        ushort A { get; set; }

        ushort B { get; set; }
    }
}
