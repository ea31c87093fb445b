/*
 * SMS settings: a byte input selector and signed plus and minus limits, so either limit may be
 * negative.
 */
namespace GARDEZO.Core.Safety.Container.Functions {
    public interface ISMS {
        byte InputSelect { get; set; }

        int LimitPlus { get; set; }

        int LimitMinus { get; set; }
    }
}
