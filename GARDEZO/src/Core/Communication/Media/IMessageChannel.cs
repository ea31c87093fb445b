namespace GARDEZO.Core.Communication.Media
{
  /// <summary>
  /// Delegate declaration for data received event.
  /// </summary>
  public delegate void DataReceived(IMessageChannel sender, byte[] message);

  /// <summary>
  /// Interface for sending and receiving raw message buffers.
  /// </summary>
  public interface IMessageChannel
  {
    /// <summary>
    /// Transmits a message. This operation will fail on a message channel that is not connected.
    /// </summary>
    void Transmit(byte[] message);

    /// <summary>
    /// Name and ShortName identify the channel, for example in logs.
    /// </summary>
    string Name { get; }

    string ShortName { get; }

    /// <summary>
    /// Event which is raised when data is received by the message channel.
    /// </summary>
    event DataReceived DataReceived;
  }
}
