/*
 * Returns the active devices on a CAN adapter as a list of ints, given a timeout.
 */
using System.Collections.Generic;
using GARDEZO.Core.Common.Logger;
using GARDEZO.Core.Communication.Media;

namespace GARDEZO.Core.Communication.Discovery
{
  public interface ICanDeviceProvider
  {
    IList<int> GetActiveDevices(ICanAdapter port, int timeout, ILogger logger);
  }
}
