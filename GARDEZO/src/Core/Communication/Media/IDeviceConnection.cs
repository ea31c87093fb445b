/*
 * Device connection that exposes its data link, ReConnect, link and protocol states, protocol
 * version, identifier and device type.
 */
using System;
using GARDEZO.Core.Common.Identification;

namespace GARDEZO.Core.Communication.Media
{
  /// <summary>
  /// Connected is 0 here, so a default ProtocolState is Connected, unlike DataLinkState, whose
  /// default is Disconnected.
  /// </summary>
  public enum ProtocolState
  {
    Connected,
    Disconnected
  }

  public interface IDeviceConnection : IBusDeviceSelector, IDisposable
  {
    IDataLink DataLink { get; }
    void ReConnect(int timeout = 0);

    DataLinkState DataLinkState { get; }
    ProtocolState ProtocolState { get; }
    Version ProtocolVersion { get; }
    
    string Identifier { get; }
    DeviceType DeviceType { get; }
  }
}
