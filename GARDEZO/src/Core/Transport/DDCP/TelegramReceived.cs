/*
 * Callback that receives each telegram together with the asynchronous protocol it arrived on.
 */
namespace GARDEZO.Core.Transport.DDCP;

public delegate void TelegramReceived(IDDCPAsyncProtocol sender, IDDCPTelegram telegram);
