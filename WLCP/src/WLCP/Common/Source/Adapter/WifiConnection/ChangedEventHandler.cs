using System;

namespace WLCP.Common.Source.Adapter.WifiConnection
{
    /// <summary>
    /// Handler of a Wi-Fi state change; the Android side raises it with null arguments.
    /// </summary>
    public delegate void ChangedEventHandler(object sender, EventArgs e);
}
