/*
 * Message channel that can be connected and disposed, and whose state is either Disconnected (0)
 * or Connected.
 */
using System;

namespace GARDEZO.Core.Communication.Media
{
  public enum DataLinkState
  {
    Disconnected,
    Connected
  }

  public interface IDataLink : IMessageChannel, IDisposable
  {
    void Connect();

    DataLinkState State { get; }
  }
}
