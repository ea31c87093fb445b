/*
 * Disposable transport in which Transmit returns nothing and incoming telegrams arrive through the
 * TelegramReceived event.
 */
using System;

namespace GARDEZO.Core.Transport.DDCP {
    public interface IDDCPAsyncProtocol : IDisposable {
        event TelegramReceived TelegramReceived;
        void Transmit(IDDCPTelegram telegram);
    }
}
