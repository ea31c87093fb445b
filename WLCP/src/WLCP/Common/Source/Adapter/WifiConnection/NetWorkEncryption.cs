namespace WLCP.Common.Source.Adapter.WifiConnection
{
    /// <summary>
    /// Encryption of a Wi-Fi network; None is the default.
    /// </summary>
    public enum NetWorkEncryption
    {
        None,
        Wep,
        Wpa
    }
}
