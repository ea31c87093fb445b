using System;
using System.Collections.Generic;

namespace WLCP.Core.Device
{
    /// <summary>
    /// Value of a parameter in its several forms; array elements by index.
    /// </summary>
    public interface IDeviceParameterValue
    {
        string Name { get; }

        string ValueAsString { get; }

        byte[] ValueAsBinary { get; }

        DateTime? ValueAsDateTime { get; }

        TimeSpan? ValueAsTimeSpan { get; }

        IList<INameValuePair> ValueOptions { get; }

        IDeviceParameterValue this[byte index] { get; }

        int Count { get; }
    }
}
