/*
 * Adds a ToDrive direction flag and a byte address to the base telegram.
 */
namespace GARDEZO.Core.Transport.DDCP {
    public interface IDDCPSPSTelegram : IDDCPTelegram {
        bool ToDrive { get; set; }

        byte Address { get; set; }
    }
}
