using System.Collections.Generic;

namespace WLCP.Core.Device
{
    /// <summary>
    /// Receives the next batch of sampled values of a listened parameter.
    /// </summary>
    public delegate void TimeValuePairsUpdate(IList<ITimeValuePair> values);
}
